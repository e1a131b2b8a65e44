/*
 * Controls a thrown energy projectile tagged Blue, Red or Yellow. Each frame it runs a dimension
 * check. Only while the object is named "ThrownEnergy" does it set up collision ignores once, then
 * every 0.75 s re-check whether the player can touch it and, for red or yellow, schedule its
 * destruction. Collisions energize power sources or converters, count blue bounces, stop red,
 * destroy yellow, and let an empty-handed player grab it. Entering a converter or power source
 * trigger is remembered, and OnDestroy hands that target a delayed energization unless the
 * projectile died by hitting a machine directly.
 */
using UnityEngine;

public class ThrownEnergy : MonoBehaviour {

	public int bounceCounter = 0;
	public int maxBounces = 3;
	public float lifetime = 2;
	public int layerThrownIn = 0;
	public bool primed = false;
	public Material wrongDimension = null;

	private string currentLayer = null;
	private bool deathByCollision = false;
	private bool collisionIgnoreDone = false;
	private bool proxyInEffect = false;
	private Collider proxyEffectee = null;

	private float countdown = 0.5f;
	private float collisionCountdown = 0.75f;

	void Update () {

		DimensionMismatchCheck ();

		// The periodic work below is gated on the object's name; other instances only get the
		// dimension check.
		if (gameObject.name == "ThrownEnergy") {
			if (collisionIgnoreDone == false) {
				SetCollisionIgnore ();
				collisionIgnoreDone = true;
			}
			collisionCountdown -= Time.deltaTime;
			// EnergyLifeCheck runs again on every 0.75 s tick, not once, so a delayed Destroy is
			// scheduled each time.
			if (collisionCountdown <= 0f) {
				VisibilityCheck ();
				if (gameObject.tag == "Red" || gameObject.tag == "Yellow") {
					EnergyLifeCheck ();
				}
				collisionCountdown = 0.75f;
			}
		}
	}

	void OnCollisionEnter (Collision collision) {

		//bounceCounter adds a layer if the wall is a level wall rather than a converter/powersource

		//this stuff destroys the projectile if it hits a converter or powersource
		//and enables converter/source

		print (collision.gameObject.name);

		if (collision.gameObject.tag == "PowerSource") {
			if (gameObject.tag == "Red" || gameObject.tag == "Yellow") {
				collision.gameObject.GetComponent<PowerSource> ().EnergizeMachine (gameObject.tag);
				deathByCollision = true;
				Destroy(gameObject);
			} 
		}

		if (collision.gameObject.tag == "Converter") {
			if (gameObject.tag == "Red" || gameObject.tag == "Blue") {
				collision.gameObject.GetComponent<EnergyConverter> ().Energize (gameObject.tag);
				// Destroy is deferred to the end of the frame, so setting the flag after the call
				// still reaches OnDestroy and suppresses the proxy effect.
				Destroy (gameObject);
				deathByCollision = true;
			}
			if (gameObject.tag == "Yellow") {
				Destroy (gameObject);
				deathByCollision = true;
			}
		}

		// Layer 9 maps to "Blue". With maxBounces 3, a blue projectile thrown here is destroyed on
		// its 5th level hit.
		if (layerThrownIn == 9) {
			//blue level
			if (collision.gameObject.tag == "Level" || collision.gameObject.tag == "Untagged") {
				if (gameObject.tag == "Blue") {
					bounceCounter++;
					if (bounceCounter == maxBounces + 2) {
						Destroy (gameObject);
					}
				}
			}
		}
		// Layers 16, 10 and 11 map to Reality, Red and Yellow. With maxBounces 3, blue is
		// destroyed on its 3rd hit, red is stopped dead and yellow is destroyed on any hit.
		if (layerThrownIn == 16 || layerThrownIn == 10 || layerThrownIn == 11) {
			//reality level
			if (collision.gameObject.tag != "Converter" && collision.gameObject.tag != "PowerSource") {
				if (gameObject.tag == "Blue") {
					bounceCounter++;
					if (bounceCounter == maxBounces) {
						Destroy (gameObject);
					}
				}
				if (gameObject.tag == "Red") {
					gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
				}
				if (gameObject.tag == "Yellow") {
					Destroy (gameObject);
				}
			} 
		}

		//the below overrides blue/yellow deaths because grabbing is cooler
		//if transition is attempted will override to keep anyways

		if (collision.gameObject.tag == "Player") {
			// A grab only happens when the player holds no energy, and the projectile's tag is
			// passed as the colour. deathByCollision stays false, so a pending proxy still fires
			// on destroy.
			if (!GameObject.Find ("Player").GetComponent<EnergyManipulation> ().hasEnergy) {
				GameObject.Find ("Hands").GetComponent<HandController> ().GrabThrownEnergy (gameObject.tag);
				Destroy (gameObject);
			}
		}

	}

