/*
 * Spins the object each frame around any enabled local axes at RotateSpeed degrees per second,
 * with the x axis at three quarters speed; RotateSpeed 40 turns x at 30 degrees per second.
 */
using UnityEngine;

public class RotateDiscoSphere : MonoBehaviour {
    public float RotateSpeed;
    public bool RotUp;
    public bool RotRight;
    public bool RotForward;

    // Use this for initialization
    private void Start () {
    }
	
	// Update is called once per frame
	private void Update () {
        if (RotRight)
        {
            transform.Rotate(Vector3.right * (RotateSpeed * 0.75f) * Time.deltaTime);
        }

        if (RotUp)
        {
            transform.Rotate(Vector3.up * RotateSpeed * Time.deltaTime);
        }

        if (RotForward)
        {
            transform.Rotate(Vector3.forward * RotateSpeed * Time.deltaTime);
        }
        
    }
}
