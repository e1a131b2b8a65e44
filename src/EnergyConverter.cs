/*
 * Powers or unpowers a controlled object and recolours the converter machine around it. Blue shows
 * the controlled object and enables its colliders, lights the rings, cables and particles, and
 * starts the parent Animator. Red reverses this. Each frame VisibilityCheck swaps materials by the
 * player's layer and tells the controlled EnergyObject which corruption applies. A Red
 * ProximityEffect entering the trigger drains the converter; leaving beyond 4 units starts a
 * two-second flicker, after which Blue is restored.
 */
using UnityEngine;

public class EnergyConverter : MonoBehaviour {
	public GameObject controlledObject;
	public bool needsEnergy = true;
	[HideInInspector]
	public bool hasEnergy;
	[HideInInspector]
	public bool hadEnergy;
	public Material turnedOff;
	public Material turnedOn;
	public Material ringsOff;
	public Material ringsOn;
	public Material cableOn;
	public Material cableOff;
	/// <summary>
	/// Seconds left in the delayed-energization flicker; it is reset to 2 after the energy is
	/// applied.
	/// </summary>
	float countdown = 2.0f;
	bool energizeWithDelay;
	string nextEnergy;
	/// <summary>
	/// Name of the dimension the machine belongs to, set to Blue in Start and compared against the
	/// player's layer name.
	/// </summary>
	string energyInMachine;
	Material wrongDimension;
	
	void Start () {
		wrongDimension = Resources.Load("Materials/Energies/WrongDimension") as Material;
		
		// A converter that needs energy starts with its controlled object hidden and passable,
		// unless hasEnergy was already set. A converter that needs none is powered Blue at once.
		if(needsEnergy){
			if(hasEnergy == false){
				DisableVisibility();	
			}
		} else {
			EnergizeConverter("Blue");
		}
		
		energyInMachine = "Blue";
	}
	
	void Update () {
		VisibilityCheck();
		
		if(energizeWithDelay == true){
			countdown -= Time.deltaTime;
			
			string playerVision;
			// Needs a Player-tagged object. A layer outside 8 to 11 maps to null, which fails both
			// comparisons below and so selects the wrong-dimension material.
			playerVision = LayerToString(GameObject.FindWithTag("Player").gameObject.layer);
			
			Material wrongDimMaterial;
			if(playerVision != "Reality" && playerVision != energyInMachine){
				wrongDimMaterial = wrongDimension;
			} else {
				wrongDimMaterial = turnedOn;
			}
			
			// The flicker alternates between the off material and the lit or wrong-dimension
			// material in quarter-second bands. Above 0.75 s a pending Blue shows lit and a
			// pending Red shows off, and each lower band swaps them; for example, at 0.6 s a
			// pending Blue shows off.
			if(countdown > 0.75f){
				if(nextEnergy == "Red"){
					ChangeMaterials(turnedOff);
				} else {
					ChangeMaterials(wrongDimMaterial);
				}
			} if(countdown > 0.50f && countdown < 0.75f){
				if(nextEnergy == "Red"){
					ChangeMaterials(wrongDimMaterial);
				} else {
					ChangeMaterials(turnedOff);
				}
			} else if(countdown > 0.25f && countdown < 0.50f){
				if(nextEnergy == "Red"){
					ChangeMaterials(turnedOff);
				} else {
					ChangeMaterials(wrongDimMaterial);
				}					
			} else if(countdown > 0.00f && countdown < 0.25f){
				if(nextEnergy == "Red"){
					ChangeMaterials(wrongDimMaterial);
				} else {
					ChangeMaterials(turnedOff);
				}
			} else if(countdown <= 0.00f){
				// Energize only acts on Converter-tagged objects, but the flags are reset in every
				// case so the flicker runs once.
				Energize(nextEnergy);
				
				energizeWithDelay = false;
				nextEnergy = null;
				countdown = 2.0f;
			}
		}
	}
	
	/// <summary>
	/// Applies an energy type only when this object is tagged Converter; on other tags the call
	/// does nothing.
	/// </summary>
	public void Energize(string energyType){
		if(gameObject.tag == "Converter") {
			EnergizeConverter(energyType);
		}
	}
	
