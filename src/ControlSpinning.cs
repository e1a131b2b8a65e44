/*
 * Sets the child Spinaroonie's turnedOn flag from an integer status: zero turns it off, any other
 * value turns it on.
 */
using UnityEngine;

public class ControlSpinning : MonoBehaviour {
	
	public void Control (int status) {	
		bool turnedOn;
	
		if(status == 0){
			turnedOn = false;
		} else {
			turnedOn = true;
		}
		
		transform.GetComponentInChildren<Spinaroonie>().turnedOn = turnedOn;	
	}

}
