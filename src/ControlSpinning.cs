using UnityEngine;

public class ControlSpinning : MonoBehaviour {
	
	/// <summary>
	/// Any status other than 0 turns the spinner on.
	/// </summary>
	public void Control (int status) {	
		bool myBool;
	
		if(status == 0){
			myBool = false;
		} else {
			myBool = true;
		}
		
		transform.GetComponentInChildren<Spinaroonie>().turnedOn = myBool;	
	}

}
