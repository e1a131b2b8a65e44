/*
 * Moves the object named Player to the PortalExit child on trigger entry, turns its view to the
 * exit's rotation and zeroes its velocity, so it carries no momentum through.
 */
using UnityEngine;

public class TeleportScript : MonoBehaviour {

    GameObject portalExit;

    // Use this for initialization
    void Start ()
    {
        portalExit = transform.FindChild("PortalExit").gameObject;
    }
	
	void OnTriggerEnter (Collider collider)
    {
        if (collider.gameObject.name == "Player")
        {
            collider.gameObject.transform.position = portalExit.transform.position;
            collider.gameObject.GetComponent<RigidbodyFirstPersonController>().mouseLook.ForceLookRotation(collider.transform, collider.transform.FindChild("MainCamera").transform, portalExit.transform.rotation);
            collider.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
	}
}
