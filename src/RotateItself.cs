/*
 * Spins about local z at 60 to 70 degrees per second, a rate picked once at Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RotateItself : MonoBehaviour
{
	private float rotateSpeed;

	private void Start()
	{
		rotateSpeed = UnityEngine.Random.Range(60f, 70f);
	}

	private void Update()
	{
		transform.Rotate(0f, 0f, rotateSpeed * Time.deltaTime);
	}
}
