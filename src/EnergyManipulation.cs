using UnityEngine;

/// <summary>
/// What the player's interact key does with the object aimed at: presses buttons, takes raw energy
/// of the player's dimension into empty hands, and places held energy in converters and power
/// sources.
/// </summary>
public class EnergyManipulation : MonoBehaviour {
	public bool hasEnergy;
	public GameObject heldEnergy;

	public void Interact (Collider target) {
		if(target.tag == "Button"){
			if(target.GetComponent<ManualTriggerScript>()){
				target.GetComponent<ManualTriggerScript>().Triggered();
			} else if(target.GetComponent<ManualTriggerScript2>()){
				target.GetComponent<ManualTriggerScript2>().Triggered();
			}
		}

		// Raw energy sits 3 layers above the dimension it belongs to: 12 blue, 13 red, 14 yellow.
		if(target.tag == "RawEnergy" && !hasEnergy && target.gameObject.layer == gameObject.layer + 3){
			string[] colours = {"Blue", "Red", "Yellow"};
			GetComponentInChildren<HandController>().GrabThrownEnergy(colours[target.gameObject.layer - 12]);
		}

		// Converters take blue or red, power sources red or yellow, as thrown energy does.
		if(hasEnergy && target.tag == "Converter" && (heldEnergy.tag == "Blue" || heldEnergy.tag == "Red")){
			target.GetComponent<EnergyConverter>().Energize(heldEnergy.tag);
			EmptyHands();
		} else if(hasEnergy && target.tag == "PowerSource" && (heldEnergy.tag == "Red" || heldEnergy.tag == "Yellow")){
			target.GetComponent<PowerSource>().EnergizeMachine(heldEnergy.tag);
			EmptyHands();
		}
	}

	void EmptyHands () {
		Destroy(heldEnergy);
		heldEnergy = null;
		hasEnergy = false;
	}
}
