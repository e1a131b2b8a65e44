/*
 * Shows or hides an object depending on which physics layer the player is on, checked every frame.
 * The object starts hidden, becomes visible when the player's layer is exactly three below its
 * own, and hides again once that no longer holds. Tunnel-tagged objects switch their direct
 * children's active state. Other objects switch mesh and particle renderers and play or stop
 * particle systems on themselves and their direct children. The isActive flag keeps Activate and
 * Disable from repeating every frame.
 */
using UnityEngine;

public class DimensionObject : MonoBehaviour {
	
	/// <summary>
	/// Records whether Activate or Disable ran last, so Update switches only when the state must
	/// change.
	/// </summary>
	private bool isActive;
	
	void Start () {
		Disable();
	}
	
	void Update () {
		if(GameObject.Find("Player")){
			// Example: an object on layer 12 shows while the player is on layer 9 and hides on any
			// other layer. If no object named Player exists, nothing changes.
			if(isActive == false && GameObject.Find("Player").layer == gameObject.layer - 3){
				Activate();
			} else if(isActive == true && GameObject.Find("Player").layer != gameObject.layer - 3) {
				Disable();
			}
		}
	}
	
	void Disable(){
		if(gameObject.tag == "Tunnel"){
			foreach (Transform child in transform){
				child.gameObject.SetActive(false);
			}
		} else{
			if(gameObject.GetComponent<MeshRenderer>()){
				gameObject.GetComponent<MeshRenderer>().enabled = false;
			} 
			
			if(gameObject.GetComponent<ParticleSystem>()){
				// Clear removes particles already emitted, so a hidden system leaves nothing on
				// screen after Stop.
				gameObject.GetComponent<ParticleSystem>().Stop();
				gameObject.GetComponent<ParticleSystem>().Clear();
			} 
			
			if(gameObject.GetComponent<ParticleRenderer>()){
				gameObject.GetComponent<ParticleRenderer>().enabled = false;
			} 
			
			// Iterating a Transform visits only direct children, so deeper descendants keep their
			// renderers as they are.
			foreach (Transform child in transform){
				if(child.transform.GetComponent<MeshRenderer>()){
					child.transform.GetComponent<MeshRenderer>().enabled = false;
				} 
				
				if(child.transform.GetComponent<ParticleSystem>()){
					child.transform.GetComponent<ParticleSystem>().Stop();
					child.transform.GetComponent<ParticleSystem>().Clear();
				} 
				
				if(child.transform.GetComponent<ParticleRenderer>()){
					child.transform.GetComponent<ParticleRenderer>().enabled = false;
				} 
			}
		}
		
		isActive = false;
	}
	
	void Activate(){
		if(gameObject.tag == "Tunnel"){
			foreach (Transform child in transform){
				child.gameObject.SetActive(true);
			}
		} else{
			if(gameObject.GetComponent<MeshRenderer>()){
				gameObject.GetComponent<MeshRenderer>().enabled = true;
			} 
			
			if(gameObject.GetComponent<ParticleSystem>()){
				gameObject.GetComponent<ParticleSystem>().Play();
			} 
			
			if(gameObject.GetComponent<ParticleRenderer>()){
				gameObject.GetComponent<ParticleRenderer>().enabled = true;
			} 
			
			foreach (Transform child in transform){
				if(child.transform.GetComponent<MeshRenderer>()){
					child.transform.GetComponent<MeshRenderer>().enabled = true;
				} 
				
				if(child.transform.GetComponent<ParticleSystem>()){
					child.transform.GetComponent<ParticleSystem>().Play();
				} 
				
				if(child.transform.GetComponent<ParticleRenderer>()){
					child.transform.GetComponent<ParticleRenderer>().enabled = true;
				} 
			}
		}
		
		isActive = true;
	}
	
	/// <summary>
	/// For layers 9, 10 and 11, makes physics ignore contacts between this layer and the other
	/// three of layers 8 to 11. Objects on any other layer change nothing.
	/// </summary>
	void CollisionIgnore(){
		if(gameObject.layer == 9){
			Physics.IgnoreLayerCollision(gameObject.layer, 8);
			Physics.IgnoreLayerCollision(gameObject.layer, 10);
			Physics.IgnoreLayerCollision(gameObject.layer, 11);
		}
		
		if(gameObject.layer == 10){
			Physics.IgnoreLayerCollision(gameObject.layer, 8);
			Physics.IgnoreLayerCollision(gameObject.layer, 9);
			Physics.IgnoreLayerCollision(gameObject.layer, 11);
		}
		
		if(gameObject.layer == 11){
			Physics.IgnoreLayerCollision(gameObject.layer, 8);
			Physics.IgnoreLayerCollision(gameObject.layer, 9);
			Physics.IgnoreLayerCollision(gameObject.layer, 10);
		}
	}
}
