/*
 * Tells whether every wheel is off the ground, and reads input axes through Input.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

	public WheelCollider[] wheels;

	public bool IsInAir()
	{
		foreach(WheelCollider wheel in wheels)
		{
			if(wheel.isGrounded) return false;
		}
		// An empty wheels array also counts as airborne.
		return true;
	}

	public float InputGetAxis(string axisName)
	{
		return Input.GetAxis(axisName);
	}
}
