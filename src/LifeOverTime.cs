/*
 * Deactivates its GameObject and all children liftTime seconds after each enable.
 */
using UnityEngine;

public class LifeOverTime : MonoBehaviour {

	public float liftTime = 0.1f;

	void OnEnable()
	{
		Invoke("setFalse", liftTime);
	}

	public void setFalse()
	{
		gameObject.SetActiveRecursively(false);
	}
}
