/*
 * Parents players, movable boxes and ThrownEnergy inside its trigger so they move with it, and
 * unparents them on exit.
 */
using UnityEngine;

public class HoldCharacter : MonoBehaviour {
	
	void OnTriggerStay(Collider col) {
		if(col.tag == "Player" || col.tag == "MovableBox" || col.name == "ThrownEnergy"){
			col.transform.parent = gameObject.transform;
		} 
	}
	
	void OnTriggerExit(Collider col) {
		if(col.tag == "Player" || col.tag == "MovableBox" || col.name == "ThrownEnergy"){
			col.transform.parent = null;
		} 
	}
}
