using UnityEngine;

/// <summary>
/// A tracking missile: after a sideways launch it homes on target (plus diff) while the target is
/// alive, then on the last place it saw it, or on endExplositionPosition when it has no target.
/// SO_TrackDejectile is its launcher.
/// </summary>
public class TrackDejectile : Armament
{
	private Vector3 diff;

	private bool isShootGoal;

	private float speed;

	public override void init(SO_Controler controler)
	{
		armamentType = Armament.TYPE.targetMissile;
		armamentRigidbody = gameObject.AddComponent<Rigidbody>();
		armamentRigidbody.useGravity = false;
		armamentRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		this.controler = controler;
		gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// isShootGoal: home on target. isShootGround: the aim ray hit something, so endPosition is a
	/// real surface. With both false the missile flies straight and times out.
	/// </summary>
	public override void shoot(Vector3 vel, Vector3 startPosition, Vector3 endPosition, Vector3 diff, GameObject target, bool isShootGoal, bool isShootGround, Base_AI baseAI, SO_Weapon ct_Weapon, bool isAiShotAI)
	{
		this.isAiShotAI = isAiShotAI;
		this.baseAI = baseAI;
		so_Armament = ct_Weapon;
		this.target = target;
		this.diff = diff;
		this.isShootGoal = isShootGoal && target != null;
		isShootSth = isShootGround;
		commonBuildArmament();
		speed = vel.magnitude;
		armamentVel = vel;
		this.startPosition = startPosition;
		transform.position = startPosition;
		endExplositionPosition = this.isShootGoal ? target.transform.position + diff : endPosition;
		armamentRigidbody.velocity = vel;
		armamentRigidbody.angularVelocity = Vector3.zero;
		shootAllTime = (endExplositionPosition - startPosition).magnitude / speed * 2f + 1f;
		shootStartTime = Time.time;
		isDamage = false;
		commonCorrectArmamentRotatioin(vel);
	}

	private void FixedUpdate()
	{
		if (isDamage)
		{
			return;
		}
		if (Time.time - shootStartTime >= shootAllTime + 1f)
		{
			commonBreakArmament();
			isDamage = true;
			return;
		}
		if (isShootGoal && target != null && target.active)
		{
			endExplositionPosition = target.transform.position + diff;
		}
		Vector3 aim = endExplositionPosition - transform.position;
		if (isShootGoal || isShootSth)
		{
			// The turn grows with flight time, so the launch spread shows before the missile
			// closes in.
			Vector3 dir = Vector3.Lerp(armamentVel.normalized, aim.normalized, (2f + 8f * (Time.time - shootStartTime)) * Time.deltaTime);
			armamentVel = dir.normalized * speed;
		}
		armamentRigidbody.velocity = armamentVel;
		commonCorrectArmamentRotatioin(armamentVel);
		if ((baseAI == null || aim.magnitude <= speed * 12f * Time.deltaTime) && checkIsCrossCollider(armamentVel))
		{
			trackDejectileShootGoal();
			return;
		}
		updateTrailShine();
		updateShinePanel();
		updateParticle();
	}

	public void trackDejectileShootGoal()
	{
		isDamage = true;
		controler.pool.startTrackMissileEffect(baseAI == null, endExplositionPosition, shootTarget.transform.parent, shootNormal, this);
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
