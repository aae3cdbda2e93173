using UnityEngine;

/// <summary>
/// Pooled ship; the sub-type is its size 0-3. A ship group's carrier is member 0 and carries the
/// other members. Its wake (ShipWave) runs while it sails or turns; small ships smoke when hit,
/// and a dead ship explodes and sinks for diedStayedTime.
/// </summary>
public class Ship_AI : Logic_AI
{
	public float firePercent = 0.3f;
	public float bigFirePercent = 0.6f;
	public ShipWave wave;
	public GameObject rotateObj;
	public AI_Impact explosionImpact;
	public bool isBigFire;
	public float sinkSpeed;

	public const string SHOT_POSITION = "shotPosition";
	public const string ROTATE = "rotate";
	public const string WAVE = "wave";

	private int typeIndex;

	public override void init(SO_Controler controler, int poolIndex, int typeIndex)
	{
		commonInit();

		this.controler = controler;
		this.poolIndex = poolIndex;

		showType = SHOW_TYPE.ship;
		type = AI_Style.SHIP_ARRAY[typeIndex];
		this.typeIndex = typeIndex;

		gameObject.name = "ship" + typeIndex + "_" + poolIndex;

		// Bigger ships turn slower, sink deeper and stay longer.
		diedStayedTime = 4f + typeIndex;
		rotateSpeed = 1.5f - typeIndex * 0.25f;
		sinkSpeed = 4f + typeIndex * 2f;
		addPowerPercent = 0.02f + typeIndex * 0.01f;

		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).name.Contains(SHOT_POSITION))
			{
				shotFromObj = transform.GetChild(i).gameObject;
			}
			if (transform.GetChild(i).name.Contains(ROTATE))
			{
				rotateObj = transform.GetChild(i).gameObject;
			}
			if (transform.GetChild(i).name.ToLower().Contains(WAVE))
			{
				wave = transform.GetChild(i).GetComponent<ShipWave>();
				if (wave == null)
				{
					wave = transform.GetChild(i).gameObject.AddComponent<ShipWave>();
				}
			}
		}
	}

	public override void liveInit()
	{
		explosionImpact = null;
		isBigFire = false;
		if (wave != null)
		{
			wave.startStatic();
			wave.setColor();
		}
	}

	public override void diedAnimation()
	{
		diedStartTime = Time.time;
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_SHIP_EXPLOSION, Vector3.Distance(transform.position, SO_Plane.instance.planeParent.transform.position));
		if (typeIndex == 0)
			explosionImpact = SO_Pool.instance.myImpactPool.useShipOneExplosion();
		else if (typeIndex == 1)
			explosionImpact = SO_Pool.instance.myImpactPool.useShipTwoExplosion();
		else if (typeIndex == 2)
			explosionImpact = SO_Pool.instance.myImpactPool.useShipThreeExplosion();
		else
			explosionImpact = SO_Pool.instance.myImpactPool.useShipFourExplosion();
		explosionImpact.transform.position = transform.position;
		explosionImpact.play();
		stop();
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

	/// <summary>
	/// Small ships (sizes 0 and 1) smoke once they have lost firePercent of their health, and the
	/// smoke turns big past bigFirePercent.
	/// </summary>
	public override void reduceHealth()
	{
		if (typeIndex > 1 || isBigFire || SO_MobileLayer.checkAISmokeNotHave())
			return;
		float lostPercent = (allHealth - nowHealth) / allHealth;
		if (lostPercent >= bigFirePercent)
		{
			if (fireImpact != null)
				fireImpact.end();
			fireImpact = SO_Pool.instance.myImpactPool.useShipBigSmoke();
			fireImpact.play();
			isBigFire = true;
		}
		else if (fireImpact == null && lostPercent >= firePercent)
		{
			fireImpact = SO_Pool.instance.myImpactPool.useShipSmoke();
			fireImpact.play();
		}
	}

	public override void move()
	{
		if (wave != null)
			wave.startToMove();
	}

	public override void stop()
	{
		if (wave != null)
			wave.startStatic();
	}

	/// <summary>
	/// Turns the hull; the wake shows the turn until the ship faces qua.
	/// </summary>
	public override bool rotate(Quaternion qua)
	{
		bool isRotateOk = turnTo(transform, qua);
		if (!isRotateOk && wave != null)
			wave.rotate();
		return isRotateOk;
	}

	/// <summary>
	/// Aiming turns only the gun turret, never the hull.
	/// </summary>
	public override void rotateRightNow(Quaternion qua)
	{
		if (rotateObj != null)
			rotateObj.transform.rotation = qua;
	}

	public override Quaternion nowRotateion()
	{
		if (rotateObj != null)
			return rotateObj.transform.rotation;
		return transform.rotation;
	}

	public override void rotate(Quaternion start, Quaternion end, float percent)
	{
		if (rotateObj != null)
			rotateObj.transform.rotation = Quaternion.Lerp(start, end, percent);
	}

	/// <summary>
	/// Sinks the dead ship, bow first.
	/// </summary>
	public override void updateDieStay()
	{
		if (isDied && gameObject.active)
		{
			transform.position += Vector3.down * sinkSpeed * Time.deltaTime;
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(20f, transform.eulerAngles.y, 0f), 0.5f * Time.deltaTime);
		}
	}

	void Update()
	{
		if (fireImpact != null && !isDied)
		{
			fireImpact.transform.position = transform.position;
		}
	}
}
