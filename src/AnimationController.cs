/*
 * Enables this object's Animator once when turnedOn becomes true; CheckStatus disables it and
 * rearms that start if turnedOn is false.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {
	bool playStarted;
	public bool turnedOn = true;
	
	void Start () {
		playStarted = turnedOn;
	}
	
	void Update () {
		if(playStarted == false && turnedOn == true){
			gameObject.GetComponent<Animator>().enabled = true;
			playStarted = true;
		}
	}
	
	public void CheckStatus () {
		if(turnedOn == false){
			gameObject.GetComponent<Animator>().enabled = false;
			playStarted = false;
		}
	}
}
