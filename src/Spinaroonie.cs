/*
 * Spins an object around chosen local axes, ramping up over two seconds when turned on and down
 * when turned off. On a power source, the OuterRing follows the parent PowerSource's hasEnergy,
 * and the InnerRing copies its parent ring's turnedOn and wasOn.
 */
using UnityEngine;

public class Spinaroonie : MonoBehaviour {
	[HideInInspector]public bool turnedOn;
	public bool rotateX;
	public bool rotateY;
	public bool rotateZ;
	public float speed;
	private float origSpeed;
	private float countdown;
	private float origCountdown = 2f;
	public bool powerSource;
	public bool wasOn;
	// Use this for initialization
	void Start () {
		// Speed scales with countdown from 0 to 2, so half the set speed times 2 restores it:
		// speed 100 ramps to 50 after one second and 100 after two.
		origSpeed = speed /2;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(powerSource)
		{
			if(gameObject.name == "OuterRing")
			{
				turnedOn = transform.parent.GetComponent<PowerSource>().hasEnergy;
			}

			if(gameObject.name == "InnerRing")
			{
				turnedOn = transform.parent.GetComponent<Spinaroonie>().turnedOn;
				wasOn = transform.parent.GetComponent<Spinaroonie>().wasOn;

			}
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
			
			if(rotateX)
			{
				transform.Rotate(speed*Time.deltaTime, 0, 0);
			}
			if(rotateY)
			{
				transform.Rotate(0, speed*Time.deltaTime, 0);
			}
			if(rotateZ)
			{
				transform.Rotate(0, 0, speed*Time.deltaTime);
			}
		}
		else if(wasOn)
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

			if(rotateX)
			{
				transform.Rotate(speed*Time.deltaTime, 0, 0);
			}
			if(rotateY)
			{
				transform.Rotate(0, speed*Time.deltaTime, 0);
			}
			if(rotateZ)
			{
				transform.Rotate(0, 0, speed*Time.deltaTime);
			}
		}
	}
}
