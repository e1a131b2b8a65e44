/*
 * On each physics step, pulls every rigidbody on layer 10 within BH_Radius toward this point and
 * flags a pulled Player. It draws the radius when selected.
 */
using UnityEngine;

public class RedBlackHole : MonoBehaviour {
	public float BH_Radius;
	public float BH_Force;
	
	void FixedUpdate()
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, BH_Radius);
		 
		foreach(Collider col in colliders) 
		{
			if(col.gameObject.layer == 10)
			{
				Rigidbody rb = (Rigidbody) col.gameObject.GetComponent(typeof(Rigidbody));
				
	    		if(rb == null)
					continue;
		
				// A negated explosion force attracts instead of repels, with strength falling
				// toward zero at BH_Radius.
				rb.AddExplosionForce(BH_Force*-1F, transform.position, BH_Radius);
				
				if(col.gameObject.name == "Player")
					col.gameObject.GetComponent<RigidbodyFirstPersonController>().blackHolePulling = true;
			}
		}	
	}
	
	void OnDrawGizmosSelected () {
		 Gizmos.color = Color.red;
		 Gizmos.DrawWireSphere (transform.position, BH_Radius);
	}
}
