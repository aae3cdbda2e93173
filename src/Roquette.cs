/*
 * A rocket projectile that flies in two phases driven by FixedUpdate. shoot launches it sideways
 * and downward from the plane while carrying the plane's velocity; after startVelTime seconds
 * getShootAim turns it straight at endExplositionPosition and fixes the flight time. The rocket
 * explodes through roquetteShootGoal when checkIsCrossCollider reports a hit, or breaks once
 * shootAllTime plus one second has passed. init must run first, since it creates the rigidbody
 * that shoot and the update steps drive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Roquette : Armament
{
	private Vector3 dirVel;

	private Vector3 dirVelBefore;

	private Vector3 planeVel;

	private float downVelScale = 50f;

	private float startVelScale = 0.02f;

	private float startVelTime = 0.25f;

	private bool isGetShootTarget;

	private void FixedUpdate()
	{
		if (!isDamage)
		{
			if (Time.time - shootStartTime >= shootAllTime + 1f)
			{
				commonBreakArmament();
				isDamage = true;
			}
			else
			{
				velocitySpeedUp();
			}
			// AI-fired rockets test for hits only in the last 12 steps' worth of the planned
			// flight (0.24 s at a 0.02 fixed step, as deltaTime in FixedUpdate is the fixed step);
			// player rockets test every step. Until getShootAim runs, shootAllTime is 100, so this
			// window cannot open early.
			if (baseAI != null && Time.time - shootStartTime >= shootAllTime - 12f * Time.deltaTime && checkIsCrossCollider(armamentRigidbody.velocity))
			{
				roquetteShootGoal();
			}
			if (baseAI == null && checkIsCrossCollider(armamentRigidbody.velocity))
			{
				roquetteShootGoal();
			}
			updateTrailShine();
			updateParticle();
			updateState();
		}
	}

	/// <summary>
	/// Keeps the launch speed but points it at the target; flight time is distance over speed plus
	/// the launch phase, so 300 units at 150 per second gives 2 + 0.25 = 2.25 s.
	/// </summary>
	public void getShootAim()
	{
		isGetShootTarget = true;
		Vector3 position = armamentRigidbody.transform.position;
		Vector3 targetDir = endExplositionPosition - position;
		dirVel = targetDir.normalized * dirVel.magnitude;
		Vector3 targetOffset = endExplositionPosition - position;
		shootAllTime = targetOffset.magnitude / dirVel.magnitude + startVelTime;
	}

	public override void init(SO_Controler controler)
	{
		armamentType = Armament.TYPE.rocket;
		armamentRigidbody = base.gameObject.AddComponent<Rigidbody>();
		armamentRigidbody.useGravity = false;
		armamentRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		this.controler = controler;
		base.gameObject.SetActiveRecursively(false);
	}

	public void roquetteShootGoal()
	{
		isDamage = true;
		// Player rockets deal weapon damage divided by freCount; AI rockets use the boss's
		// per-weapon attack and range, or the AI's plain attack and range.
		if (baseAI == null)
		{
			controler.pool.startRocketEffect(true, endExplositionPosition, shootTarget.transform.parent, shootNormal, this);
			explosion(so_Armament.weaponProperty.damage / so_Armament.weaponProperty.freCount, so_Armament.weaponProperty.explosionRange);
		}
		else
		{
			controler.pool.startRocketEffect(false, endExplositionPosition, shootTarget.transform.parent, shootNormal, this);
			if (baseAI.AIData.isBoss)
			{
				explosion(baseAI.AIData.attackCount[baseAI.AIData.detailWeaponIndex], baseAI.AIData.weaponDetail[baseAI.AIData.detailWeaponIndex].attackRange);
			}
			else
			{
				explosion(baseAI.AIData.attack, baseAI.AIData.attackRange);
			}
		}
		commonBreakArmament();
	}

	public override void shoot(Vector3 velDirection, Vector3 startPosition, Vector3 endPosition, Vector3 cureentVel, Base_AI baseAI, SO_Weapon ct_Weapon, bool isAiShotAI, bool isLeftShot, int count)
	{
		this.isAiShotAI = isAiShotAI;
		this.baseAI = baseAI;
		so_Armament = ct_Weapon;
		armamentVel = velDirection;
		commonBuildArmament();
		dirVel = velDirection;
		// Forward push grows with the plane's pitch goal: -16 gives 5 and 20 gives 36/36*8+5 = 13.
		// Side push is 2.5, or 8 when count is 1, along right for left shots and against it
		// otherwise.
		float forwardScale = (controler.so_plane.planeSelfRotateAngleGoal_UpDown + 16f) / 36f * 8f + 5f;
		float sideScale = 2.5f;
		if (count == 1)
		{
			sideScale = 8f;
		}
		if (isLeftShot)
		{
			dirVelBefore = controler.so_plane.planeUpStroy.transform.right * velDirection.magnitude * sideScale + controler.so_plane.planeUpStroy.transform.forward * velDirection.magnitude * forwardScale;
		}
		else
		{
			dirVelBefore = -controler.so_plane.planeUpStroy.transform.right * velDirection.magnitude * sideScale + controler.so_plane.planeUpStroy.transform.forward * velDirection.magnitude * forwardScale;
		}
		endExplositionPosition = endPosition;
		planeVel = cureentVel;
		base.transform.rotation = Quaternion.LookRotation(dirVel);
		base.transform.position = startPosition;
		armamentRigidbody.velocity = dirVelBefore * startVelScale - controler.so_plane.planeUpStroy.transform.up * downVelScale + planeVel;
		armamentRigidbody.angularVelocity = Vector3.zero;
		shootAllTime = 100f;
		shootStartTime = Time.time;
		isDamage = false;
		isGetShootTarget = false;
	}

	public void velocitySpeedUp()
	{
		if (!isGetShootTarget)
		{
			if (Time.time - shootStartTime <= startVelTime)
			{
				// Lerping by elapsed seconds fades the inherited plane velocity, so at 0.25 s a
				// quarter of it is gone.
				Vector3 nowPlaneVel = Vector3.Lerp(planeVel, Vector3.zero, Time.time - shootStartTime);
				armamentRigidbody.velocity = dirVelBefore * startVelScale - controler.so_plane.planeUpStroy.transform.up * downVelScale + nowPlaneVel;
			}
			else
			{
				getShootAim();
			}
		}
		else
		{
			armamentRigidbody.velocity = dirVel;
		}
	}
}
