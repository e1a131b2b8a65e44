/*
 * Each frame, while this object is on layer 11, it hides every HideWhileEmpowered-tagged object
 * and ignores collisions with that object's parent collider. On any other layer it shows them and
 * restores collisions. The parents' rigidbodies are frozen in both cases.
 */
using UnityEngine;

public class HideWhileEmpowered : MonoBehaviour {
	GameObject[] hollowObjects;

	void Start () {
		// Looked up once, so tagged objects created later are not handled; each needs a parent
		// with a Collider and a Rigidbody.
		hollowObjects = GameObject.FindGameObjectsWithTag("HideWhileEmpowered");
	}
	
	void Update () {	
		if(gameObject.layer == 11){
			foreach(GameObject item in hollowObjects){
				Physics.IgnoreCollision(item.transform.parent.gameObject.GetComponent<Collider>(), gameObject.GetComponent<Collider>(), true);
				item.transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				item.gameObject.GetComponent<MeshRenderer>().enabled = false;
			} 
		}
		
		if(gameObject.layer != 11){
			foreach(GameObject item in hollowObjects){
				Physics.IgnoreCollision(item.transform.parent.gameObject.GetComponent<Collider>(), gameObject.GetComponent<Collider>(), false);
				item.transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				item.gameObject.GetComponent<MeshRenderer>().enabled = true;
			}
		}
	}
}
