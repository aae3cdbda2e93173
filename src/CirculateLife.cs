/*
 * Deactivates its object and children lifeTime seconds after each enable; re-enabling restarts the
 * timer.
 */
using UnityEngine;

public class CirculateLife : MonoBehaviour {
	public float lifeTime;
	private float startTime;
	private bool isStart;
	
	void OnEnable()
	{
		isStart=true;
		startTime=Time.time;
	}
	
	void Update () 
	{
		if(Time.time-startTime>=lifeTime && isStart)
		{
			gameObject.SetActiveRecursively(false);
			isStart=false;
		}
    }
}