	/// <summary>
	/// Only the most recently entered converter or source is kept, and nothing here clears it on
	/// trigger exit.
	/// </summary>
	void OnTriggerEnter (Collider collider) {

		//proxy stuff for red/yellow

		if (collider.gameObject.tag == "Converter") {
			proxyInEffect = true;
			proxyEffectee = collider;
		}

		if (collider.gameObject.tag == "PowerSource") {
			proxyInEffect = true;
			proxyEffectee = collider;
		}

	}

	/// <summary>
	/// The colour handed on is not the projectile's own: a red projectile gives Yellow to a source
	/// and Blue to a converter, and a yellow projectile gives Red to a source.
	/// </summary>
	void ProxyEffectExit (Collider collider) {
	
		//destroyer of worlds

		if (proxyInEffect) {
			if (collider.gameObject.tag == "PowerSource") {
				if (gameObject.tag == "Red") {
					collider.gameObject.GetComponent<PowerSource> ().SetupDelayedEnergization ("Yellow");
				}
				if (gameObject.tag == "Yellow") {
					collider.gameObject.GetComponent<PowerSource> ().SetupDelayedEnergization ("Red");
				}
				proxyInEffect = false;
			}

			if (collider.gameObject.tag == "Converter") {
				if (gameObject.tag == "Red") {
					collider.gameObject.GetComponent<EnergyConverter> ().SetupDelayedEnergization ("Blue");
				}
				proxyInEffect = false;
			}
		}

	}

	void DimensionMismatchCheck () {

		//if the layer of the projectile isn't that of the player,
		//it disappears after a delay
		//(intended for red/yellow projectiles)
		//(so there can still be puzzles involving priming red/yellow
		//while they're inactive)

		//skips if in Reality

		if (gameObject.name != "ThrownEnergy") {
			// currentLayer is refreshed only for objects not named "ThrownEnergy"; otherwise it
			// keeps its previous value.
			currentLayer = LayerToString (GameObject.FindWithTag ("Player").gameObject.layer);
		}

		// Once the mismatch lasts 0.5 s outside Reality, the projectile is destroyed and the
		// player's held energy is cleared. Any frame that matches, or is in Reality, restarts the
		// wait.
		if (gameObject.tag != currentLayer) {
			if (currentLayer != "Reality") {
				countdown -= Time.deltaTime;
				if (countdown <= 0f) {
					Destroy (gameObject);
					countdown = 0.5f;
					GameObject.FindWithTag ("Player").GetComponent<EnergyManipulation> ().hasEnergy = false;
					GameObject.FindWithTag ("Player").GetComponent<EnergyManipulation> ().heldEnergy = null;
				}
			} else {
				countdown = 0.5f;
			}
		} else {
			countdown = 0.5f;
		}

	}

