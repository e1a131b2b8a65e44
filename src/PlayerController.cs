using UnityEngine;

/// <summary>
/// The player's state: alive until Spawner kills it, empowered in the yellow dimension, and carried
/// toward tunnelTarget while a red tunnel is active.
/// </summary>
public class PlayerController : MonoBehaviour {
	public bool alive = true;
	public bool empowered;
	public Transform tunnelTarget;
	public bool TunnelActive;
	public float tunnelSpeed = 10f;

	void Update () {
		empowered = gameObject.layer == 11;
	}

	void FixedUpdate () {
		if(TunnelActive && tunnelTarget != null){
			// Leaving the red dimension on the way ends the trip and resets the tunnel.
			if(gameObject.layer != 10){
				RedTunnel tunnel = tunnelTarget.GetComponent<RedTunnel>();
				TunnelActive = false;
				tunnelTarget = null;
				TunnelEnd();
				GetComponent<RigidbodyFirstPersonController>().advancedSettings.stickToGroundHelperDistance = 5.0F;
				GetComponent<RigidbodyFirstPersonController>().TunnelActive = false;
				tunnel.WrongDimension();
			} else {
				transform.position = Vector3.MoveTowards(transform.position, tunnelTarget.position, tunnelSpeed * Time.deltaTime);
			}
		}
	}

	public void TunnelEnd () {
		GetComponent<Rigidbody>().velocity = Vector3.zero;
	}
}
