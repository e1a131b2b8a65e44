/*
 * Moves a platform transform along a list of waypoints. In patrol mode it ping-pongs through the
 * list, pausing waitingTime at each point. Otherwise it heads for the waypoint at
 * nonPatrolTurnOnIndex while turned on and nonPatrolTurnOffIndex while off, and other scripts such
 * as MovingPlatformTargetChanger may rewrite those indices each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovingPlatform : MonoBehaviour {
	public Transform MovingPlatformTransform;
	public List<Transform> waypoints = new List<Transform>();
	public float MoveSpeed;
	public float waitingTime = 1f;
	public bool turnedOn;
	public bool patrolMode;
	private Vector3 newPosition;
	public string currentState;

	private int index;
	private float countdown;
	private bool rising;

	public int nonPatrolTurnOnIndex;
	public int nonPatrolTurnOffIndex;

	// Use this for initialization
	void Start () 
	{
		countdown = waitingTime;
		// Requires at least two waypoints, or this indexing throws.
		newPosition = waypoints[1].position;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if(patrolMode)
		{
			// The wait timer and ChangeTarget run on arrival whether or not turnedOn is set; only
			// the movement toward the next point is gated.
			if(Vector3.Distance(MovingPlatformTransform.position, newPosition) < 0.001)
			{
				countdown -= Time.deltaTime;
				if(countdown <= 0)
				{
					ChangeTarget();
				}
			}
			else
			{
				if(turnedOn)
				{
					MovingPlatformTransform.position = Vector3.MoveTowards(MovingPlatformTransform.position, newPosition, MoveSpeed * Time.deltaTime);
				}
			}
		}
		else
		{
			if(turnedOn)
			{
				if(Vector3.Distance(MovingPlatformTransform.position, waypoints[nonPatrolTurnOnIndex].position) > 0.01)
				{
					MovingPlatformTransform.position = Vector3.MoveTowards(MovingPlatformTransform.position, waypoints[nonPatrolTurnOnIndex].position, MoveSpeed * Time.deltaTime);
				}
			}
			else
			{
				if(Vector3.Distance(MovingPlatformTransform.position, waypoints[nonPatrolTurnOffIndex].position) > 0.01)
				{
					MovingPlatformTransform.position = Vector3.MoveTowards(MovingPlatformTransform.position, waypoints[nonPatrolTurnOffIndex].position, MoveSpeed * Time.deltaTime);
				}
			}
		}	
	}

	/// <summary>
	/// Reverses direction at either end: with three waypoints, index goes 0, 1, 2, then back to 1,
	/// 0, and rises again.
	/// </summary>
	public void ChangeTarget()
	{
		countdown = waitingTime;
		if(index == 0)
		{
			rising = true;
		}

		if(index == waypoints.Count-1)
		{
			rising = false;
		}

		if(rising)
		{
			index++;
			newPosition = waypoints[index].position;
		}
		else
		{
			index--;
			newPosition = waypoints[index].position;
		}
	}
}