	/// <summary>
	/// Only "Blue" and "Red" change anything; any other string leaves the converter untouched.
	/// </summary>
	void EnergizeConverter(string energyType){
		if(energyType == "Blue"){
			if(controlledObject.gameObject.GetComponent<MeshRenderer>() != null){
				controlledObject.gameObject.GetComponent<MeshRenderer>().enabled = true;
			}
			
			// GetComponentsInChildren also returns the object's own component, so the root
			// renderer is enabled by both steps.
			if(controlledObject.GetComponentsInChildren<MeshRenderer>() != null){
				Component[] childRenderers = controlledObject.gameObject.GetComponentsInChildren<MeshRenderer>();
				
				foreach(MeshRenderer childRenderer in childRenderers){
					childRenderer.enabled = true;
				}
			}
			
			if(controlledObject.GetComponent<Collider>() != null){
				controlledObject.GetComponent<Collider>().enabled = true;
			}
			
			if(controlledObject.GetComponentsInChildren<Collider>() != null){
				Component[] childColliders = controlledObject.gameObject.GetComponentsInChildren<Collider>();
				
				foreach(Collider childCollider in childColliders){
					childCollider.enabled = true;
				}
			}
			
			// Needs a SkinnedMeshRenderer on this object, a Rings child under the parent, a
			// BlueMachineParticles child and an Animator on this object or an ancestor.
			gameObject.GetComponent<SkinnedMeshRenderer>().material = turnedOn;

			SkinnedMeshRenderer[] sMRs = transform.parent.FindChild("Rings").transform.GetComponentsInChildren<SkinnedMeshRenderer>();
			
			gameObject.GetComponentInParent<Animator>().SetBool("Start", true);
			
			foreach(SkinnedMeshRenderer sMR in sMRs){
				sMR.material = ringsOn;
			}
			
			ParticleSystem[] pSs = transform.FindChild("BlueMachineParticles").GetComponentsInChildren<ParticleSystem>();
			
			foreach(ParticleSystem pS in pSs){
				pS.Play();
			}
			
			// Only direct children named Tube or Cable get the cable material; Glass keeps its
			// material until ChangeMaterials or ResetColors runs.
			foreach (Transform child in transform){
				if(child.name == "Tube" || child.name == "Cable"){
					child.GetComponent<Renderer>().material = cableOn;
				}
			}
			
			needsEnergy = false;
			hasEnergy = true;
		} else if(energyType == "Red"){
			DisableVisibility();

			// Red resets Glass, Tube and Cable, while Blue recolours Tube and Cable.
			ResetColors();
			
			gameObject.GetComponent<SkinnedMeshRenderer>().material = turnedOff;
			
			SkinnedMeshRenderer[] sMRs = transform.parent.FindChild("Rings").transform.GetComponentsInChildren<SkinnedMeshRenderer>();
			
			ParticleSystem[] pSs = transform.FindChild("BlueMachineParticles").GetComponentsInChildren<ParticleSystem>();
			
			foreach(ParticleSystem pS in pSs){
				pS.Stop();
			}
			
			foreach(SkinnedMeshRenderer sMR in sMRs){
				sMR.material = ringsOff;
			}
			
			gameObject.GetComponentInParent<Animator>().SetBool("Start", false);

			// hadEnergy is cleared here, but OnTriggerEnter sets it back to true right after this
			// call so the later exit can schedule the return to Blue.
			needsEnergy = true;
			hasEnergy = false;
			hadEnergy = false;
		}
	}
	
	void ResetColors(){
		foreach (Transform child in transform){
			if(child.name == "Glass" || child.name == "Tube" || child.name == "Cable"){
				child.GetComponent<Renderer>().material = cableOff;
			}
		}
	}
	
