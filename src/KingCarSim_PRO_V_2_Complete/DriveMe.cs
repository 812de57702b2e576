/*
 * Toggles flight, which turns off steering and gravity and adds upward speed only when switching
 * on, and boosts speed along the car's forward direction.
 */
using UnityEngine;

public class DriveMe : MonoBehaviour {

	public bool IsFlyCar;
	public float flySpeed=10;
	public float boosterSpeed=20;

	public void PlaneTakeClick()
	{
		IsFlyCar=!IsFlyCar;
		GetComponent<RCCCarControllerV2>().isSteerControl=!IsFlyCar;
		Rigidbody rb=GetComponent<Rigidbody>();
		rb.useGravity=!IsFlyCar;
		if(IsFlyCar)
			rb.velocity=rb.velocity+new Vector3(0,flySpeed,0);
	}

	public void BusterStart()
	{
		Rigidbody rb=GetComponent<Rigidbody>();
		rb.velocity=rb.velocity+transform.forward*boosterSpeed;
	}
}
