/*
 * Calls TimedObstacle.Trigger(false) every frame while both flags, which pressure plates set, are
 * true, and Trigger(true) otherwise.
 */
using UnityEngine;

public class MultiTriggerScript : MonoBehaviour {
	public bool trigger1;
	public bool trigger2;
	public GameObject controlledObject;
	// Update is called once per frame
	void Update () 
	{
		if(trigger1 && trigger2)
		{
			if(controlledObject.tag == "Obstacle")
			{
				controlledObject.GetComponent<TimedObstacle>().Trigger(false);
			}
		}
		else
		{
			if(controlledObject.tag == "Obstacle")
			{
				controlledObject.GetComponent<TimedObstacle>().Trigger(true);
			}
		}
	}
}
