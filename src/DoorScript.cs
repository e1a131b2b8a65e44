/*
 * Eases a door toward its on or off pose every frame according to turnedOn. Normal doors lerp
 * their world rotation toward an Euler target, and sliding doors lerp their world position toward
 * a target point. Any external change to turnedOn, for example from DoorController, takes effect
 * on the next frame.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {
	public enum doorType{Normal, Sliding}
	
	public doorType DoorType;
	
	[Header("Normal Door")]
	public Vector3 offPositionRotation;
	public Vector3 onPositionRotation;
	
	[Header("Sliding Door")]
	public Vector3 offPosition;
	public Vector3 onPosition;
	
	/// <summary>
	/// When smooth is set, the lerp factor is scaled by the curve's value at animationSpeed. That
	/// is a fixed point on the curve, not elapsed time, so it acts as a constant multiplier.
	/// </summary>
	public bool smooth;
	public AnimationCurve smoothCurve;
	public bool turnedOn = true;
	
    [Header("Speed Settings")]
	public float speed = 2.0f;
	public float animationSpeed = 0.1f;

	void Start () {
	}

	void Update () {
		if(!turnedOn){
			if(DoorType.ToString() == "Normal"){
				if(smooth){
					// Each frame covers a fraction speed*deltaTime of the remaining gap, so motion
					// slows as the door nears its pose. For example, speed 2 at 60 fps closes
					// about 3.3% per frame and approaches the pose without landing on it exactly.
					transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(offPositionRotation), speed * smoothCurve.Evaluate(animationSpeed) * Time.deltaTime);
				} else {
					transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(offPositionRotation), speed * Time.deltaTime);
				}
			}
			
			if(DoorType.ToString() == "Sliding"){
				if(smooth){
					transform.position = Vector3.Lerp(transform.position,offPosition, speed * smoothCurve.Evaluate(animationSpeed) * Time.deltaTime);
				} else {
					transform.position = Vector3.Lerp(transform.position,offPosition, speed * Time.deltaTime);
				}
			}
			
		} else {
			if(DoorType.ToString() == "Normal"){
				if(smooth){
					transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(onPositionRotation), speed * smoothCurve.Evaluate(animationSpeed) * Time.deltaTime);
				} else {
					transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(onPositionRotation), speed * Time.deltaTime);
				}
			}
			
			if(DoorType.ToString() == "Sliding"){
				if(smooth){
					transform.position = Vector3.Lerp(transform.position,onPosition, speed * smoothCurve.Evaluate(animationSpeed) * Time.deltaTime);
				} else {
					transform.position = Vector3.Lerp(transform.position,onPosition, speed * Time.deltaTime);
				}
			}
		}
	}
}
