using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What every unit kind shares: the choice of target, the distance state that the group's core
/// drives the state machine with, and shooting on the interval and chance of the unit's data.
/// </summary>
public abstract class Logic_AI : Base_AI
{
	public override bool checkProbalityShot()
	{
		return All_Powerful_Func.checkRandomRight(AIData.shotProbality);
	}

	/// <summary>
	/// Called every frame while the group attacks: once the interval is over the unit fires if the
	/// chance roll passes, and waits a full interval either way.
	/// </summary>
	public override void updateAttack()
	{
		if (shotAimObj != null && !isDelayShot && Time.time - shootTime >= AIData.shotIntervalTime)
		{
			if (checkProbalityShot())
			{
				shot();
			}
			shootTime = Time.time;
		}
	}

	/// <summary>
	/// Return of fire when hit: a shot after delayShotTime, at most once per shortened interval.
	/// </summary>
	public override void updateAttack(float delayShotTime)
	{
		if (!isDelayShot && Time.time - shootTime >= AIData.shotIntervalTime * attackReduceScale)
		{
			isDelayShot = true;
			delayShootTime = delayShotTime;
			delayStartTime = Time.time;
		}
	}

	public override void updateReachTimeShoot()
	{
		if (isDelayShot && Time.time - delayStartTime >= delayShootTime)
		{
			isDelayShot = false;
			if (shotAimObj != null)
			{
				shot();
			}
			shootTime = Time.time;
		}
	}

	/// <summary>
	/// Turns tran toward qua at rotateSpeed (at once on devices that speed turning up) and returns
	/// true once it is within 1 degree, snapping it there.
	/// </summary>
	public bool turnTo(Transform tran, Quaternion qua)
	{
		if (!SO_MobileLayer.checkAIRotateSpeedUp())
			tran.rotation = Quaternion.Slerp(tran.rotation, qua, rotateSpeed * Time.deltaTime);
		else
			tran.rotation = qua;
		if (Quaternion.Angle(tran.rotation, qua) <= 1)
		{
			tran.rotation = qua;
			return true;
		}
		return false;
	}

	/// <summary>
	/// A unit moving away turns only in yaw, keeping the tilt of the ground it is on.
	/// </summary>
	public override void escapeRotate(Quaternion target, float speed)
	{
		Quaternion qua = Quaternion.Slerp(transform.rotation, target, speed * Time.deltaTime);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, qua.eulerAngles.y, transform.eulerAngles.z);
	}

	public override void updateState()
	{
		updateAim();
		if (isCore)
		{
			updateDistanceState();
		}
	}

	/// <summary>
	/// A unit aims at the living enemy unit that hit it last; otherwise an enemy unit aims at the
	/// player or at the nearest friendly group's core if that is nearer, and a friendly unit at the
	/// nearest hostile group's core.
	/// </summary>
	public void updateAim()
	{
		shotWarplane = controler.so_plane.planeSelf;
		underAttackShotAimObj = null;
		if (underBaseAIAttack != null && !underBaseAIAttack.isDied && underBaseAIAttack.grounp_AI != null && underBaseAIAttack.grounp_AI.isFriend != grounp_AI.isFriend)
		{
			underAttackShotAimObj = underBaseAIAttack.gameObject;
		}
		attackingGrounpAI = null;
		float minDistance = float.MaxValue;
		List<Group_AI> list = grounp_AI.isFriend ? Hostile_AI.instance.grounpAIList : Friendly_AI.instance.grounpAIList;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].isBlush && !list[i].groupIsDied && list[i].coreAI != null && !list[i].coreAI.isDied)
			{
				float distance = getDistance(transform.position, list[i].coreAI.transform.position);
				if (distance < minDistance)
				{
					minDistance = distance;
					attackingGrounpAI = list[i];
				}
			}
		}
		isShotSelfPlane = !grounp_AI.isFriend && underAttackShotAimObj == null
			&& (attackingGrounpAI == null || getDistance(transform.position, shotWarplane.transform.position) <= minDistance);
		if (underAttackShotAimObj != null)
		{
			shotAimObj = underAttackShotAimObj;
		}
		else if (isShotSelfPlane)
		{
			shotAimObj = shotWarplane;
		}
		else if (attackingGrounpAI != null)
		{
			shotAimObj = attackingGrounpAI.coreAI.gameObject;
		}
		else
		{
			shotAimObj = null;
			weaponAI.isStart = false;
		}
		minDistanceEstimateStateObj = shotAimObj;
	}

	/// <summary>
	/// The core compares the squared distance to its target with the group's attack and prepare
	/// ranges, asks for the matching state and runs the state machine.
	/// </summary>
	public void updateDistanceState()
	{
		StateAI stateAI = grounp_AI.myGroupFight.stateAI;
		float distance = float.MaxValue;
		if (minDistanceEstimateStateObj != null)
		{
			distance = getDistance(transform.position, minDistanceEstimateStateObj.transform.position);
		}
		if (distance <= grounp_AI.myGroupFight.attackDistance * grounp_AI.myGroupFight.attackDistance)
		{
			distanceState = DISTANCE_STATE.attack;
			stateAI.attackStateAI.start();
		}
		else if (distance <= grounp_AI.myGroupFight.prepareDistance * grounp_AI.myGroupFight.prepareDistance)
		{
			distanceState = DISTANCE_STATE.prepare;
			stateAI.prepareStateAI.start();
		}
		else
		{
			distanceState = DISTANCE_STATE.wait;
			stateAI.waitStateAI.start();
		}
		stateAI.waitStateAI.update();
		stateAI.prepareStateAI.update();
		stateAI.attackStateAI.update();
	}
}
