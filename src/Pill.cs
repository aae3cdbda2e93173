using UnityEngine;

/// <summary>
/// A bullet: flies a straight line from the muzzle and hits the first collider on its path. SO_Pill
/// is its launcher.
/// </summary>
public class Pill : Armament
{
	public override void init(SO_Controler controler)
	{
		armamentType = Armament.TYPE.bullet;
		this.controler = controler;
		gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// vel already holds the plane's velocity for the player's shots; the flight time is distance
	/// over speed, so vel must not be zero.
	/// </summary>
	public override void shoot(Vector3 vel, Vector3 startPosition, Vector3 endPosition, bool isShootSth, Base_AI baseAI, SO_Weapon ct_Weapon, bool isAiShotAI)
	{
		this.isAiShotAI = isAiShotAI;
		this.baseAI = baseAI;
		so_Armament = ct_Weapon;
		this.isShootSth = isShootSth;
		commonBuildArmament();
		armamentVel = vel;
		this.startPosition = startPosition;
		transform.position = startPosition;
		endExplositionPosition = endPosition;
		shootAllTime = (endPosition - startPosition).magnitude / vel.magnitude;
		shootStartTime = Time.time;
		isDamage = false;
		commonCorrectArmamentRotatioin(armamentVel);
	}

	private void FixedUpdate()
	{
		if (isDamage)
		{
			return;
		}
		// A bullet that hit nothing is removed one second after its expected arrival.
		if (Time.time - shootStartTime >= shootAllTime + 1f)
		{
			commonBreakArmament();
			isDamage = true;
			return;
		}
		transform.position = startPosition + (Time.time - shootStartTime) * armamentVel;
		// AI bullets test only in about the last 12 frames before arrival; player bullets test
		// every step.
		if ((baseAI == null || Time.time - shootStartTime >= shootAllTime - 12f * Time.deltaTime) && checkIsCrossCollider(armamentVel))
		{
			pillShootGoal();
		}
	}

	public void pillShootGoal()
	{
		isDamage = true;
		controler.pool.startBulletEffect(baseAI == null, endExplositionPosition, shootTarget.transform.parent, shootNormal, this);
		if (baseAI == null)
		{
			explosion(so_Armament.weaponProperty.damage / so_Armament.weaponProperty.freCount, so_Armament.weaponProperty.explosionRange);
		}
		else if (baseAI.AIData.isBoss)
		{
			explosion(baseAI.AIData.attackCount[baseAI.AIData.detailWeaponIndex], baseAI.AIData.weaponDetail[baseAI.AIData.detailWeaponIndex].attackRange);
		}
		else
		{
			explosion(baseAI.AIData.attack, baseAI.AIData.attackRange);
		}
		commonBreakArmament();
	}
}
