/*
 * A timed movement that starts the group look-around and ends it after stayTime or in endMovement.
 */
using UnityEngine;

public class AsleepMovement : Movement 
{
	public float startTime;

	public override void startMovement()
	{
		isStart = true;
		startTime = Time.time;
		myState.stateAI.grounpAI.groupStartLookAround();
	}
	public override bool checkIsEnd()
	{
		if(!isStart)
			return true;
		// isStart stays true after the timeout, so each later check calls groupEndLookAround again
		// until endMovement runs.
		if(Time.time-startTime >= stayTime)
		{
			myState.stateAI.grounpAI.groupEndLookAround();
			return true;
		}
		return false;
	}

	public override void endMovement()
	{
		myState.stateAI.grounpAI.groupEndLookAround();
		isStart = false;
	}
}
