using UnityEngine;

/// <summary>
/// Pooled tank (bosses are tanks too). The hull turns to its path and its target; past
/// firePercent of lost health it smokes, and it dies in a tank explosion and stays as a wreck
/// for diedStayedTime.
/// </summary>
public class Tank_AI : Logic_AI
{
	public float firePercent = 0.4f;
	public GameObject fireGo;
	public AI_Impact explosionImpact;

	public const string SHOT_POSITION = "shotPosition";
	public const string FIRE = "fire";

	public override void init(SO_Controler controler, int poolIndex, int typeIndex)
	{
		commonInit();

		this.controler = controler;
		this.poolIndex = poolIndex;

		showType = SHOW_TYPE.tank;
		type = AI_Style.TANK_ARRAY[typeIndex];

		gameObject.name = "tank" + typeIndex + "_" + poolIndex;

		diedStayedTime = 3f;
		rotateSpeed = 3f;
		addPowerPercent = 0.02f;

		fireGo = gameObject;
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).name.Contains(SHOT_POSITION))
			{
				shotFromObj = transform.GetChild(i).gameObject;
			}
			if (transform.GetChild(i).name.Contains(FIRE))
			{
				fireGo = transform.GetChild(i).gameObject;
			}
		}
	}

	public override void liveInit()
	{
		explosionImpact = null;
	}

	public override void diedAnimation()
	{
		diedStartTime = Time.time;
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_TANK_EXPLOSION, Vector3.Distance(transform.position, SO_Plane.instance.planeParent.transform.position));
		explosionImpact = SO_Pool.instance.myImpactPool.useTankExplosion();
		explosionImpact.transform.position = transform.position;
		explosionImpact.play();
	}

	public override void haveDied()
	{
		haveDieCommonThing();
		if (explosionImpact != null)
		{
			explosionImpact.end();
			explosionImpact = null;
		}
	}

	public override void reduceHealth()
	{
		if (fireImpact == null && (allHealth - nowHealth) / allHealth >= firePercent && !SO_MobileLayer.checkAISmokeNotHave())
		{
			fireImpact = SO_Pool.instance.myImpactPool.useTankSmokeEffect();
			fireImpact.transform.position = fireGo.transform.position;
			fireImpact.play();
		}
	}

	public override bool rotate(Quaternion qua)
	{
		return turnTo(transform, qua);
	}

	void Update()
	{
		// The smoke follows the moving tank.
		if (fireImpact != null && !isDied)
		{
			fireImpact.transform.position = fireGo.transform.position;
		}
	}
}
