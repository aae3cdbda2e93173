/*
 * Each time it is enabled, picks a random spin of -120 to 120 degrees per second about local z.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RotateByRandom : MonoBehaviour
{
	public float speed;

	private void OnEnable()
	{
		speed = UnityEngine.Random.Range(-120f, 120f);
	}

	private void Update()
	{
		transform.Rotate(new Vector3(0f, 0f, 1f) * speed * Time.deltaTime);
	}
}
