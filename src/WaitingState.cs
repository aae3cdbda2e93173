using UnityEngine;

/// <summary>
/// Wait state: the group alternates between moving along its path and looking around, and hands
/// over to prepare or attack when the player comes near.
/// </summary>
public class WaitingState : State
{
	public MoveMovement moveMovement = new MoveMovement();
	public AsleepMovement asleepMovement = new AsleepMovement();

	public override void start()
	{
		if (m_start == 0 && !isStart)
		{
			isStart = true;
			if (stateAI.prepareStateAI.checkIsStart())
			{
				stateAI.prepareStateAI.end();
				stateAI.attackStateAI.end();
				stateAI.prepareStateAI.prepareChangeToWait();
			}
			else if (stateAI.attackStateAI.checkIsStart())
			{
				stateAI.prepareStateAI.end();
				stateAI.attackStateAI.end();
				stateAI.attackStateAI.attackChangeToWait();
			}
			else
			{
				delayStart();
			}
		}
	}

	public override void delayStart()
	{
		m_start = 1;
		initMovement();
	}

	public override void end()
	{
		m_start = 0;
		isStart = false;
	}

	/// <summary>
	/// A look-around lasts the stay time of the path point just reached (2 s unless the point's
	/// name gives one), or 1 to 3 s for a group without an auto path.
	/// </summary>
	public override void initMovement()
	{
		stateAI.getWaitState();
		if (stateAI.waitState == StateAI.WAIT_STATE.move)
		{
			movement = moveMovement;
		}
		else
		{
			movement = asleepMovement;
			if (stateAI.grounpAI.isHaveAutoPath)
				movement.stayTime = stateAI.grounpAI.autoPahtAI.stayTimeVal;
			else
				movement.stayTime = Random.Range(1f, 3f);
		}
		movement.myState = this;
		movement.startMovement();
	}

	public override bool checkIsStart()
	{
		return m_start == 1;
	}

	public void waitChangeToReady()
	{
		movement.endMovement();
		myChangeState = stateAI.prepareStateAI;
		myChangeState.delayStart();
	}

	public void waitChangeToAssail()
	{
		movement.endMovement();
		myChangeState = stateAI.attackStateAI;
		myChangeState.delayStart();
	}

	/// <summary>
	/// Starts the next movement whenever one is over, so waiting loops until another state ends it.
	/// </summary>
	public override void update()
	{
		if (checkIsStart() && movement.checkIsEnd())
		{
			delayStart();
		}
	}
}
