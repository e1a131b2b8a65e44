using UnityEngine;

/// <summary>
/// The player's hands: they hold a sphere of energy, throw it and take the push pose on a box.
/// </summary>
public class HandController : MonoBehaviour {
	public GameObject blueEnergy;
	public GameObject redEnergy;
	public GameObject yellowEnergy;

	public void GrabThrownEnergy (string colour) {
		GameObject prefab = yellowEnergy;
		if(colour == "Blue"){
			prefab = blueEnergy;
		} else if(colour == "Red"){
			prefab = redEnergy;
		}

		// AimingScript and DimensionController find the held sphere by this name.
		GameObject energy = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
		energy.name = "HeldEnergy";
		energy.transform.parent = transform;

		EnergyManipulation manipulation = GetComponentInParent<EnergyManipulation>();
		manipulation.heldEnergy = energy;
		manipulation.hasEnergy = true;
	}

	public void ThrowEnergy () {
		string colour = GetComponentInParent<EnergyManipulation>().heldEnergy.tag;
		GameObject.Find("Audio").GetComponent<AudioController>().Play(colour.ToLower() + "Throw");
		transform.parent.GetComponentInChildren<AimingScript>().ThrowEnergy();
	}

	public void StartMoving (RaycastHit hit) {
		GetComponent<Animator>().SetBool("Push", true);
		transform.parent.GetComponentInChildren<AimingScript>().StartPushing(hit);
	}

	public void StopMoving () {
		GetComponent<Animator>().SetBool("Push", false);
	}
}
