/*
 * Each frame picks the waypoints the non-patrol platform uses, from this object's collider state
 * and the platform child's height; a disabled collider pairs turnOnIndex2 with turnOffIndex1.
 */
using UnityEngine;

public class MovingPlatformTargetChanger : MonoBehaviour {
	public MovingPlatform movingPlatform;
	public int turnOnIndex1;
	public int turnOnIndex2;
	public int turnOffIndex1;
	public int turnOffIndex2;

	// Update is called once per frame
	void Update () 
	{

		if(!gameObject.GetComponent<Collider>().enabled)
		{
			movingPlatform.nonPatrolTurnOnIndex = turnOnIndex2;
			movingPlatform.nonPatrolTurnOffIndex = turnOffIndex1;
		}
		else if(movingPlatform.transform.FindChild("MovingPlatform").transform.position.y > movingPlatform.waypoints[turnOffIndex2].transform.position.y-0.5f)
		{
			// The upper pair applies from half a unit below waypoint turnOffIndex2 upward: with
			// that waypoint at y 10, a platform at 9.6 qualifies.
			movingPlatform.nonPatrolTurnOnIndex = turnOnIndex2;
			movingPlatform.nonPatrolTurnOffIndex = turnOffIndex2;
		}
		else
		{
			movingPlatform.nonPatrolTurnOnIndex = turnOnIndex1;
			movingPlatform.nonPatrolTurnOffIndex = turnOffIndex1;
		}
	}
}