	/// <summary>
	/// Hides the controlled object and its descendants and disables their colliders, making them
	/// invisible and passable; materials are left unchanged.
	/// </summary>
	void DisableVisibility(){
		if(controlledObject.gameObject.GetComponent<MeshRenderer>() != null){
			controlledObject.gameObject.GetComponent<MeshRenderer>().enabled = false;
		}
		
		if(controlledObject.GetComponentsInChildren<MeshRenderer>() != null){
			Component[] childRenderers = controlledObject.gameObject.GetComponentsInChildren<MeshRenderer>();
			
			foreach(MeshRenderer childRenderer in childRenderers){
				childRenderer.enabled = false;
			}
		}
		
		if(controlledObject.gameObject.GetComponent<Collider>() != null){
			controlledObject.gameObject.GetComponent<Collider>().enabled = false;
		}
		
		if(controlledObject.GetComponentsInChildren<Collider>() != null){
			Component[] childColliders = controlledObject.gameObject.GetComponentsInChildren<Collider>();
			
			foreach(Collider childCollider in childColliders){
				childCollider.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Runs only for a powered converter. On Reality or the machine's own dimension it shows the
	/// lit material and clears corruption. On Red or Yellow it shows the wrong-dimension material
	/// and passes that colour to the EnergyObject, which the controlled object must carry.
	/// </summary>
	void VisibilityCheck(){
		if(needsEnergy == false){
			string playerVision;
			
			playerVision = LayerToString(GameObject.FindWithTag("Player").gameObject.layer);
			
			if(playerVision != "Reality"){
				if(playerVision != energyInMachine){
					ChangeMaterials(wrongDimension);
					
					if(playerVision == "Red" || playerVision == "Yellow"){
						controlledObject.gameObject.GetComponent<EnergyObject>().corruptionType = playerVision;
					}
				} else {
					controlledObject.gameObject.GetComponent<EnergyObject>().corruptionType = null;
					ChangeMaterials(turnedOn);
				}
			} else {
				controlledObject.gameObject.GetComponent<EnergyObject>().corruptionType = null;
				ChangeMaterials(turnedOn);
			}
		}
	}
	
	/// <summary>
	/// Always retints the Glass and Cable children. It retints the controlled object's renderers
	/// only when this object is tagged Converter; Tube is never changed here.
	/// </summary>
	void ChangeMaterials(Material newMaterial){
		foreach (Transform child in transform){
			if(child.name == "Glass" || child.name == "Cable"){
				child.GetComponent<Renderer>().material = newMaterial;
			}
		}
		
		if(gameObject.tag == "Converter"){
			if(controlledObject.GetComponent<MeshRenderer>() != null){
				controlledObject.gameObject.GetComponent<MeshRenderer>().material = newMaterial;
			}
			
			if(controlledObject.GetComponentsInChildren<MeshRenderer>() != null){
				Component[] childRenderers;
				childRenderers = controlledObject.gameObject.GetComponentsInChildren<MeshRenderer>();
				
				foreach(MeshRenderer childRenderer in childRenderers){
					childRenderer.material = newMaterial;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets enabled on every collider of the controlled object and its descendants, but only for
	/// Converter-tagged objects.
	/// </summary>
	void ToggleColliders(bool status){
		if(gameObject.tag == "Converter"){
			if(controlledObject.gameObject.GetComponent<Collider>() != null){
				controlledObject.gameObject.GetComponent<Collider>().enabled = status;
			}
			
			if(controlledObject.GetComponentsInChildren<Collider>() != null){
				Component[] childColliders;
				
				childColliders = controlledObject.gameObject.GetComponentsInChildren<Collider>();
				
				foreach(Collider childCollider in childColliders){
					childCollider.enabled = status;
				}
			}
		}
	}
	
	/// <summary>
	/// Maps layers 8 to 11 to Reality, Blue, Red and Yellow; any other layer yields null.
	/// </summary>
	string LayerToString(int layerNum){
		string layerName = null;
	
		switch(layerNum){
			case 8:
				layerName = "Reality";
				break;
			case 9:
				layerName = "Blue";
				break;
			case 10:
				layerName = "Red";
				break;
			case 11:
				layerName = "Yellow";
				break;
		}
		
		return layerName;
	}
	
	/// <summary>
	/// Schedules energy to apply after the two-second flicker, only if the converter was drained.
	/// Clearing hadEnergy stops a second call from replacing nextEnergy.
	/// </summary>
	public void SetupDelayedEnergization(string energy){
		if(hadEnergy == true){
			energizeWithDelay = true;
			nextEnergy = energy;
			hadEnergy = false;
		}
	}
	
	void OnTriggerEnter(Collider collider) {
		// Only a Red-tagged collider named ProximityEffect drains a powered converter. hadEnergy
		// is set after EnergizeConverter, whose Red branch clears it.
		if(hasEnergy == true && collider.gameObject.tag == "Red" && collider.gameObject.name == "ProximityEffect"){
			EnergizeConverter("Red");
			hadEnergy = true;
		}
	}
	
	void OnTriggerExit(Collider collider) {
		// Distance is measured between the two transforms at the moment of exit. Leaving within 4
		// units schedules no restoration.
		if(hadEnergy == true && collider.gameObject.tag == "Red" && collider.gameObject.name == "ProximityEffect" && 
		Vector3.Distance(gameObject.transform.position, collider.gameObject.transform.position) > 4.00f){
			SetupDelayedEnergization("Blue");
		}
	}
}
