/*
 * Attack state that takes over from the prepare or wait state and then keeps restarting its
 * AttackMovement. m_start 1 means the movement is running; isStart only stops start from running
 * twice.
 */
using UnityEngine;

public class AttackCondition : State 
{
	public AttackMovement attackAction = new AttackMovement();
	public override void start()//开始一场全新的动作
	{
		stateAI.prepareStateAI.isUnderAttack = false;//进入attack状态就行
		// If prepare is running, both other states end and prepare hands over; if wait is running,
		// wait hands over to its assault path; otherwise the attack movement begins here at once.
		if(m_start == 0 && (!isStart))
		{
			isStart = true;

			if(stateAI.prepareStateAI.checkIsStart())
			{
				stateAI.waitStateAI.end();
				stateAI.prepareStateAI.end();
				stateAI.prepareStateAI.prepareChangeToAttack();//准备进入攻击阶段
				
			}
			else if(stateAI.waitStateAI.checkIsStart())
			{
				stateAI.waitStateAI.end();
				stateAI.prepareStateAI.end();
				stateAI.waitStateAI.waitChangeToAssail();//直接进入突袭
			}
			else//什么都不是，说明等待已经结束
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
	/// attackChangeToWait and attackChangeToPrepare end the movement but leave m_start at 1.
	/// </summary>
	public void attackChangeToWait()
	{
		movement.endMovement();
		
		myChangeState = stateAI.waitStateAI;
		myChangeState.delayStart();
	}
	public void attackChangeToPrepare()
	{
		movement.endMovement();

		myChangeState = stateAI.prepareStateAI;
		myChangeState.delayStart();

	}
	public override void initMovement()
	{
		movement = attackAction;
		movement.myState = this;
		movement.startMovement();
	}
	public override bool checkIsStart()
	{
		return m_start == 1;
	}

	/// <summary>
	/// Each time the movement reports its end, delayStart restarts it, so the attack loops until
	/// end resets m_start.
	/// </summary>
	public override void update()
	{
		if(checkIsStart())
		{
			if(movement.checkIsEnd())
			{
				delayStart();
			}
			
		}
	}
}
