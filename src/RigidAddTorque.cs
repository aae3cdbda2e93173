/*
 * Each physics step adds a unit torque about world y to the attached rigidbody.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RigidAddTorque : MonoBehaviour
{
	private void FixedUpdate()
	{
		base.GetComponent<Rigidbody>().AddTorque(new Vector3(0f, 1f, 0f));
	}

	private void Start()
	{
	}
}
