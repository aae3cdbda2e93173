/*
 * An AI state that runs a defence movement while a group prepares, and hands control between the
 * wait and attack states of the same StateAI. m_start marks the state as running; delayStart sets
 * it after starting the movement, and end clears it along with isStart and isUnderAttack. start
 * does nothing while the state is running, started or under attack, and otherwise routes through
 * whichever sibling state is active. update ends this state and the attack state once the movement
 * reports it is over.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ReadyState : State
{
	[UnityEngine.Serialization.FormerlySerializedAs("defenceAction")]
	public Movement defenceMovement = new DefenceMovement();

	public bool isUnderAttack;

	public override bool checkIsStart()
	{
		return this.m_start == 1;
	}

	public override void delayStart()
	{
		this.initMovement();
		this.m_start = 1;
	}

	public override void end()
	{
		this.m_start = 0;
		base.isStart = false;
		this.isUnderAttack = false;
	}

	/// <summary>
	/// The defence movement replaces base.movement only when the prepare state is defense;
	/// otherwise the movement already assigned is restarted. Stay time is zero on level 8 and a
	/// random 1 to 2 seconds elsewhere.
	/// </summary>
	public override void initMovement()
	{
		base.stateAI.getPrepareState();
		if (base.stateAI.waitPrepareState == StateAI.WAIT_PREPARE_STATE.defense)
		{
			base.movement = this.defenceMovement;
			if (GunshipGameData.level == 8)
			{
				base.movement.stayTime = 0f;
			}
			else
			{
				base.movement.stayTime = UnityEngine.Random.Range(1f, 2f);
			}
			base.movement.myState = this;
		}
		base.movement.startMovement();
	}

	public void prepareChangeToAttack()
	{
		if (base.movement != null && !base.movement.checkIsEnd())
		{
			base.movement.endMovement();
		}
		base.myChangeState = base.stateAI.attackStateAI;
		base.myChangeState.delayStart();
	}

	public void prepareChangeToWait()
	{
		base.movement.endMovement();
		base.myChangeState = base.stateAI.waitStateAI;
		base.myChangeState.delayStart();
	}

	public override void start()
	{
		if (this.m_start == 0&&!isStart && !isUnderAttack)
		{
			base.isStart = true;
			if (base.stateAI.waitStateAI.checkIsStart())
			{
				if (base.stateAI.isEnterPrepareState())
				{
					base.stateAI.attackStateAI.end();
					base.stateAI.waitStateAI.end();
					base.stateAI.waitStateAI.waitChangeToReady();
				}
			}
			else if (base.stateAI.attackStateAI.checkIsStart())
			{
				base.stateAI.waitStateAI.end();
				base.stateAI.attackStateAI.end();
				base.stateAI.attackStateAI.attackChangeToPrepare();
			}
			else if (base.stateAI.grounpAI.checkIsWarplaneGroup())
			{
				this.delayStart();
			}
			else
			{
				base.stateAI.waitStateAI.delayStart();
				base.stateAI.waitStateAI.isStart = true;
			}
		}
	}

	public void underAttack()
	{
		if (!this.isUnderAttack)
		{
			if (base.stateAI.grounpAI.checkIsWarplaneGroup() && !base.stateAI.grounpAI.isHaveAutoPath && !base.stateAI.grounpAI.isHaveDefencePath)
			{
				base.stateAI.grounpAI.coreAI.isDispath = true;
			}
			this.isUnderAttack = true;
			base.stateAI.waitStateAI.end();
			if (base.stateAI.waitStateAI.movement != null)
			{
				base.stateAI.waitStateAI.movement.endMovement();
			}
			this.delayStart();
		}
	}

	public override void update()
	{
		if (checkIsStart() && base.movement.checkIsEnd())
		{
			end();
			base.stateAI.attackStateAI.end();
		}
	}
}
