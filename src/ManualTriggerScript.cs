/*
 * Acts as a switch that changes whatever controlledObject it is wired to when Triggered is called,
 * choosing the action by the controlled object's tag. Most branches read the target's current
 * state, invert it, and show the result by swapping this object's material between machineOn and
 * machineOff. Reset restores the off material.
 */
using UnityEngine;

public class ManualTriggerScript : MonoBehaviour {
	public GameObject controlledObject;
	public bool turnedOn;
	public Material machineOn;
	public Material machineOff;
	public AnimationCurve smoothCurveIn;
	public AnimationCurve smoothCurveOut;
	public float animationSpeed = 0.1f;
	
	// Use this for initialization
	void Start () 
	{
		// Only objects tagged Button get an initial material matching turnedOn.
		if(gameObject.tag == "Button")
		{
			if(turnedOn)
			{
				gameObject.GetComponent<Renderer>().material = machineOn;
			}
			else
			{
				gameObject.GetComponent<Renderer>().material = machineOff;
			}
		}
	}

	public void Triggered()
	{
		if(controlledObject.tag == "Elevator")
		{
			// For elevators the switch toggles its own flag and pushes it through
			// MachineScript.Trigger, so the elevator takes the switch's state rather than having
			// its own state inverted.
			if(turnedOn)
			{
				gameObject.GetComponent<Renderer>().material = machineOff;
				turnedOn = false;
			}
			else
			{
				gameObject.GetComponent<Renderer>().material = machineOn;
				turnedOn = true;
			}
			controlledObject.GetComponent<MachineScript>().Trigger(turnedOn);
		}

		// Obstacles always get Trigger(false) with this object, and the material turns on;
		// pressing again repeats the same call rather than toggling.
		if(controlledObject.tag == "Obstacle")
		{
			controlledObject.GetComponent<TimedObstacle>().Trigger(false, gameObject);
			gameObject.GetComponent<Renderer>().material = machineOn;
		}

		// Nothing in this method reactivates a barrier once it is deactivated.
		if(controlledObject.tag == "Barrier")
		{
			controlledObject.SetActive(false);
			gameObject.GetComponent<Renderer>().material = machineOff;
		}

		if(controlledObject.tag == "MovingPlatform")
		{
			if(controlledObject.GetComponent<MovingPlatform>().turnedOn)
			{
				controlledObject.GetComponent<MovingPlatform>().turnedOn = false;
				gameObject.GetComponent<Renderer>().material = machineOff;
			}
			else if(!controlledObject.GetComponent<MovingPlatform>().turnedOn)
			{
				controlledObject.GetComponent<MovingPlatform>().turnedOn = true;
				gameObject.GetComponent<Renderer>().material = machineOn;
			}
		}

		if(controlledObject.tag == "MagnetMachine")
		{
			if(controlledObject.GetComponentInChildren<MagnetScript>().TurnedOn)
			{
				controlledObject.GetComponentInChildren<MagnetScript>().TurnedOn = false;
				gameObject.GetComponent<Renderer>().material = machineOff;
				
			}
			else if(!controlledObject.GetComponentInChildren<MagnetScript>().TurnedOn)
			{
				controlledObject.GetComponentInChildren<MagnetScript>().TurnedOn = true;
				gameObject.GetComponent<Renderer>().material = machineOn;
			}
		}

		if(controlledObject.tag == "AnimatedObject")
		{
			// State is read from the first AnimationController found in the hierarchy and then
			// written to every direct child, so each direct child needs an AnimationController.
			if(controlledObject.GetComponentInChildren<AnimationController>().turnedOn)
			{
				foreach(Transform item in controlledObject.transform)
				{
					item.GetComponent<AnimationController>().turnedOn = false;
				}
				gameObject.GetComponent<Renderer>().material = machineOff;
			}
			else if(!controlledObject.GetComponentInChildren<AnimationController>().turnedOn)
			{
				foreach(Transform item in controlledObject.transform)
				{
					item.GetComponent<AnimationController>().turnedOn = true;
				}
				gameObject.GetComponent<Renderer>().material = machineOn;
			}
		}

		
	}

	public void Reset()
	{
		gameObject.GetComponent<Renderer>().material = machineOff;
	}

}
