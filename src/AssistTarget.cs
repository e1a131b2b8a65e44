/*
 * Each frame, turns this object to face the object named Player.
 */
using UnityEngine;

public class AssistTarget : MonoBehaviour
{
    void Start()
    {
	
	}
	
	void Update()
    {
        transform.LookAt(GameObject.Find("Player").transform);
    }
}
