/*
 * Slides an object toward fixed boundary coordinates while pressure plates hold direction flags.
 * PressurePlate calls Move with its own object name on press and release. Update moves along x for
 * left and right or along y for up and down, keeping the other coordinates.
 */
using UnityEngine;

public class MagnetMoverScript : MonoBehaviour {
	public float upBoundary;
	public float downBoundary;
	public float leftBoundary;
	public float rightBoundary;
	public bool moveToRight;
	public bool moveToLeft;
	public bool moveToUp;
	public bool moveToDown;
	public float moveSpeed;

	
	// Update is called once per frame
	void Update () 
	{
		// MoveTowards stops exactly on the boundary, so a held flag leaves the object resting
		// there; with rightBoundary 5, moveSpeed 2 and x at 4, it reaches 5 after half a second.
		if(moveToRight)
		{
			Vector3 boundaryPosition = new Vector3(rightBoundary, gameObject.transform.position.y, gameObject.transform.position.z);
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, boundaryPosition, moveSpeed*Time.deltaTime);
		}

		if(moveToLeft)
		{
			Vector3 boundaryPosition = new Vector3(leftBoundary, gameObject.transform.position.y, gameObject.transform.position.z);
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, boundaryPosition, moveSpeed*Time.deltaTime);
		}

		if(moveToUp)
		{
			Vector3 boundaryPosition = new Vector3(gameObject.transform.position.x, upBoundary, gameObject.transform.position.z);
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, boundaryPosition, moveSpeed*Time.deltaTime);
		}

		if(moveToDown)
		{
			Vector3 boundaryPosition = new Vector3(gameObject.transform.position.x, downBoundary, gameObject.transform.position.z);
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, boundaryPosition, moveSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Pressing sets only the flag matching the plate name, and an unknown name changes nothing.
	/// Any release clears all four flags, so releasing one plate halts motion even if another is
	/// still held.
	/// </summary>
	public void Move(string ppName, bool status)
	{
		if(status)
		{
			if(ppName == "PressurePlateLeft")
			{
				moveToLeft = true;
			}
			if(ppName == "PressurePlateRight")
			{
				moveToRight = true;
			}
			if(ppName == "PressurePlateUp")
			{
				moveToUp = true;
			}
			if(ppName == "PressurePlateDown")
			{
				moveToDown = true;
			}	
		}
		else
		{
			moveToLeft = false;
			moveToRight = false;
			moveToDown = false;
			moveToUp = false;
		}
	}
}
