/*
 * Drives a controlled object from a floor plate, chosen by its tag. A weight plate (standIn)
 * counts players and movable boxes on it, pressing on the first arrival and releasing on the last
 * departure. It forwards press and release to obstacles, multi-triggers, magnet movers and doors
 * while recoloring itself. A plate without standIn reacts only to a primed blue ThrownEnergy,
 * activating an obstacle or elevator with no release in this script.
 */
using UnityEngine;

public class PressurePlate : MonoBehaviour {
	public GameObject controlledObject;
	public Color pressureOff;
	public Color pressureOn;
	public Color blueActivation;
	public bool standIn;
	private bool boxWasThere;
	private int standing;

	// Use this for initialization
	void Start () 
	{
		gameObject.GetComponent<Renderer>().material.color = pressureOff;	
	}

	void OnTriggerEnter(Collider collider)
	{
		if(standIn)
		{
			// Only Player and MovableBox count as weight, and only the first weight presses the
			// plate; other colliders are ignored.
			if((collider.tag == "Player" || collider.tag == "MovableBox") && standing++ == 0)
			{

				if(controlledObject.tag == "Obstacle")
				{
					controlledObject.GetComponent<TimedObstacle>().Trigger(false);
				}

				// Two plates wired to one MultiTriggerScript fill trigger1 then trigger2, in
				// whichever order they are pressed.
				if(controlledObject.tag == "MultiTrigger")
				{
					if(!controlledObject.GetComponent<MultiTriggerScript>().trigger1)
					{
						controlledObject.GetComponent<MultiTriggerScript>().trigger1 = true;
					}
					else if(controlledObject.GetComponent<MultiTriggerScript>().trigger1 && !controlledObject.GetComponent<MultiTriggerScript>().trigger2)
					{
						controlledObject.GetComponent<MultiTriggerScript>().trigger2 = true;
					}
				}

				if(controlledObject.tag == "MagnetMover")
				{
					// The plate's own object name picks the direction in MagnetMoverScript.Move,
					// so it must be one of the PressurePlate direction names.
					controlledObject.GetComponent<MagnetMoverScript>().Move(gameObject.name, true);
				}

				if(controlledObject.tag == "Door")
				{
					// A door is switched off while weight is on the plate and back on when the
					// weight leaves.
					controlledObject.GetComponent<DoorController>().turnedOn = false;
				}

				gameObject.GetComponent<Renderer>().material.color = pressureOn;

				// Remembers a resting box.
				if(collider.tag == "MovableBox")
				{
					boxWasThere = true;
				}
			}
		}
		else
		{

			// The energy must be primed; unprimed thrown energy passes through without effect.
			if(collider.gameObject.name == "ThrownEnergy" && collider.tag == "Blue" && collider.GetComponent<ThrownEnergy>().primed)
			{
				if(controlledObject.tag == "Obstacle")
				{
					controlledObject.GetComponent<TimedObstacle>().Trigger(false);
				}

				if(controlledObject.tag == "Elevator")
				{
					controlledObject.GetComponent<MachineScript>().Trigger(false);
				}
				gameObject.GetComponent<Renderer>().material.color = blueActivation;
			}
			
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if(standIn)
		{
			if(collider.tag == "Player" || collider.tag == "MovableBox")
			{
				if(collider.tag == "MovableBox")
				{
					boxWasThere = false;
				}

				// The release runs only when the last weight leaves, so a box still on the plate
				// keeps it pressed.
				if(--standing == 0)
				{
					if(controlledObject.tag == "Obstacle")
					{
						controlledObject.GetComponent<TimedObstacle>().Trigger(true);
					}

					if(controlledObject.tag == "MultiTrigger")
					{
						// Release clears trigger2 first when both are set, so the two flags act as
						// a count of pressed plates rather than belonging to specific plates.
						if(controlledObject.GetComponent<MultiTriggerScript>().trigger1 && controlledObject.GetComponent<MultiTriggerScript>().trigger2)
						{
							controlledObject.GetComponent<MultiTriggerScript>().trigger2 = false;
						}
						else if(controlledObject.GetComponent<MultiTriggerScript>().trigger1 && !controlledObject.GetComponent<MultiTriggerScript>().trigger2)
						{
							controlledObject.GetComponent<MultiTriggerScript>().trigger1 = false;
						}
					}

					if(controlledObject.tag == "MagnetMover")
					{
						controlledObject.GetComponent<MagnetMoverScript>().Move(gameObject.name, false);
					}

					if(controlledObject.tag == "Door")
					{
						controlledObject.GetComponent<DoorController>().turnedOn = true;
					}
					gameObject.GetComponent<Renderer>().material.color = pressureOff;
				}

			}
		}
	}
}
