/*
 * Pulls one movable box at a time to a target point while switched on. Boxes entering the trigger
 * are collected, and the one nearest targetPos is latched as targetBox, with gravity off and its
 * Magnet flag set. OnTriggerStay drags it toward targetPos. Leaving the trigger or switching off
 * releases the box, restores gravity and clears the list. Update also drives the particle effects
 * and enables the trigger collider only while TurnedOn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagnetScript : MonoBehaviour {
	public bool TurnedOn;
	public float turnOffTimer = 3f;
	public float MoveSpeed;
	public bool PullingObject;
	public Transform targetBox;
	public Rigidbody targetRB;
	public Transform targetPos;
	public List<Transform> boxes = new List<Transform>();
	public ParticleSystem magnetOnEffect;
	public ParticleSystem pullEffect;
	private MeshCollider triggerCollider;
	public float ClosestCountdown = 0.05f;

	// Use this for initialization
	void Start () 
	{
		triggerCollider = gameObject.GetComponent<MeshCollider>();
	}
		
	void OnTriggerEnter(Collider col)
		{

			if(col.tag == "MovableBox")
			{
				// Boxes whose Magnet flag is already set are not added, so a box latched here or
				// by another magnet is not claimed again.
				if(!col.GetComponent<MovableBoxScript>().Magnet)
				{
					boxes.Add(col.transform);

				float closestDist = Mathf.Infinity;
				Vector3 currentPos = targetPos.position;

				// Squared distance keeps the same ordering as distance without a square root; no
				// candidate is chosen while a box is already being pulled.
				foreach(Transform box in boxes)
				{
					Vector3 directionToTarget = box.position- currentPos;
					float dSqrToTarget = directionToTarget.sqrMagnitude;
					if(!PullingObject && dSqrToTarget < closestDist)
					{
						closestDist = dSqrToTarget;
						targetBox = box;
						print(targetBox);


					}
					
				}

					if(!PullingObject && targetBox != null)
					{
						targetRB = targetBox.GetComponent<Rigidbody>();
						targetRB.useGravity = false;
						PullingObject = true;
						targetBox.GetComponent<MovableBoxScript>().Magnet = true;
					}
				}
				

			}
		}
		
		
		void OnTriggerExit(Collider col)
		{
			if(col.tag == "MovableBox" && targetBox != null && col.gameObject == targetBox.gameObject)
			{
				PullingObject = false;
				targetRB.useGravity = true;
				targetBox.GetComponent<MovableBoxScript>().Magnet = false;
				print("exit bexit");
				boxes.Clear();

			}
		}

		void OnTriggerStay(Collider col)
	    {
	       if(TurnedOn && col.tag == "MovableBox")
			{

				if(targetBox != null && col.GetComponent<MovableBoxScript>().Magnet)
				{				
					// Once the box sits exactly on targetPos its velocity is zeroed, so it stays
					// at rest there.
					if(targetPos.position != targetBox.position)
					{
						targetBox.position = Vector3.MoveTowards(targetBox.position, targetPos.position, MoveSpeed * Time.smoothDeltaTime);	
			
					}
					else
					{
						targetBox.GetComponent<Rigidbody>().velocity = Vector3.zero;
					}
				}
			}			
		}

		void Update()
		{

			if(TurnedOn)
			{
				magnetOnEffect.Play();
				pullEffect.Play();
				triggerCollider.enabled=true;
			}
			else
			{
				magnetOnEffect.Stop();
				pullEffect.Stop();
				triggerCollider.enabled=false;
				
				
				
				// Switching off also hands the box back to gravity and empties the list, so the
				// next switch-on starts collecting afresh.
				PullingObject = false;
				if(targetBox != null)
				{
					targetBox.GetComponent<MovableBoxScript>().Magnet = false;
					targetRB.useGravity = true;
					targetBox = null;
					targetRB = null;
					boxes.Clear();
				}
			}
		}

		/// <summary>
		/// Waits turnOffTimer real seconds, flips TurnedOn and restarts itself, so once started it
		/// keeps alternating the magnet on and off.
		/// </summary>
		private IEnumerator MagnetEnabler()
		{
				yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(turnOffTimer));
				if(TurnedOn)
				{
					TurnedOn = false;
				}
				else
				{
					TurnedOn = true;
				}
				StartCoroutine(MagnetEnabler());
		}

		private IEnumerator ClosestBoxTimer(Transform closest)
		{
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(ClosestCountdown));
			targetBox = closest;
		}
	
}
