/*
 * Powers a controlled machine on or off as red and yellow energy effects come near.
 * EnergizeMachine starts or stops this object's particle effects, swaps glass and cable materials,
 * and sets the spinning OuterRing's wasOn. It then forwards the energy type to the machine's
 * MachineScript.Energize. Trigger contact with a ProximityEffect drives it: red cuts power and
 * yellow restores it. A red effect leaving more than 4 units away schedules yellow again after a
 * one-second delay run by Update.
 */
using UnityEngine;

public class PowerSource : MonoBehaviour {
	public GameObject controlledObject;
	public bool hasEnergy;
	public bool hadEnergy;
	public Material turnedOff;
	public Material turnedOn;
	private Material wrongDimension;
	private Material blinkColor;
	private float countdown = 1f;
	private bool energizeWithDelay;
	private string nextEnergy;
	private string energyInMachine;

	// Use this for initialization
	void Start () 
	{
		wrongDimension = Resources.Load("Materials/Energies/WrongDimension") as Material;

		if(!hasEnergy)
		{
			// The starting state is pushed to the machine at once, so the machine and cables match
			// hasEnergy from the first frame.
			EnergizeMachine("Red");
		}
		else
		{
			EnergizeMachine("Yellow");
		}
		energyInMachine = "Yellow";
	}

	void Update()
	{
		// The countdown resets to 1 second after firing, so each scheduled energization waits a
		// full second.
		if(energizeWithDelay)
		{
			countdown -= Time.deltaTime;
			string currentDimension = LayerToString(GameObject.FindWithTag("Player").gameObject.layer);
			if(countdown <= 0)
			{
				EnergizeMachine(nextEnergy);
				
				energizeWithDelay = false;
				nextEnergy = null;
				countdown = 1f;

			}


		}
	}
	
	public void EnergizeMachine (string energyType) 
	{
		if(energyType == "Yellow")
		{
			
			// Yellow clears the ring's wasOn and Red sets it, because Spinaroonie only runs its
			// spin-down while wasOn is true.
			transform.FindChild("OuterRing").GetComponent<Spinaroonie>().wasOn = false;
			hasEnergy = true;
			foreach(Transform VFX in transform)
			{
				if(VFX.GetComponent<ParticleSystem>())
				{
					VFX.GetComponent<ParticleSystem>().Play();
				}
			}
			ChangeMaterials(turnedOn);

			
		}
		else if(energyType == "Red")
		{
			hasEnergy = false;
			hadEnergy = false;
			transform.FindChild("OuterRing").GetComponent<Spinaroonie>().wasOn = true;
			foreach(Transform VFX in transform)
			{
				if(VFX.GetComponent<ParticleSystem>())
				{
					VFX.GetComponent<ParticleSystem>().Stop();
					VFX.GetComponent<ParticleSystem>().Clear();
				}
				ChangeMaterials(turnedOff);
			}
			
			
			
		}

		controlledObject.GetComponent<MachineScript>().Energize(energyType);
	}

	private void ChangeMaterials(Material newMaterial)
	{
		foreach(Transform child in transform)
			{
				if(child.name == "Glass" || child.name == "Cable")
				{
					child.GetComponent<Renderer>().material = newMaterial;
				}
				
			}
			foreach(Transform obj in controlledObject.transform)
			{
				if(obj.name == "Cable")
				{
					obj.GetComponent<Renderer>().material = newMaterial;
				}
				
			}
	}

	private string LayerToString(int layerNum)
	{
	//Layer 8 = Reality/White
	//Layer 9 = Blue
	//Layer 10 = Red
	//Layer 11 = Yellow
		string layer = null;
		switch(layerNum)
		{
			case 8:
				layer = "Reality";
				return layer;
			case 9:
				layer = "Blue";
				return layer;
			case 10:
				layer = "Red";
				return layer;
			case 11:
				layer = "Yellow";
				return layer;
			default:
				return null;

		}
	}

	/// <summary>
	/// Schedules only when hadEnergy is set, and clears it, so repeated exits queue the delayed
	/// energy once.
	/// </summary>
	public void SetupDelayedEnergization(string energy)
	{
		if(hadEnergy)
		{

			energizeWithDelay = true;
			nextEnergy = energy;
			hadEnergy = false;
		}
	}

	void OnTriggerEnter(Collider collider)
	{

		if(hasEnergy && collider.gameObject.tag == "Red" && collider.gameObject.name == "ProximityEffect")
		{
			EnergizeMachine("Red");
			// hadEnergy must be set after EnergizeMachine, because the Red branch clears it.
			hadEnergy = true;
		}
		
		if(!hasEnergy && collider.gameObject.tag == "Yellow" && collider.gameObject.name == "ProximityEffect")
		{
		
			EnergizeMachine("Yellow");
			hadEnergy = true;
		}
	}

	
	void OnTriggerExit(Collider collider)
	{
		if(hadEnergy && collider.gameObject.tag == "Red" && collider.gameObject.name == "ProximityEffect" && Vector3.Distance(gameObject.transform.position, collider.gameObject.transform.position) > 4.0f)
		{
				
					SetupDelayedEnergization("Yellow");


		}
	}
}
