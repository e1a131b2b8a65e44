/*
 * Ramps the swing animation of each child Animator up over two seconds when turnedOn and down when
 * off, using the same countdown scheme as Spinaroonie with full speed 1 (0.5 times a countdown of
 * 2).
 */
using UnityEngine;

public class SwingingHammer : MonoBehaviour {
	private float origSpeed;
	private float countdown;
	private float origCountdown;
	private float speed;

	private bool wasOn;
	public bool turnedOn = true;

	// Use this for initialization
	void Start ()
	{
		countdown = 2f;
		origCountdown = 2f;
		speed = 1;
		origSpeed = speed / 2;
	}

	// Update is called once per frame
	void Update()
	{
		// Keeps the first child Animator's speed between 0 and 1 before the ramp writes new
		// speeds.
		if (GetComponentInChildren<Animator>().speed > 1)
		{
            GetComponentInChildren<Animator>().speed = 1;
        }
		else if (GetComponentInChildren<Animator>().speed < 0)
		{
			GetComponentInChildren<Animator>().speed = 0;
		}

		if(turnedOn)
		{
			if(countdown >= origCountdown)
			{
				wasOn = true;
				countdown = origCountdown;
			}
			if(!wasOn || countdown < origCountdown)
			{
				countdown += Time.deltaTime;
				speed = origSpeed * countdown;
			}

			// Every direct child needs an Animator.
			foreach(Transform item in transform)
			{
				item.GetComponent<Animator>().speed = speed;
			}
			
		}
		if(!turnedOn && wasOn)
		{
			if(countdown > 0)
			{
				countdown -= Time.deltaTime;
			}
			else
			{
				wasOn = false;
			}
			speed = origSpeed * countdown;
			foreach(Transform item in transform)
			{
				item.GetComponent<Animator>().speed = speed;
			}
		}

	}
}
