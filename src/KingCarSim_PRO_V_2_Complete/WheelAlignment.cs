/*
 * Turns a wheel mesh each frame to match its WheelCollider's steering and spin.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour {

	
	public WheelCollider correspondingCollider;
	public float rotationValue;
	public float tresHold = 0.55f;
	
	
	// Update is called once per frame
	void  Update (){
		
		if (correspondingCollider){	
			transform.rotation = correspondingCollider.transform.rotation * Quaternion.Euler(rotationValue, correspondingCollider.steerAngle, 0);
			// Multiplying rpm by 6 gives degrees per second (360 / 60).
			rotationValue += correspondingCollider.rpm * 6 * Time.deltaTime;
			
		}
	}

}