	void VisibilityCheck () {

		//removes pseudo-collisions if the projectile is on a different layer

		string currentPlayerLayer = LayerToString (GameObject.FindWithTag ("Player").gameObject.layer);

		if (gameObject.name == "ThrownEnergy") {

			// This compares against the layer the projectile was thrown in, not its current layer.
			string currentProjectileLayer = LayerToString (layerThrownIn);


			if (currentProjectileLayer != "Reality") {
				if (currentPlayerLayer != currentProjectileLayer) {
					Physics.IgnoreCollision (GameObject.Find ("Player").GetComponent<CapsuleCollider> (), gameObject.GetComponent<SphereCollider> (), true);
				} else {
					Physics.IgnoreCollision (GameObject.Find ("Player").GetComponent<CapsuleCollider> (), gameObject.GetComponent<SphereCollider> (), false);
				}
			} else {
				// Example: a red projectile thrown in Reality with the player on layer 10 ("Red")
				// keeps its collision; with the player on layer 9 the collision is ignored.
				if (currentPlayerLayer != currentProjectileLayer && currentPlayerLayer != gameObject.tag) {
					Physics.IgnoreCollision (GameObject.Find ("Player").GetComponent<CapsuleCollider> (), gameObject.GetComponent<SphereCollider> (), true);
				} else if (currentPlayerLayer != currentProjectileLayer && currentPlayerLayer == gameObject.tag) {
					Physics.IgnoreCollision (GameObject.Find ("Player").GetComponent<CapsuleCollider> (), gameObject.GetComponent<SphereCollider> (), false);
				} else {
					Physics.IgnoreCollision (GameObject.Find ("Player").GetComponent<CapsuleCollider> (), gameObject.GetComponent<SphereCollider> (), false);
				}


			}

		}



	}

	/// <summary>
	/// Both 8 and 16 map to "Reality". Any unlisted layer returns null.
	/// </summary>
	string LayerToString (int layerNum) {
	
		string toReturn = null;

		switch (layerNum) {
			case 8:
				toReturn = "Reality";
				break;
			case 9:
				toReturn = "Blue";
				break;
			case 10:
				toReturn = "Red";
				break;
			case 11:
				toReturn = "Yellow";
				break;
			case 16:
				toReturn = "Reality";
				break;
		}

		return toReturn;

	}

	/// <summary>
	/// With lifetime 2, unprimed gives 8 s when the thrown layer matches the tag and 2 s otherwise,
	/// while primed gives 4 s and 1 s. A projectile thrown in Reality always takes the shorter
	/// branch.
	/// </summary>
	void EnergyLifeCheck () {
	
		//sets the lifetime of red/yellow projectiles; primed ones die sooner

		string currentLayer = LayerToString (layerThrownIn);

		if (primed) {
			if (currentLayer == gameObject.tag) {
				Destroy (gameObject, (lifetime * 4) / 2);
			} else {
				Destroy (gameObject, lifetime / 2);
			}
		} else {
			if (currentLayer == gameObject.tag) {
				Destroy (gameObject, (lifetime * 4));
			} else {
				Destroy (gameObject, lifetime);
			}
		}


	}

	/// <summary>
	/// IgnoreLayerCollision changes the global layer matrix for the whole scene, and nothing here
	/// turns it back on. The wall loop then ignores only this projectile against each InvisibleWall
	/// MeshCollider.
	/// </summary>
	void SetCollisionIgnore () {

		if (gameObject.tag == "Blue") {
			Physics.IgnoreLayerCollision (16, 12, true);
			Physics.IgnoreLayerCollision (9, 13, true);
			Physics.IgnoreLayerCollision (9, 14, true);
		}
		if (gameObject.tag == "Red") {
			Physics.IgnoreLayerCollision (13, 16, true);
			Physics.IgnoreLayerCollision (10, 12, true);
			Physics.IgnoreLayerCollision (10, 14, true);
		}
		if (gameObject.tag == "Yellow") {
			Physics.IgnoreLayerCollision (14, 16, true);
			Physics.IgnoreLayerCollision (11, 12, true);
			Physics.IgnoreLayerCollision (11, 13, true);
		}

		GameObject[] walls = GameObject.FindGameObjectsWithTag ("InvisibleWall");

		if (walls != null) {
			foreach(GameObject wall in walls) {
				Physics.IgnoreCollision (gameObject.GetComponent<Collider> (), wall.GetComponent<MeshCollider> ());
			}
		}

	}

	/// <summary>
	/// Direct machine hits set deathByCollision, so the proxy fires only when the projectile dies
	/// another way, such as a timeout, bounce limit, grab or dimension mismatch.
	/// </summary>
	void OnDestroy () {

		//ends proxies

		if (!deathByCollision) {
			if (gameObject.tag == "Red" || gameObject.tag == "Yellow") {
				if (proxyInEffect == true) {
					ProxyEffectExit (proxyEffectee);
				}
			}
		}
	
	}
}
