using UnityEngine;

public class FukkenCanvases : MonoBehaviour {
    public GameObject Canvases;

	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        // Keeps the inspector reference when no object named CANVASES exists in the scene.
        if(GameObject.Find("CANVASES"))
            Canvases = GameObject.Find("CANVASES").gameObject;

        Canvases.SetActive(true);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
