/*
 * Works like ManualTriggerScript but shows each press through a "Pressed" trigger on the nearest
 * Animator in its parents instead of swapping materials. Animated objects are the exception and
 * still change material. Triggered dispatches on the controlled object's tag and mostly inverts
 * the target's state.
 */
using UnityEngine;

public class ManualTriggerScript2 : MonoBehaviour {
	public GameObject controlledObject;
	public bool turnedOn;
	public Material machineOn;
	public Material machineOff;
	// Use this for initialization
	void Start () 
	{
		if(gameObject.tag == "Button")
		{
		}
	}

	public void Triggered()
	{
		// The press animation fires before any tag check, so it plays even when the tag matches no
		// branch.
		gameObject.transform.GetComponentInParent<Animator>().SetTrigger("Pressed");
		if(controlledObject.tag == "Elevator")
		{

			// The elevator state toggles on this script's own flag, not the elevator's, and is
			// pushed through MachineScript.Trigger.
			if(turnedOn)
			{
				turnedOn = false;
			}
			else
			{
				turnedOn = true;
			}
			controlledObject.GetComponent<MachineScript>().Trigger(turnedOn);
		}

		if(controlledObject.tag == "Obstacle")
		{


			controlledObject.GetComponent<TimedObstacle>().Trigger(false, gameObject);
			
		}

		if(controlledObject.tag == "Barrier")
		{
			controlledObject.SetActive(false);
		}

		if(controlledObject.tag == "MovingPlatform")
		{
			if(controlledObject.GetComponent<MovingPlatform>().turnedOn)
			{
				controlledObject.GetComponent<MovingPlatform>().turnedOn = false;
			}
			else if(!controlledObject.GetComponent<MovingPlatform>().turnedOn)
			{
				controlledObject.GetComponent<MovingPlatform>().turnedOn = true;
			}
		}

		if(controlledObject.tag == "MagnetMachine")
		{
			if(controlledObject.GetComponentInChildren<MagnetScript>().TurnedOn)
			{
				controlledObject.GetComponentInChildren<MagnetScript>().TurnedOn = false;
				
			}
			else if(!controlledObject.GetComponentInChildren<MagnetScript>().TurnedOn)
			{
				controlledObject.GetComponentInChildren<MagnetScript>().TurnedOn = true;
			}
		}

		if(controlledObject.tag == "AnimatedObject")
		{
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

	/// <summary>
	/// Reset fires the same "Pressed" trigger, so resetting replays the press animation rather than
	/// setting a separate state.
	/// </summary>
	public void Reset()
	{
		gameObject.transform.GetComponentInParent<Animator>().SetTrigger("Pressed");
	}

}
