/*
 * Toggles a movable box's terrain collision while the box overlaps this trigger. Only objects
 * tagged "MovableBox" on layer 12 count. The box root or its child "TerrainCollider" may enter.
 * Either way the root's terrainCollision flag is set and the child collider becomes a trigger. On
 * exit both are undone.
 */
using UnityEngine;

public class BoxTerrainColliderScript : MonoBehaviour {

	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag == "MovableBox" && collider.gameObject.layer == 12)
		{
			// The child reaches the script through its parent, and the root reaches the collider
			// through its child, so both cases change the same pair.
			if (collider.gameObject.name == "TerrainCollider") 
			{
				collider.transform.parent.GetComponent<MovableBoxScript>().terrainCollision = true;
				collider.GetComponent<BoxCollider>().isTrigger = true;
			} 
			else 
			{
				collider.GetComponent<MovableBoxScript>().terrainCollision = true;
				collider.transform.FindChild("TerrainCollider").GetComponent<BoxCollider>().isTrigger = true;
			}
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject.tag == "MovableBox" && collider.gameObject.layer == 12)
		{
			if (collider.gameObject.name == "TerrainCollider") 
			{
				collider.transform.parent.GetComponent<MovableBoxScript>().terrainCollision = false;
				collider.GetComponent<BoxCollider>().isTrigger = false;
			} 
			else 
			{
				collider.GetComponent<MovableBoxScript>().terrainCollision = false;
				collider.transform.FindChild("TerrainCollider").GetComponent<BoxCollider>().isTrigger = false;
			}
		}
	}
}
