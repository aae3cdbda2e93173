using System;

/// <summary>
/// Base of the group states (wait, prepare, attack). start asks for the state and hands over from
/// the running one, delayStart runs it at once, and update restarts or ends it when its movement
/// is over.
/// </summary>
[Serializable]
public abstract class State
{
	public StateAI stateAI;
	public int m_start;
	public bool isStart;
	public Movement movement;
	public State myChangeState;

	public abstract void start();
	public abstract void delayStart();
	public abstract void end();
	public abstract void initMovement();
	public abstract bool checkIsStart();
	public abstract void update();
}
