/*
 * Runs a pooled warplane across its lives. init configures the pooled object once, and liveInit
 * clears the fall state and effect references for each new life. Taking damage adds one smoke
 * effect per life once enough health is lost. diedAnimation starts the fall, and updateDieStay
 * advances it each frame until a collider or the terrain stops it in drop. haveDied then ends both
 * explosion effects. The smoke is moved by Update while the plane is alive and by updateDieStay
 * while it falls.
 */
using UnityEngine;

/// <summary>
/// Pooled enemy or friendly warplane (List_AI runs commonInit before init). It smokes when hit,
/// and when it dies it explodes, falls with its smoke trailing, and explodes again where it hits
/// the ground or the water.
/// </summary>
public class Warplane_AI : Logic_AI
{
	/// <summary>
	/// Share of total health lost before smoke appears. 0.3 means smoke once 30% is gone.
	/// </summary>
	public float firePercent = 0.3f;
	/// <summary>
	/// Downward acceleration added to fallVelocity every second of the fall.
	/// </summary>
	public float gravity = 60f;
	public Vector3 fallVelocity;
	/// <summary>
	/// True from diedAnimation until drop. While it is false, updateDieStay does nothing.
	/// </summary>
	public bool isFalling;
	public AI_Impact explosionImpact;
	public AI_Impact dropExplosionImpact;

	public const string SHOT_POSITION = "shotPosition";

	public override void init(SO_Controler controler, int poolIndex, int typeIndex)
	{
		this.controler = controler;
		this.poolIndex = poolIndex;

		showType = SHOW_TYPE.plane;
		type = AI_Style.PLANE_ARRAY[typeIndex];

		// Type 2 in pool slot 5 is named "plane2_5".
		gameObject.name = "plane" + typeIndex + "_" + poolIndex;

		diedStayedTime = 6f;
		rotateSpeed = 4f;
		addPowerPercent = 0.02f;

		// If several children match, the last one becomes the shot origin. If none match,
		// shotFromObj keeps its value.
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).name.Contains(SHOT_POSITION))
			{
				shotFromObj = transform.GetChild(i).gameObject;
			}
		}
	}

	public override void liveInit()
	{
		isFalling = false;
		explosionImpact = null;
		dropExplosionImpact = null;
	}

	/// <summary>
	/// The fall starts with the plane's flying speed along its heading.
	/// </summary>
	public override void diedAnimation()
	{
		diedStartTime = Time.time;
		// The distance from the player's plane is passed to the audio call with the sound.
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_TANK_EXPLOSION, Vector3.Distance(transform.position, SO_Plane.instance.planeParent.transform.position));
		explosionImpact = SO_Pool.instance.myImpactPool.usePlaneExplosion();
		explosionImpact.transform.position = transform.position;
		explosionImpact.play();
		// The fall starts at the group's speed along the plane's current heading.
		fallVelocity = transform.forward * grounp_AI.myGroup.speed;
		isFalling = true;
	}

	public override void haveDied()
	{
		haveDieCommonThing();
		// The references are cleared so a later life of this pooled plane cannot end the same
		// effects again.
		if (explosionImpact != null)
		{
			explosionImpact.end();
			explosionImpact = null;
		}
		if (dropExplosionImpact != null)
		{
			dropExplosionImpact.end();
			dropExplosionImpact = null;
		}
	}

	public override void reduceHealth()
	{
		// Smoke is added at most once per life, while fireImpact is null, and only when
		// SO_MobileLayer.checkAISmokeNotHave returns false.
		if (fireImpact == null && (allHealth - nowHealth) / allHealth >= firePercent && !SO_MobileLayer.checkAISmokeNotHave())
		{
			fireImpact = SO_Pool.instance.myImpactPool.usePlaneSmokeEffect();
			fireImpact.transform.position = transform.position;
			fireImpact.play();
		}
	}

	public override bool rotate(Quaternion qua)
	{
		return turnTo(transform, qua);
	}

	/// <summary>
	/// Falls nose down until it meets a collider or the terrain; water (a collider named water or
	/// river) gets the water explosion.
	/// </summary>
	public override void updateDieStay()
	{
		if (isFalling)
		{
			// Velocity is updated before the step is taken. With gravity 60 and a 0.02 s frame,
			// the downward speed grows by 1.2 each frame.
			fallVelocity += Vector3.down * gravity * Time.deltaTime;
			Vector3 step = fallVelocity * Time.deltaTime;
			RaycastHit hit;
			// The terrain height is sampled at where this step would end.
			float height = SO_Scene.instance.heightManager.getHeightPosition(transform.position + step);
			// The ray covers exactly this frame's step and tests layer mask 1, only Unity's
			// Default layer.
			if (Physics.Raycast(transform.position, step, out hit, step.magnitude, 1))
			{
				drop(hit.point, hit.collider.name.Contains("water") || hit.collider.name.Contains("river"));
			}
			else if (height != SO_HeightManager.notInReach && transform.position.y + step.y <= height)
			{
				// With no collider hit, the plane lands when the terrain height is known (not
				// notInReach) and the step would end at or below it. The landing point is at that
				// height, and it gets the ground explosion.
				drop(new Vector3(transform.position.x + step.x, height, transform.position.z + step.z), false);
			}
			else
			{
				transform.position += step;
				// The nose follows the velocity, so the plane turns downward as gravity builds.
				transform.rotation = Quaternion.LookRotation(fallVelocity);
			}
			if (fireImpact != null)
			{
				// The smoke is moved here because Update stops moving it once isDied is set.
				fireImpact.transform.position = transform.position;
			}
		}
	}

	public void drop(Vector3 position, bool isWater)
	{
		// Ends the fall, so later updateDieStay calls leave the wreck where it landed.
		isFalling = false;
		transform.position = position;
		if (isWater)
		{
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_WATER_BIG_EXPLOSION, Vector3.Distance(position, SO_Plane.instance.planeParent.transform.position));
			dropExplosionImpact = SO_Pool.instance.myImpactPool.usePlaneDropExplosionWater();
		}
		else
		{
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_TANK_EXPLOSION, Vector3.Distance(position, SO_Plane.instance.planeParent.transform.position));
			dropExplosionImpact = SO_Pool.instance.myImpactPool.usePlaneDropExplosion();
		}
		dropExplosionImpact.transform.position = position;
		dropExplosionImpact.play();
	}

	void Update()
	{
		// Moves the smoke only while the plane is alive.
		if (fireImpact != null && !isDied)
		{
			fireImpact.transform.position = transform.position;
		}
	}
}
