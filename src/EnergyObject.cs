/*
 * Applies a bridge's corruption to the player while the player touches it. corruptionType is
 * written from outside, as EnergyConverter's VisibilityCheck does. Yellow blasts the player from a
 * random nearby point on every contact step. Red sets the player's slowdown flag and raises its
 * stage every half second. Any other type clears the flag and resets the stage.
 */
using UnityEngine;

public class EnergyObject : MonoBehaviour {
	public string corruptionType;
	public string objectType;
	/// <summary>
	/// Counts Red ticks on this bridge. The player's stage is raised only while this count is below
	/// 3, so one stay adds at most 3.
	/// </summary>
	int corruptionStage;
	/// <summary>
	/// Half-second cooldown between Red ticks, counted down in Update and never below zero by more
	/// than one frame.
	/// </summary>
	public float countdown;
	
	void Start () {

	}

	void Update () {
		if(countdown > 0.0f){
			countdown -= Time.deltaTime;
		}
	}
	
	void OnCollisionStay(Collision collision) {
		if(objectType == "Bridge"){
			if(collision.gameObject.tag == "Player"){
				if(corruptionType == "Yellow"){
					Vector3 explosionPos = collision.gameObject.transform.position;
					explosionPos.y -= 0.5f;
					// Moves the blast point up to 5 units from the player on x and z, so the push
					// comes from a random side.
					explosionPos.z += Random.Range (-5f, 5f);
					explosionPos.x += Random.Range (-5f, 5f);
					// Force 7500 with radius 20 and upward modifier 5, applied from half a unit
					// below the player, so the push carries lift as well as sideways motion.
					collision.gameObject.GetComponent<Rigidbody>().AddExplosionForce(7500, explosionPos, 20.0f, 5.00f);
				}
				
				if(corruptionType == "Red"){
					collision.gameObject.GetComponent<RigidbodyFirstPersonController>().movementSettings.redCorruption = true;
				} else {
					collision.gameObject.GetComponent<RigidbodyFirstPersonController>().movementSettings.redCorruption = false;
					if(corruptionStage < 3)
						collision.gameObject.GetComponent<RigidbodyFirstPersonController>().movementSettings.redCorruptionStage = 0;
					corruptionStage = 0;
				}
				
				// Example: standing on a red bridge ticks at first contact, then at 0.5 s and 1.0
				// s, raising the player's stage to 3 within about a second.
				if(corruptionType == "Red" && countdown <= 0.0f){
					countdown = 0.5f;
					if(corruptionStage < 3)
						collision.gameObject.GetComponent<RigidbodyFirstPersonController>().movementSettings.redCorruptionStage++;
					corruptionStage++;
				}
			}
		}
	}
	
	void OnCollisionExit(Collision collision) {
		// Only the player leaving a red bridge resets the slowdown.
		if(corruptionType == "Red" && collision.gameObject.tag == "Player"){
			collision.gameObject.GetComponent<RigidbodyFirstPersonController>().movementSettings.redCorruption = false;
			
			if(corruptionStage < 3)
				collision.gameObject.GetComponent<RigidbodyFirstPersonController>().movementSettings.redCorruptionStage = 0;
			corruptionStage = 0;
		}
	} 
}
