/*
 * Receives trigger entries but takes no action when a collider enters.
 */
using UnityEngine;

public class DirectionChanger : MonoBehaviour {
	
	void OnTriggerEnter(Collider collider) {
	}
}
