/*
 * Tests whether a collider entering this trigger carries the Player tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathTrigger : MonoBehaviour {



	void OnTriggerEnter(Collider collider){
		if (collider.tag =="Player") {
		}
	}



}
