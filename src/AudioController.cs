/*
 * Sets up the game's sound through FMOD Studio event emitters on this object's children and
 * exposes them by string name. Awake first makes sure a single object named "Storage" exists,
 * loading it from Resources when none is found. In every scene except the main menu and loading
 * screen it looks up the child emitters, and Start then plays the background track. Play and Stop
 * need those emitters, so they only work in scenes where Awake found them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioController : MonoBehaviour {
	private float masterV;
	private float musicV;
	private float effectV;
	[HideInInspector] public FMODUnity.StudioEventEmitter blueActivate;
	[HideInInspector] public FMODUnity.StudioEventEmitter redActivate;
	[HideInInspector] public FMODUnity.StudioEventEmitter yellowActivate;
	[HideInInspector] public FMODUnity.StudioEventEmitter blueThrow;
	[HideInInspector] public FMODUnity.StudioEventEmitter redThrow;
	[HideInInspector] public FMODUnity.StudioEventEmitter yellowThrow;
	[HideInInspector] public FMODUnity.StudioEventEmitter backgroundTrack;
	[HideInInspector] public FMODUnity.StudioEventEmitter walk;
	[HideInInspector] public FMODUnity.StudioEventEmitter jump;
	Scene scene;
    FMODUnity.StudioEventEmitter[] SoundEffects = new FMODUnity.StudioEventEmitter[10];
  
    void Awake() {
        // Call the Storage Script prefab
        if (!GameObject.Find("Storage")) {
            GameObject go = Instantiate(Resources.Load("Prefabs/Storage"),
                    Vector3.zero, Quaternion.identity) as GameObject;
            go.name = "Storage";
        }

		scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

		// The two menu scenes skip the lookups, so their emitter fields stay unset.
		if (scene.name != "0.MainMenu" && scene.name != "0.LoadingScreen") {
			//Audio Stuff

			blueActivate = transform.FindChild ("BlueDimensionAudio").GetComponent<FMODUnity.StudioEventEmitter> ();
			redActivate = transform.FindChild ("RedDimensionAudio").GetComponent<FMODUnity.StudioEventEmitter> ();
			yellowActivate = transform.FindChild ("YellowDimensionAudio").GetComponent<FMODUnity.StudioEventEmitter> ();

			blueThrow = transform.FindChild ("BlueThrowAudio").GetComponent<FMODUnity.StudioEventEmitter> ();
			redThrow = transform.FindChild ("RedThrowAudio").GetComponent<FMODUnity.StudioEventEmitter> ();
			yellowThrow = transform.FindChild ("YellowThrowAudio").GetComponent<FMODUnity.StudioEventEmitter> ();

			backgroundTrack = transform.FindChild ("BackgroundTrack").GetComponent<FMODUnity.StudioEventEmitter> ();

			walk = transform.FindChild("WalkAudio").GetComponent<FMODUnity.StudioEventEmitter>();
			jump = transform.FindChild ("JumpAudio").GetComponent<FMODUnity.StudioEventEmitter> ();
		}
    }

    void Start () {
		scene = SceneManager.GetActiveScene();

		if (scene.name != "0.MainMenu" && scene.name != "0.LoadingScreen") {
			Play("backgroundTrack");
		}

    }
    void Update () {}

	/// <summary>
	/// Each branch is a separate if, so an unknown trackID plays nothing.
	/// </summary>
	public void Play(string trackID) {
		if (trackID == "blueActivate") {
			blueActivate.Play ();
		}
		if (trackID == "redActivate") {
			redActivate.Play ();
		}
		if (trackID == "yellowActivate") {
			yellowActivate.Play ();
		}
		if (trackID == "blueThrow") {
			blueThrow.Play ();
		}
		if (trackID == "redThrow") {
			redThrow.Play ();
		}
		if (trackID == "yellowThrow") {
			yellowThrow.Play ();
		}
		if (trackID == "backgroundTrack") {
			backgroundTrack.Play ();
		}
		if (trackID == "walk") {
			// Play("walk") may be called every frame while moving, so it only starts the sound if
			// it is not already playing.
			if (!walk.IsPlaying ()) {
				walk.Play ();
			}
		}
		if (trackID == "jump") {
			jump.Play ();
		}
	}

	public void Stop()
	{
		// Clears the Animator's "Walk" flag together with the sound.
		GetComponent<Animator> ().SetBool ("Walk", false);
		walk.Stop ();
	}
}
