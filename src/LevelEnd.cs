/*
 * When the player enters this trigger, destroys any StoredInteractables child of Storage and loads
 * the loading-screen scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelEnd : MonoBehaviour {


	void OnTriggerEnter (Collider collider) {
		if (collider.tag == "Player") {
            if (GameObject.Find("Storage").transform.Find("StoredInteractables"))
                Destroy(GameObject.Find("Storage").transform.Find("StoredInteractables").gameObject);
			SceneManager.LoadScene("0.LoadingScreen");
		}
	}
}
