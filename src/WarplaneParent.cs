/*
 * Zeroes the attached rigidbody's linear and angular velocity on the first and every continuing
 * collision contact, cancelling any push or spin.
 */
using UnityEngine;

public class WarplaneParent : MonoBehaviour
{
	//The speed vectory in some frame.
	public Vector3 vel;
	Vector3 target = new Vector3 (0, 0, 15);
	
	void OnCollisionEnter (Collision collision)
	{
		rigidbody.velocity=Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
	
	void OnCollisionStay (Collision collision)
	{
		rigidbody.velocity=Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
	
	void Start ()
	{
	}
}
