/*
 * Spins about local forward while unpaused and isStart is set: 55*50 = 2750 degrees per second on
 * the first frame, then 45*50 = 2250.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Revolve_Model : MonoBehaviour
{
	public bool isStart = true;

	public int index;

	private float rotateMax = 55f;

	private float rotateMin = 45f;

	private float reduceCount = 2f;

	private float rotateSpeed = 60f;

	public void endScrewRotate()
	{
		this.isStart=false;
	}

	private void Start()
	{
		rotateSpeed = rotateMax;
	}

	public void startScrewRotate()
	{
		this.isStart=true;
	}

	private void Update()
	{
		if (!GunshipGameData.isGamePause && isStart)
		{
			this.transform.Rotate(Vector3.forward, -rotateSpeed * 50 * Time.deltaTime);
			rotateSpeed = rotateMin;
		}
	}
}
