using System;

/// <summary>
/// Base of the group movements a State runs: look around, move along the path, defend, attack.
/// </summary>
[Serializable]
public abstract class Movement
{
	public bool isStart;
	public float stayTime;
	public State myState;

	public abstract void startMovement();
	public abstract bool checkIsEnd();
	public abstract void endMovement();
}
