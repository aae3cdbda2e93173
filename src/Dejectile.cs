using UnityEngine;

/// <summary>
/// A missile: launched off to one side and upward, it turns toward endExplositionPosition at a
/// constant speed, more sharply the longer it flies. SO_Dejectile is its launcher.
/// </summary>
public class Dejectile : Armament
{
	private float speed;

	private float turnRate;

	public override void init(SO_Controler controler)
	{
		armamentType = Armament.TYPE.missile;
		armamentRigidbody = gameObject.AddComponent<Rigidbody>();
		armamentRigidbody.useGravity = false;
		armamentRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		this.controler = controler;
		gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// isShootGoal is false when the player's aim ray hit nothing; endPosition is then the far end
	/// of the ray. isAIBlend (AI shots) turns more gently.
	/// </summary>
	public override void shoot(Vector3 vel, Vector3 startPosition, Vector3 endPosition, bool isShootGoal, Base_AI baseAI, SO_Weapon ct_Weapon, bool isAiShotAI, bool isAIBlend)
	{
		this.isAiShotAI = isAiShotAI;
		this.baseAI = baseAI;
		so_Armament = ct_Weapon;
		isShootSth = isShootGoal;
		commonBuildArmament();
		speed = vel.magnitude;
		turnRate = isAIBlend ? 3f : 5f;
		armamentVel = vel;
		this.startPosition = startPosition;
		transform.position = startPosition;
		endExplositionPosition = endPosition;
		armamentRigidbody.velocity = vel;
		armamentRigidbody.angularVelocity = Vector3.zero;
		// The curved path is longer than the straight line, hence the 1.3.
		shootAllTime = (endPosition - startPosition).magnitude / speed * 1.3f;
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
		Vector3 aim = endExplositionPosition - transform.position;
		// Steering stops once the aim point is behind, so a missile that missed flies on.
		if (Vector3.Dot(aim, armamentVel) > 0f)
		{
			Vector3 dir = Vector3.Lerp(armamentVel.normalized, aim.normalized, turnRate * (Time.time - shootStartTime) * Time.deltaTime);
			armamentVel = dir.normalized * speed;
		}
		armamentRigidbody.velocity = armamentVel;
		commonCorrectArmamentRotatioin(armamentVel);
		// AI missiles test only within about 12 steps of the aim point.
		if ((baseAI == null || aim.magnitude <= speed * 12f * Time.deltaTime) && checkIsCrossCollider(armamentVel))
		{
			dejectileShootGoal();
			return;
		}
		updateTrailShine();
		updateShinePanel();
		updateParticle();
	}

	public void dejectileShootGoal()
	{
		isDamage = true;
		controler.pool.startMissileEffect(baseAI == null, endExplositionPosition, shootTarget.transform.parent, shootNormal, this);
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
