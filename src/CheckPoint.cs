/*
 * Moves the shared "SpawnPoint" object to whichever checkpoint the player last touched.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public GameObject SpawnPoint;
    public GameObject storedInteractables;

    private bool checkPointReached;

    void Start()
    {
        SpawnPoint = GameObject.Find("SpawnPoint");
        // Each checkpoint's Start puts the spawn point 2 units above its current parent.
        SpawnPoint.transform.position = new Vector3(SpawnPoint.transform.parent.position.x,
            SpawnPoint.transform.parent.position.y + 2, SpawnPoint.transform.parent.position.z);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            // Finding the spawn point game object
            SpawnPoint = GameObject.Find("SpawnPoint");

            // Move the spawn point to this checkpoint
            SpawnPoint.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            SpawnPoint.transform.rotation = gameObject.transform.rotation;
            // Reparenting makes the spawn point follow this checkpoint and be the parent used by
            // the +2 offset in Start.
            SpawnPoint.transform.parent = gameObject.transform;
        }

        
    }
}
