using UnityEngine;

/// <summary>
/// The prepare state's movement: the group stops and turns to its target (warplanes follow it)
/// for stayTime, or until the movement is ended early.
/// </summary>
public class DefenceMovement : Movement
{
	public float startTime;

	public override void startMovement()
	{
		isStart = true;
		startTime = Time.time;
		myState.stateAI.grounpAI.groupStartDefence();
	}

	public override bool checkIsEnd()
	{
		if (!isStart)
			return true;
		if (Time.time - startTime >= stayTime)
		{
			myState.stateAI.grounpAI.groupEndDefence();
			return true;
		}
		return false;
	}

	public override void endMovement()
	{
		myState.stateAI.grounpAI.groupEndDefence();
		isStart = false;
	}
}
