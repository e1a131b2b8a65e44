/*
 * Relays power changes to a machine and, for elevators, moves it. A power source calls Energize
 * with "Red" or "Yellow" to switch the machine, and for moving platforms and doors their own
 * turnedOn flag too. Buttons and plates call Trigger to switch an elevator directly. FixedUpdate
 * then slides an elevator toward powerOnPosition or powerOffPosition.
 */
using UnityEngine;

public class MachineScript : MonoBehaviour {
	public Vector3 powerOnPosition;
	public Vector3 powerOffPosition;
	public float xChange;
	public float yChange;
	public float zChange;
	public bool turnedOn;

	// Use this for initialization
	void Start () {	
	}
	
	/// <summary>
	/// Runs each physics step, where Time.deltaTime gives the fixed step, so the elevator travels 2
	/// units per second and stops exactly on its target because MoveTowards never overshoots.
	/// </summary>
	void FixedUpdate()
	{
		if(gameObject.tag == "Elevator")
		{
			if(!turnedOn)
			{
				transform.position = Vector3.MoveTowards(gameObject.transform.position, powerOffPosition, 2 * Time.deltaTime);
			}
			else
			{
				transform.position = Vector3.MoveTowards(gameObject.transform.position, powerOnPosition, 2*Time.deltaTime);
			}
			
		}
	}

	public void Energize(string energyType)
	{
		if(gameObject.tag == "Elevator")
		{
			if(energyType == "Red")
			{
				turnedOn = false;
			}
			else if(energyType == "Yellow")
			{
				turnedOn = true;
			}
		}

		if(gameObject.tag == "MovingPlatform")
		{
			if(energyType == "Red")
			{
				turnedOn = false;
				gameObject.GetComponent<MovingPlatform>().turnedOn = false;
			}
			else if(energyType == "Yellow")
			{
				turnedOn = true;
				gameObject.GetComponent<MovingPlatform>().turnedOn = true;
			}
		}

		if(gameObject.tag == "Door")
		{
			if(energyType == "Red")
			{
				turnedOn = false;
				gameObject.GetComponent<DoorController>().turnedOn = false;
			}
			else if(energyType == "Yellow")
			{
				turnedOn = true;
				gameObject.GetComponent<DoorController>().turnedOn = true;
			}
		}
	}

	public void Trigger(bool status)
	{
		if(gameObject.tag == "Elevator")
		{
			turnedOn = status;
		}
	}
}
