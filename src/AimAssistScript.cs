/*
 * Lowers the Player's controller look sensitivity while the left trigger is held. Start caches the
 * original X and Y controller sensitivities. Each Update then sets both to 0.1 or puts the cached
 * values back, so Start must read them before any Update has lowered them.
 */
using UnityEngine;

public class AimAssistScript : MonoBehaviour {

    RaycastHit hit;
    bool sensitivityChanged = false;
    public float origSensitivityX;
    public float origSensitivityY;
    GameObject player;

    void Start()
    {
        origSensitivityX = GameObject.Find("Player").GetComponent<RigidbodyFirstPersonController>().mouseLook.controllerXSensitivity;
        origSensitivityY = GameObject.Find("Player").GetComponent<RigidbodyFirstPersonController>().mouseLook.controllerYSensitivity;
        player = GameObject.Find("Player").gameObject;
    }

	// Update is called once per frame
	void Update ()
    {
        Vector3 fwd = transform.TransformDirection(Vector3.forward);

        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition).origin, fwd, out hit, 1000);

        Vector3 fwd1 = transform.parent.position;

        // Any positive LeftTrigger reading counts as held, and zero or below restores the
        // originals, so releasing the trigger resets sensitivity on the next frame.
        if (Input.GetAxis("LeftTrigger") > 0)
        {
            GameObject.Find("Player").GetComponent<RigidbodyFirstPersonController>().mouseLook.controllerXSensitivity = .1f;
            GameObject.Find("Player").GetComponent<RigidbodyFirstPersonController>().mouseLook.controllerYSensitivity = .1f;
        }
        else
        {
            GameObject.Find("Player").GetComponent<RigidbodyFirstPersonController>().mouseLook.controllerXSensitivity = origSensitivityX;
            GameObject.Find("Player").GetComponent<RigidbodyFirstPersonController>().mouseLook.controllerYSensitivity = origSensitivityY;
        }

    }
}
