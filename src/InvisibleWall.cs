using UnityEngine;

/// <summary>
/// Declares no fields and does nothing per frame.
/// </summary>
public class InvisibleWall : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
}
