/*
 * Moves an obstacle between its start position and an offset position. While obstruct is true it
 * sits at the start. When false it moves by (xChange, yChange, zChange). If timed, it returns
 * after origCountdown seconds and calls Reset on the controller's ManualTriggerScript2. Example:
 * origCountdown 3 and yChange -5 mean a release drops it 5 units for 3 seconds.
 */
using UnityEngine;

public class TimedObstacle : MonoBehaviour {

	//Set this object's starting position.
	private Vector3 highPosition;
	private Vector3 lowPosition;
    public float xChange;
    public float yChange;
    public float zChange;
    private float countdown;
    private GameObject controller;


    public bool obstruct = true;
    public bool timed = true;
    public float origCountdown = 3;
    void Start()
    {
        // Set the box to it's original position.
        highPosition = this.gameObject.transform.position;
        lowPosition = new Vector3(highPosition.x + xChange, highPosition.y + yChange, highPosition.z + zChange);
        countdown = origCountdown;
	}

	void Update()
	{
        if (!obstruct)
        {
            this.gameObject.transform.position = lowPosition;
            // The countdown only runs while the obstacle is lowered. If obstruct is set true
            // before it expires, the next release starts from the time left.
            if (timed)
            {
                countdown -= Time.deltaTime;
                if (countdown <= 0)
                {
                    countdown = origCountdown;
                    obstruct = true;
                    // Uses the controller recorded by the two-argument Trigger.
                    controller.GetComponent<ManualTriggerScript2>().Reset();
                }
            }
        }
        if (obstruct)
            this.gameObject.transform.position = highPosition;
	}

	public void Trigger(bool status)
	{
        this.obstruct = status;
	}

    /// <summary>
    /// Timed obstacles need this overload so the expiry can reach the controller.
    /// </summary>
    public void Trigger(bool status, GameObject go)
    {
        this.obstruct = status;
        this.controller = go;
    }
}
