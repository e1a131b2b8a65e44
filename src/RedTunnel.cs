/*
 * Carries the player through a tunnel made of two end triggers joined by a middle trigger.
 * Entering a start end, or the middle, puts the player's controllers into tunnel mode with a
 * target end. Shortly after, a coroutine marks that end as started and lengthens its box collider.
 * Entering a started end ends tunnel mode and, after a further short delay, resets that end and
 * the middle for reuse. Every instance needs MidTunnel set, and each end needs a target carrying a
 * RedTunnel.
 */
using UnityEngine;
using System.Collections;

public class RedTunnel : MonoBehaviour {
	PlayerController playerController;
	/// <summary>
	/// RedTunnel on the target end, set in Start for ends and chosen on entry for the middle;
	/// EndTunnelSetup writes to it.
	/// </summary>
	RedTunnel TargetTunnelScript;
	RedTunnel midTunnelScript;
	public GameObject MidTunnel;
	public Transform target;
	public Transform[] portals;
	public bool TunnelStarted;
	public bool StartEnabled = true;
	public bool MidEnabled = true;
	
	void Start () {
		// The middle object is named TunnelCollider and picks its target on each entry, so it
		// skips this lookup.
		if(gameObject.name != "TunnelCollider")
			TargetTunnelScript = target.GetComponent<RedTunnel>();
		
		midTunnelScript = MidTunnel.GetComponent<RedTunnel>();
		
		TunnelStarted = false;
	}
	
	void OnTriggerEnter(Collider col) {
		// Starting from an end also disables the middle's flag and capsule collider, so passing
		// through the middle does not start a second run.
		if(TunnelStarted == false && StartEnabled == true && gameObject.name != "TunnelCollider" && col.tag == "Player"){
			midTunnelScript.MidEnabled = false;
			playerController = col.GetComponent<PlayerController>();
			col.GetComponent<RigidbodyFirstPersonController>().advancedSettings.stickToGroundHelperDistance = 0.0F;
			col.GetComponent<RigidbodyFirstPersonController>().TunnelActive = true;
			playerController.tunnelTarget = target;
			playerController.TunnelActive = true;
			StartCoroutine(EndTunnelSetup());
			MidTunnel.GetComponent<CapsuleCollider>().enabled = false;
		}
		
		if(TunnelStarted == true && col.tag == "Player"){
			playerController = col.GetComponent<PlayerController>();
			playerController.TunnelActive = false;
			playerController.tunnelTarget = null;
			playerController.TunnelEnd();
			col.GetComponent<RigidbodyFirstPersonController>().advancedSettings.stickToGroundHelperDistance = 5.0F;
			col.GetComponent<RigidbodyFirstPersonController>().TunnelActive = false;
			StartCoroutine(TunnelRestart());
		}
		
		if(TunnelStarted == false && midTunnelScript.MidEnabled == true && col.tag == "Player"){
			col.GetComponent<RigidbodyFirstPersonController>().advancedSettings.stickToGroundHelperDistance = 0.0F;
			col.GetComponent<RigidbodyFirstPersonController>().TunnelActive = true;
			playerController = col.GetComponent<PlayerController>();
			playerController.TunnelActive = true;

			Vector3 otherPosition = col.transform.position;

			// Heads for the portal farther from the player. For example, 3 units from portals[0]
			// and 8 from portals[1] selects portals[1].
			if(Vector3.Distance(otherPosition,portals[0].position) > Vector3.Distance(otherPosition,portals[1].position)){
				target = portals[0];
				playerController.tunnelTarget = portals[0];
			} else {
				target = portals[1];
				playerController.tunnelTarget = portals[1];
			}
			
			TargetTunnelScript = target.GetComponent<RedTunnel>();
			
			StartCoroutine(EndTunnelSetup());
		}
	}
	
	/// <summary>
	/// Waits 0.05 s, then marks the target end as started and closed to new starts, and lengthens
	/// its box to 1x1x3.
	/// </summary>
	IEnumerator EndTunnelSetup() {
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.05F));
		TargetTunnelScript.TunnelStarted = true;
		TargetTunnelScript.StartEnabled = false;
		target.GetComponent<BoxCollider>().size = new Vector3(1.0F, 1.0F, 3.0F);
	}
	
	/// <summary>
	/// Runs on the arrival end 0.075 s after the player enters it, restoring its 1x1x1 box,
	/// re-enabling the middle and reopening the end as a start.
	/// </summary>
	IEnumerator TunnelRestart() {
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.075F));
		gameObject.GetComponent<BoxCollider>().size = new Vector3(1.0F, 1.0F, 1.0F);
		MidTunnel.GetComponent<CapsuleCollider>().enabled = true;
		midTunnelScript.MidEnabled = true;
		TunnelStarted = false;
		StartEnabled = true;
	}
	
	/// <summary>
	/// Resets this end and its middle at once, like TunnelRestart without the delay, and leaves the
	/// player's state unchanged.
	/// </summary>
	public void WrongDimension(){
		midTunnelScript.MidEnabled = true;
		gameObject.GetComponent<BoxCollider>().size = new Vector3(1.0F, 1.0F, 1.0F);
		MidTunnel.GetComponent<CapsuleCollider>().enabled = true;
		TunnelStarted = false;
		StartEnabled = true;
	}
}
