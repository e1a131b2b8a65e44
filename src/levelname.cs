/*
 * Shows the name of the scene active at Start in this object's Text component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
	
	public class levelname : MonoBehaviour {
		private Scene scene;
    void Start () {
			scene = SceneManager.GetActiveScene();
    }
    // Update is called once per frame
    void Update () {
        gameObject.GetComponent<Text>().text = scene.name;
    }
}
