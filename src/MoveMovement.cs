/// <summary>
/// Moves the group along its auto path or to random defence spots; it ends when the group has
/// arrived. A group with no path does not move and ends at once.
/// </summary>
public class MoveMovement : Movement
{
	public override void startMovement()
	{
		isStart = !myState.stateAI.isAllAsleep();
		if (isStart)
		{
			myState.stateAI.grounpAI.startMove();
		}
	}

	public override bool checkIsEnd()
	{
		if (!isStart)
			return true;
		return myState.stateAI.grounpAI.isMoveOver();
	}

	public override void endMovement()
	{
		myState.stateAI.grounpAI.endMove();
		isStart = false;
	}
}
