/*
 * Copies its turnedOn flag to both doors every frame, overriding their own flags.
 */
using UnityEngine;

public class DoorController : MonoBehaviour {
	public bool turnedOn;
	public DoorScript door1;
	public DoorScript door2;
	
	void Update () {
		door1.turnedOn = turnedOn;
		door2.turnedOn = turnedOn;
	}
}
