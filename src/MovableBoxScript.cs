/*
 * Sets a pushable box's rigidbody constraints and sounds from its mode flags. Each Update picks
 * one mode in priority order: movable, then Magnet, then terrainCollision, otherwise default. A
 * movable box plays its move sound while faster than speed 1 and is held to one axis. The other
 * modes stop the sound and lock, free or restore the constraints. Collisions make the box ignore
 * BlueObject boxes unless it is on layer 12, and play an impact sound on hard vertical hits.
 */
using UnityEngine;
using FMODUnity;

public class MovableBoxScript : MonoBehaviour
{

    public bool movable = false;
    public string moveOnAxis;

    /// <summary>
    /// Captured in Start, so the default branch can restore whatever constraints the body started
    /// with; it is set at runtime and kept out of serialization.
    /// </summary>
    [System.NonSerialized]
    public RigidbodyConstraints defaultConstraints;
    public bool terrainCollision;

    public bool Magnet;

    [Range(0, 100)]
    public float masterV;
    [Range(0, 100)]
    public float effectV;

    bool playingSound;
    public bool blueStacking;


    // Use this for initialization
    void Start()
    {
        defaultConstraints = gameObject.GetComponent<Rigidbody>().constraints;

        // Storage volumes are divided by 100, so a stored 80 becomes 0.8.
        masterV = GameObject.Find("Storage").GetComponent<StorageScript>().masterVolume / 100;
        effectV = GameObject.Find("Storage").GetComponent<StorageScript>().effectsVolume / 100;
    }

    // Update is called once per frame
    void Update()
    {
        if (movable)
        {
            // playingSound makes these checks switch state only on crossings: the sound starts
            // once speed exceeds 1 and stops once it falls to 1 or below, with no repeated Play or
            // Stop on each frame.
            if (!playingSound)
            {
                if (gameObject.GetComponent<Rigidbody>().velocity.magnitude > 1)
                {
                    gameObject.GetComponent<StudioEventEmitter>().Play();
                    playingSound = true;
                }
            }
            if (playingSound)
            {
                if (gameObject.GetComponent<Rigidbody>().velocity.magnitude <= 1)
                {
                    gameObject.GetComponent<StudioEventEmitter>().Stop();
                    playingSound = false;
                }
            }

            // A moveOnAxis other than "X" or "Z" leaves the constraints as they were on the
            // previous frame.
            if (moveOnAxis == "X")
            {
                // X mode freezes rotation and Z position, leaving X and Y free.
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;//this is bitwise
            }

            if (moveOnAxis == "Z")
            {
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;//this is bitwise
            }
        }
        else if (Magnet)
        {
            gameObject.GetComponent<StudioEventEmitter>().Stop();
            playingSound = false;

            // Magnet mode frees position but ends stacking on the child; CheckStackingStatus then
            // clears stacked and stackedOn.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            gameObject.GetComponentInChildren<StackingScript>().stillStacking = false;
            gameObject.GetComponentInChildren<StackingScript>().CheckStackingStatus();
        }
        else if (terrainCollision)
        {
            gameObject.GetComponent<StudioEventEmitter>().Stop();
            playingSound = false;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
        else
        {
            // Default mode also resets drag to 0 on every frame, so drag set elsewhere does not
            // last while in this mode.
            gameObject.GetComponent<Rigidbody>().constraints = defaultConstraints;
            gameObject.GetComponent<Rigidbody>().drag = 0;

            if (playingSound)
            {
                gameObject.GetComponent<StudioEventEmitter>().Stop();
                playingSound = false;
            }
        }

    }

    void OnCollisionEnter(Collision collision)
    {
        // Boxes not on layer 12 pass through a BlueObject box from the first contact onward.
        if (collision.gameObject.tag == "BlueObject" && gameObject.layer != 12)
        {
            Physics.IgnoreCollision(gameObject.GetComponent<BoxCollider>(), collision.gameObject.GetComponent<BoxCollider>());
        }

        // Only a y component of relative velocity above 5 plays the child ImpactSound emitter.
        if (collision.relativeVelocity.y > 5)
        {
            transform.Find("ImpactSound").GetComponent<StudioEventEmitter>().Play();
        }
    }
}
