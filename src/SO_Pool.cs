/*
 * Builds the pools of projectiles, projectile models, impact particles, ground panels and impact
 * emitters for one level, and hands them out during play. init runs four steps in order: it builds
 * the panel pools, then model and shooter pools sized from the level's enemy group string and the
 * chosen plane's loadout, then impact particle pools trimmed by SO_MobileLayer checks, and then it
 * sets per-level materials and sizes on the built copies. Each pool is a list walked in a fixed
 * cycle by an index that wraps at its count. The shoot and effect methods share one 50-slot
 * emitter cursor, and per-type position and time fields limit how often impacts repeat. reset puts
 * every pooled object to rest and empties aiParentTran before resetting myAIPool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class SO_Pool : MonoBehaviour
{
	/// <summary>
	/// Indexes into armamentList. The shooter loop in weaponTypeInit adds Pill, Dejectile,
	/// BallisticDejectile, TrackDejectile or Roquette for index 0 to 4, so the inspector order of
	/// armamentList must match these values.
	/// </summary>
	public const int WEAPON_BULLET = 0;
	public const int WEAPON_MISSILE = 1;
	public const int WEAPON_BALLISTIC = 2;
	public const int WEAPON_TRACK_MISSILE = 3;
	public const int WEAPON_ROCKET = 4;
	/// <summary>
	/// Indexes into armamentModelList, which the inspector must order to match. The values are not
	/// in name order (missile smoke is 3, AI missile is 4), and getPartObj, weaponTypeInit,
	/// bringBack and the level setters all depend on these positions.
	/// </summary>
	public const int WEAPON_MODEL_SELF_BULLET = 0;
	public const int WEAPON_MODEL_AI_BULLET = 1;
	public const int WEAPON_MODEL_SELF_MISSILE = 2;
	public const int WEAPON_MODEL_AI_MISSILE = 4;
	public const int WEAPON_MODEL_MISSILE_SMOKE = 3;
	public const int WEAPON_MODEL_BALLISTIC = 5;
	public const int WEAPON_MODEL_AI_BALLISTIC = 6;
	public const int WEAPON_MODEL_TARGET = 7;
	public const int WEAPON_MODEL_AI_TARGET = 8;
	public const int WEAPON_MODEL_ROCKET = 9;
	public const int WEAPON_MODEL_BULLET_BACK = 10;
	/// <summary>
	/// Indexes into weaponFlyList: the ground panels come from BLACK_PANEL, and getPanelShine picks
	/// SHINE_PANEL or SHINE_AI_PANEL by side.
	/// </summary>
	public const int BLACK_PANEL = 0;
	public const int SHINE_PANEL = 1;
	public const int SHINE_AI_PANEL = 2;
	/// <summary>
	/// Multiplies both ends of a particle range when SO_MobileLayer.checkParticleChangeBigger
	/// passes, e.g. the missile scale range 0.45..0.62 becomes 0.5625..0.775.
	/// </summary>
	public const float PARTICLE_SMALL_SCALE = 1.25f;
	/// <summary>
	/// Used on bullet hit circles in the same way, and as a direct multiplier on the self-bullet
	/// inner mesh in setBulletGroundParticle.
	/// </summary>
	public const float WEAPON_SMALL_SCALE = 1.1f;
	private const int TYPE_COUNT = 9;
	[FormerlySerializedAs("planeDisappear")] public PanelBlackSetter planeDishappen;

	/// <summary>
	/// Indexes into armamentParticleList, chained so they run 0 to 17 (MISSILE_WATER is 1,
	/// BULLET_GROUND is 7, MISSILE_AI is 11, MAX_BIG_MISSILE_SMOKE is 17). They are static fields,
	/// not constants, so they cannot be case labels, and code compares them in if/else chains.
	/// </summary>
	public static int BULLET_WATER = 0;
	public static int MISSILE_WATER = BULLET_WATER + 1;
	public static int LINE_MISSILE_WATER = MISSILE_WATER + 1;
	public static int TARGET_MISSILE_WATER = LINE_MISSILE_WATER + 1;
	public static int ROCKET_MISSILE_WATER = TARGET_MISSILE_WATER + 1;
	public static int BULLET_AI_GROUND = ROCKET_MISSILE_WATER + 1;
	public static int BULLET_AI_GOLD = BULLET_AI_GROUND + 1;
	public static int BULLET_GROUND = BULLET_AI_GOLD + 1;
	public static int BULLET_GOLD = BULLET_GROUND + 1;
	public static int BULLET_GOLD_SELF = BULLET_GOLD + 1;
	public static int MISSILE_AI_AI = BULLET_GOLD_SELF + 1;
	public static int MISSILE_AI = MISSILE_AI_AI + 1;
	public static int MISSILE_PLANE_SELF = MISSILE_AI + 1;
	public static int LINE_MISSILE = MISSILE_PLANE_SELF + 1;
	public static int TARGET_MISSILE = LINE_MISSILE + 1;
	public static int ROCKET_MISSILE = TARGET_MISSILE + 1;
	public static int BIG_MISSILE_SMOKE = ROCKET_MISSILE + 1;
	public static int MAX_BIG_MISSILE_SMOKE = BIG_MISSILE_SMOKE + 1;
	public static int NO_EFFECT = -1;

	/// <summary>
	/// weaponEffectInit runs before init calls this container's init, and reset switches its
	/// aiEffectParent off and on again.
	/// </summary>
	[FormerlySerializedAs("myEffectPool")] public ImpactContainer myImpactPool;
	/// <summary>
	/// Parent of the 50 impact emitters that weaponEffectInit clones.
	/// </summary>
	[FormerlySerializedAs("weaponEffectEmitParent")] public Transform armamentImpactEmitParent;
	/// <summary>
	/// Parent of every impact particle copy and every panel copy. reset deactivates it with its
	/// children and then reactivates only the root.
	/// </summary>
	[FormerlySerializedAs("weaponEffectParent")] public Transform armamentImpactParent;
	/// <summary>
	/// Parent of every model copy and every shooter copy built by weaponTypeInit.
	/// </summary>
	[FormerlySerializedAs("weaponPartParent")] public Transform armamentPartParent;
	/// <summary>
	/// Every child of this transform is destroyed by reset.
	/// </summary>
	[FormerlySerializedAs("aiParent")] public Transform aiParentTran;
	/// <summary>
	/// Prefab cloned WEAPON_EFFECT_SHOT_ARRAY_COUNT times. The clone must carry an ArmamentImpact
	/// component, because that component is what the array stores.
	/// </summary>
	[FormerlySerializedAs("weaponEffectObj")] public GameObject armamentImpactObj;
	/// <summary>
	/// Cursor into armamentImpactArray shared by every effect method. Each method plays the slot at
	/// the cursor, advances it and wraps it to 0 at 50, so the 51st effect reuses the first
	/// emitter.
	/// </summary>
	[FormerlySerializedAs("WeaponEffectArrayIndex")] public int ArmamentImpactArrayIndex = 0;
	/// <summary>
	/// The array is sized by a constant declared below, which C# allows for constants.
	/// weaponEffectInit fills all 50 slots.
	/// </summary>
	[FormerlySerializedAs("weaponEffectArray")] public ArmamentImpact[] armamentImpactArray = new ArmamentImpact[WEAPON_EFFECT_SHOT_ARRAY_COUNT];
	public const int WEAPON_EFFECT_SHOT_ARRAY_COUNT = 50;
	/// <summary>
	/// Last impact position per weapon type. The matching time fields below are used with these
	/// positions to skip an impact effect that lands too close in space and time to the previous
	/// one of that type.
	/// </summary>
	[FormerlySerializedAs("startBulletPos")] public Vector3 startPillPos;
	[FormerlySerializedAs("startMisslePos")] public Vector3 startDejectilePos;
	[FormerlySerializedAs("startTrackMissilePos")] public Vector3 startTrackDejectilePos;
	[FormerlySerializedAs("startBallisticPos")] public Vector3 startGunshotPos;
	[FormerlySerializedAs("startRocketPos")] public Vector3 startRoquettePos;
	public float startBulletShootBackEffectTime;
	public float startBulletShootEffectTime = 0;
	public float startMissleShootEffectTime = 0;
	public float startTrackMissileShootEffectTime = 0;
	public float startBallisticShootEffectTime = 0;
	public float startRocketShootEffectTime = 0;

#region weapon level data
	/// <summary>
	/// Indexed by the BULLET_WATER..MAX_BIG_MISSILE_SMOKE values. Each entry's count comes from the
	/// inspector. weaponTypeInit and weaponEffectInit may lower it to 0 before copies are built,
	/// and an entry with count 0 gets no copies.
	/// </summary>
	[FormerlySerializedAs("weaponParticleList")] public List<ArmamentParticle> armamentParticleList = new List<ArmamentParticle>();
	/// <summary>
	/// Indexed by the WEAPON_MODEL_* values. weaponTypeInit adds to the inspector counts rather
	/// than replacing them, except for the entries it sets outright.
	/// </summary>
	[FormerlySerializedAs("weaponModelList")] public List<ArmamentPart> armamentModelList = new List<ArmamentPart>();
	/// <summary>
	/// Indexed by the WEAPON_* values. Each count is derived in weaponTypeInit from the model
	/// counts, so the model counts must be settled first.
	/// </summary>
	[FormerlySerializedAs("weaponList")] public List<ArmamentType> armamentList = new List<ArmamentType>();
	/// <summary>
	/// Passed to init on every shooter built in weaponTypeInit.
	/// </summary>
	public SO_Controler controler;
	public AI_Container myAIPool;
	public int level = -1;


#region Bullet
	/// <summary>
	/// Each material array is indexed by a weapon level, so its length is one more than the divisor
	/// its setter uses. Bullet and missile arrays have 9 entries for level / 8, i.e. levels 0..8.
	/// </summary>
	public Material[] bulletShineMaterial = new Material[9];
	public Material[] bulletSelfMaterial = new Material[9];
	public Material[] bulletLightSelfMaterial = new Material[9];
#endregion

#region Missile
	public Material[] missilePanelMaterial = new Material[9];
	public Material[] missileShineMaterial = new Material[9];
	public Material[] missileCircleMaterial = new Material[9];
	public Material[] missileSelfMaterial = new Material[9];
	public Material[] missileShineGroundMaterial = new Material[9];
#endregion

#region LineMissile
	/// <summary>
	/// Seven entries, matching level / 6 in setLineMissileParticle and setLineMissileWaterParticle.
	/// </summary>
	public Material[] lineMissileShinePanelMaterial = new Material[7];
	public Material[] lineMissileSplashMaterial = new Material[7];
	public Material[] lineMissileSelfMaterial = new Material[7];
#endregion

#region TargetMissile
	/// <summary>
	/// Six entries, matching level / 5 in the target missile setters.
	/// </summary>
	public Material[] targetMissileFireMaterial = new Material[6];
	public Material[] targetMissileAddFireMaterial = new Material[6];
	public Material[] targetMissileSelfMaterial = new Material[6];
	public Material[] targetShineMaterial = new Material[6];
#endregion

#region RocketMissile
	/// <summary>
	/// Five entries, matching level / 4 in the rocket setters.
	/// </summary>
	public Material[] rocketMissileSplashMaterial = new Material[5];
	public Material[] rocketMissileCircleMaterial = new Material[5];
	public Material[] rocketMissileFireMaterial = new Material[5];
	public Material[] rocketMissileSelfMaterial = new Material[5];
#endregion

	/// <summary>
	/// Filled by weaponPlaneBlackInit only when SO_MobileLayer.checkShineBackPanelHave passes;
	/// otherwise every listObj stays empty.
	/// </summary>
	public List<WeaponFlyEffect> weaponFlyList = new List<WeaponFlyEffect>();
	/// <summary>
	/// Cycling pool of panel objects. use and useShine share one index, so mixing the two calls on
	/// one entry advances the same cycle.
	/// </summary>
	[Serializable] public class WeaponFlyEffect
	{
		public List<GameObject> listObj = new List<GameObject>();
		public GameObject baseObj;
		public int index = 0;
		public int count;
		/// <summary>
		/// Returns the PanelBlackSetter on the object at the cursor and activates it. The cursor
		/// wraps at count, not listObj.Count: with count 3 it returns items 0, 1, 2, 0. The object
		/// must have the component, because the activation line dereferences the result.
		/// </summary>
		public PanelBlackSetter use()
		{
			PanelBlackSetter returnNode = (PanelBlackSetter)listObj[index++].GetComponent(typeof(PanelBlackSetter));
			if (index >= count) index = 0;
			returnNode.gameObject.SetActiveRecursively(true);
			return returnNode;
		}
		/// <summary>
		/// Same cycle as use, but it reads a PanelFlash component instead.
		/// </summary>
		public PanelFlash useShine()
		{
			PanelFlash returnNode = (PanelFlash)listObj[index++].GetComponent(typeof(PanelFlash));
			if (index >= count) index = 0;
			returnNode.gameObject.SetActiveRecursively(true);
			return returnNode;
		}
	}
	/// <summary>
	/// Cycling pool of impact particle copies. Unlike the other pools, use does not activate the
	/// object, so the caller must.
	/// </summary>
	[Serializable] public class ArmamentParticle
	{
		public List<GameObject> listObj = new List<GameObject>();
		public int index = 0;
		/// <summary>
		/// count also sets how many copies weaponEffectInit clones. A count of 0 leaves the list
		/// empty, and use would then fail on the empty list.
		/// </summary>
		public int count = 10;       //particle per time
		public GameObject baseObj;   //particle type
		/// <summary>
		/// Example with count 10: calls return items 0..9 and then item 0 again, whether or not it
		/// is still playing.
		/// </summary>
		public GameObject use()
		{
			GameObject returnNode = listObj[index++];
			if (index >= count) index = 0;
			return returnNode;
		}
	}

	/// <summary>
	/// Cycling pool of shooter components built in weaponTypeInit; count is derived from the model
	/// pool counts.
	/// </summary>
	[Serializable] public class ArmamentType
	{
		public List<Armament> listObj = new List<Armament>();
		public int index = 0;
		public int count;
		public GameObject baseObj;
		/// <summary>
		/// Activates the shooter's whole hierarchy before returning it, so the caller can call
		/// shoot on it right away.
		/// </summary>
		public Armament use()
		{
			Armament returnNode = listObj[index++];
			if (index >= count) index = 0;
			returnNode.gameObject.SetActiveRecursively(true);
			return returnNode;
		}
	}
#endregion

	/// <summary>
	/// Cycling pool of projectile model copies. getPartObj and the smoke methods draw from it.
	/// </summary>
	[Serializable] public class ArmamentPart
	{
		public List<GameObject> listObj = new List<GameObject>();
		public int index = 0;
		public int count;
		public GameObject baseObj;
		/// <summary>
		/// Wraps at count, which weaponTypeInit sets to the number of copies it builds, so every
		/// built copy is reached.
		/// </summary>
		public GameObject use()
		{
			GameObject returnNode = listObj[index++];
			if (index >= count) index = 0;
			returnNode.SetActiveRecursively(true);
			return returnNode;
		}
	}

	/// <summary>
	/// Publishes this component as the static instance when it wakes; a second SO_Pool waking later
	/// would replace it.
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Prefab that setWeaponMobileLayer puts in place of a model's panel child.
	/// </summary>
	public GameObject smallMobilePanel;
	/// <summary>
	/// Maps a level scaled to 0..1 to the factor x used in every level setter. If the curve is
	/// linear, level 4 of 0..8 gives x = 0.5.
	/// </summary>
	public AnimationCurve levelPercentCurve;
	public static SO_Pool instance;

	/// <summary>
	/// Deactivates every bullet back-smoke copy and every missile smoke copy. It loops over
	/// listObj.Count, so it does nothing on empty pools.
	/// </summary>
	public void bringBack()
	{
		for (int i = 0; i < armamentModelList[WEAPON_MODEL_BULLET_BACK].listObj.Count; i++)
		{
			armamentModelList[WEAPON_MODEL_BULLET_BACK].listObj[i].gameObject.SetActiveRecursively(false);
		}
		for (int i = 0; i < armamentModelList[WEAPON_MODEL_MISSILE_SMOKE].listObj.Count; i++)
		{
			armamentModelList[WEAPON_MODEL_MISSILE_SMOKE].listObj[i].gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Order matters here: smoke copies go first, then effect parents, then shooters are reset
	/// before their parent is deactivated, AI objects are destroyed, and the AI pool is reset last.
	/// </summary>
	public void reset()
	{
		bringBack();
	
		// Deactivating recursively and then reactivating only the root leaves every child inactive
		// under an active parent, so a child that a pool activates later really shows.
		myImpactPool.aiEffectParent.gameObject.SetActiveRecursively(false);
		armamentImpactParent.gameObject.SetActiveRecursively(false);

		myImpactPool.aiEffectParent.gameObject.SetActive(true);
		armamentImpactParent.gameObject.SetActive(true);

		//prevent for there is some cycle animation
		for (int i = 0; i < armamentPartParent.childCount; i++)
		{
			// Children without an Armament component, such as model copies, are skipped by the
			// null check.
			Armament x = armamentPartParent.GetChild(i).gameObject.GetComponent<Armament>();
			if (x != null)
			{
				x.reset();
			}
		}
		// Same pattern as above: children end up inactive, and the parent stays active for the
		// next use.
		armamentPartParent.gameObject.SetActiveRecursively(false);
		armamentPartParent.gameObject.SetActive(true);
		// Always removes child 0. DestroyImmediate takes the child out at once, so childCount
		// drops and the loop ends; a deferred Destroy would leave the count unchanged within this
		// loop.
		while (aiParentTran.childCount != 0)
		{
			Base_AI ai = aiParentTran.GetChild(0).GetComponent<Base_AI>();
			if (ai != null)		//because all the cycle animation need to finish before quit
			{
				ai.haveDied();
			}
			DestroyImmediate(aiParentTran.GetChild(0).gameObject);
		}
		//call the other Pool
		myAIPool.reset();
	}

#region pool setter
	/// <summary>
	/// Styles the bullet ground hit particles and the self-bullet models for one level in 0..8.
	/// Children are found by lower-cased name; when a name contains more than one key, each
	/// matching variable takes it, and later children overwrite earlier matches. The circle child
	/// must exist, because it is used without a null check.
	/// </summary>
	public void setBulletGroundParticle(int level)
	{
		for (int i = 0; i < armamentParticleList[BULLET_GROUND].listObj.Count; i++)
		{
			GameObject trySmoke = armamentParticleList[BULLET_GROUND].listObj[i];

			GameObject smoke = null;
			GameObject circle = null;
			GameObject shine = null;
			for (int m = 0; m < trySmoke.transform.childCount; m++)
			{
				if (trySmoke.transform.GetChild(m).name.ToLower().Contains("bigcircle"))
				{
					circle = trySmoke.transform.GetChild(m).gameObject;
				}
				if (trySmoke.transform.GetChild(m).name.ToLower().Contains("smoke"))
				{
					smoke = trySmoke.transform.GetChild(m).gameObject;
				}
				if (trySmoke.transform.GetChild(m).name.ToLower().Contains("shine"))
				{
					shine = trySmoke.transform.GetChild(m).gameObject;
				}
			}

			// Example: level 4 gives 0.5; with a linear curve the circle scale is (22 - 8) * 0.5 +
			// 8 = 15, or 16.5 after both ends are multiplied by 1.1.
			float x = (float)level / 8;						//level has 0~8
			x = levelPercentCurve.Evaluate(x);
			float min = 8;
			float max = 22;
			// Only the circle range is enlarged. The smoke and shine ranges below are assigned
			// fresh and are not scaled.
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= WEAPON_SMALL_SCALE; min *= WEAPON_SMALL_SCALE; }
			float key = (max - min) * x + min;
			circle.transform.localScale = new Vector3(key, key, key);

			// Selects the material by level, so level must lie in 0..8 or the index is out of
			// range.
			circle.renderer.sharedMaterial = bulletShineMaterial[level];
			// The smoke or shine child may already be gone, because setPartilceObjDueToMobileLayer
			// deletes it from the template before the copies are made.
			if (smoke != null)
			{
				min = 13;
				max = 26;
				key = (max - min) * x + min;
				smoke.transform.particleSystem.startSize = key;
			}
			if (shine != null)
			{
				min = 0.2f;
				max = 0.4f;
				key = (max - min) * x + min;
				shine.transform.particleSystem.startSize = key;

				min = 1;
				max = 7;
				key = (max - min) * x + min;
				shine.transform.particleSystem.emissionRate = key;

				min = 20;
				max = 30;
				key = (max - min) * x + min;
				shine.transform.particleSystem.startSpeed = key;
			}
		}
		// Self-bullet models either lose their shine child and get a larger inner mesh, or keep
		// both with per-level materials. The scaling multiplies the copies in place, so running
		// this again compounds the growth.
		for (int i = 0; i < armamentModelList[WEAPON_MODEL_SELF_BULLET].listObj.Count; i++)
		{
			SelfPillInfoUnit trySelfBullet = armamentModelList[WEAPON_MODEL_SELF_BULLET].listObj[i].GetComponent<SelfPillInfoUnit>();
			if (SO_MobileLayer.checkSelfBulletNotHave())
			{
				trySelfBullet.inner.renderer.sharedMaterial = bulletSelfMaterial[level];
				trySelfBullet.inner.transform.localScale *= WEAPON_SMALL_SCALE;
				// Example: an inner scale of 1 becomes 1.1, then 1.21 when particles are enlarged,
				// then a uniform 0.968 (z * 0.8) under the mobile scale limit.
				if (SO_MobileLayer.checkParticleChangeBigger()) { trySelfBullet.inner.transform.localScale *= WEAPON_SMALL_SCALE; }
				if (SO_MobileLayer.checkMobileLimitScale())
				{
					trySelfBullet.inner.transform.localScale = new Vector3(trySelfBullet.inner.transform.localScale.z * 0.8f, trySelfBullet.inner.transform.localScale.z * 0.8f, trySelfBullet.inner.transform.localScale.z * 0.8f);
				}
				DestroyImmediate(trySelfBullet.shine);
			}
			else
			{
				trySelfBullet.inner.renderer.sharedMaterial = bulletSelfMaterial[level];
				trySelfBullet.shine.renderer.sharedMaterial = bulletLightSelfMaterial[level];        //this shine is lighting
			}
		}
	}

	/// <summary>
	/// Same level mapping as setBulletGroundParticle for the gold hit particles, with no smoke
	/// child and a wider shine speed range of 20..40.
	/// </summary>
	public void setBulletGoldParticle(int level)
	{
		for (int i = 0; i < armamentParticleList[BULLET_GOLD].listObj.Count; i++)
		{
			GameObject trySpark = armamentParticleList[BULLET_GOLD].listObj[i];

			GameObject circle = null;
			GameObject shine = null;
			for (int m = 0; m < trySpark.transform.childCount; m++)
			{
				if (trySpark.transform.GetChild(m).name.ToLower().Contains("bigcircle"))
				{
					circle = trySpark.transform.GetChild(m).gameObject;
				}
				if (trySpark.transform.GetChild(m).name.ToLower().Contains("shine"))
				{
					shine = trySpark.transform.GetChild(m).gameObject;
				}
			}

			// Level must be 0..8: it is divided by 8 here and indexes bulletShineMaterial below.
			float x = (float)level / 8;						//level has 0~8
			x = levelPercentCurve.Evaluate(x);
			float min = 8;
			float max = 22;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= WEAPON_SMALL_SCALE; min *= WEAPON_SMALL_SCALE; }
			float key = (max - min) * x + min;
			circle.transform.localScale = new Vector3(key, key, key);
			circle.renderer.sharedMaterial = bulletShineMaterial[level];
			if (shine != null)
			{
				min = 0.7f;
				max = 1f;
				key = (max - min) * x + min;
				shine.transform.particleSystem.startSize = key;

				min = 1;
				max = 7;
				key = (max - min) * x + min;
				shine.transform.particleSystem.emissionRate = key;

				min = 20;
				max = 40;
				key = (max - min) * x + min;
				shine.transform.particleSystem.startSpeed = key;
			}
		}
	}

	/// <summary>
	/// Styles the AI missile hit particles, the self missile models and the ground shine panels for
	/// one level in 0..8. Parts come from DejectileParticleUnit references instead of a name
	/// search. shine and circle may have been destroyed by setPartilceObjDueToMobileLayer, and then
	/// they compare equal to null.
	/// </summary>
	public void setMissileParticle( int level ) {
		for (int i = 0; i < armamentParticleList[MISSILE_AI].listObj.Count; i++)
		{
			GameObject tryMissile = armamentParticleList[MISSILE_AI].listObj[i];
			GameObject bigCircle = null;
			GameObject shine = null;
			GameObject panel = null;

			DejectileParticleUnit tryR = tryMissile.GetComponent<DejectileParticleUnit>();
			bigCircle = tryR.circle;
			shine = tryR.shine;
			panel = tryR.panel;

			float x = (float)level / 8;						//level has 0~8
			x = levelPercentCurve.Evaluate(x);
			float min = 0.45f;
			float max = 0.62f;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			// The whole particle object is scaled. Example: x = 0.5 gives 0.535, or about 0.669
			// with enlarged particles.
			float key = (max - min) * x + min;
			tryMissile.transform.localScale = new Vector3(key, key, key);

			panel.renderer.sharedMaterial = missilePanelMaterial[level];
			if (shine != null) shine.renderer.sharedMaterial = missileShineMaterial[level];
			if (bigCircle != null) bigCircle.renderer.sharedMaterial = missileCircleMaterial[level];
		}

		// Runs to count rather than listObj.Count, which matches because weaponTypeInit builds
		// exactly count copies. The first child of each copy gets the material.
		for (int i = 0; i < armamentModelList[WEAPON_MODEL_SELF_MISSILE].count; i++)
		{
			GameObject tryMissile = armamentModelList[WEAPON_MODEL_SELF_MISSILE].listObj[i];
			tryMissile.transform.GetChild(0).renderer.sharedMaterial = missileSelfMaterial[level];
		}

		// weaponFlyList entry 1 is SHINE_PANEL. Its copies exist only under this same check, so
		// without it the loop would run over an empty list.
		if (SO_MobileLayer.checkShineBackPanelHave())
		{
			for (int i = 0; i < weaponFlyList[1].count; i++)
			{
				GameObject tryMissile = weaponFlyList[1].listObj[i];
				tryMissile.renderer.sharedMaterial = missileShineGroundMaterial[level];
			}
		}
	}

	/// <summary>
	/// Styles the missile water splash copies. circle and shu are optional, because the mobile
	/// layer can remove them, while middle is required. Only the middle particle ranges are
	/// enlarged for mobile.
	/// </summary>
	public void setMissileWaterParticle(int level)
	{
		for (int i = 0; i < armamentParticleList[MISSILE_WATER].listObj.Count; i++)
		{
			DejectileWaterParticleUnit tryS = armamentParticleList[MISSILE_WATER].listObj[i].GetComponent<DejectileWaterParticleUnit>();
			GameObject shu = tryS.shu;
			GameObject circle = tryS.circle;
			GameObject middle = tryS.middle;

			float x = (float)level / 8;						//level has 0~8
			x = levelPercentCurve.Evaluate(x);
			float min = 14;
			float max = 35;
			float key = (max - min) * x + min;
			if (circle != null) circle.transform.localScale = new Vector3(key, key, key);
			if (shu != null)
			{
				min = 9;
				max = 15;
				key = (max - min) * x + min;
				shu.transform.localScale = new Vector3(key, key, key);
			}
			min = 9;
			max = 18;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			key = (max - min) * x + min;
			middle.transform.particleSystem.startSpeed = key;
			min = 7;
			max = 14;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			key = (max - min) * x + min;
			middle.transform.particleSystem.startSize = key;
		}
	}

	/// <summary>
	/// Edits one template clone before it is duplicated, so every copy in that particle pool
	/// inherits the change. Name matches here are case sensitive, unlike the lower-cased searches
	/// in the level setters. Each loop stops at the first matching child, so only that child is
	/// removed.
	/// </summary>
	public void setPartilceObjDueToMobileLayer(GameObject obj, int index)
	{
		// Removing "waterBottom" here is why setBulletWaterParticle null-checks the child it finds
		// by "waterbottom".
		if (index == BULLET_WATER)
		{
			if (SO_MobileLayer.checkParticleNotHaveSplash())
			{
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					if (obj.transform.GetChild(i).name.Contains("waterBottom"))
					{
						DestroyImmediate(obj.transform.GetChild(i).gameObject);
						break;
					}
				}
			}
		}
		else if (index == MISSILE_WATER || index == LINE_MISSILE_WATER || index == ROCKET_MISSILE_WATER || index == TARGET_MISSILE_WATER)
		{
			// Destroys both optional parts of the water unit. The water setters then see them as
			// null and skip their scaling.
			if (SO_MobileLayer.checkParticleNotHaveSplash())
			{
				DejectileWaterParticleUnit bw = obj.GetComponent<DejectileWaterParticleUnit>();
				DestroyImmediate(bw.circle);
				DestroyImmediate(bw.shu);
			}
		}
		else if (index == BULLET_AI_GROUND)
		{
			if (SO_MobileLayer.checkParticleNotHaveSplash())
			{
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					if (obj.transform.GetChild(i).name.Contains("smoke"))
					{
						DestroyImmediate(obj.transform.GetChild(i).gameObject);
						break;
					}
				}
			}
		}
		else if (index == BULLET_GOLD)
		{
			if (SO_MobileLayer.checkParticleNotHaveSplash())
			{
				//delete the small spark
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					if (obj.transform.GetChild(i).name.Contains("shine"))
					{
						DestroyImmediate(obj.transform.GetChild(i).gameObject);
						break;
					}
				}
			}
			// Swaps the circle's Animation component for an ArmamentCycle component, keeping the
			// circle object itself.
			if (SO_MobileLayer.checkParticleNotHaveSmoke())
			{
				//replace the big circle
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					if (obj.transform.GetChild(i).name.Contains("bigCircle"))
					{
						DestroyImmediate(obj.transform.GetChild(i).animation);
						obj.transform.GetChild(i).gameObject.AddComponent<ArmamentCycle>();
						break;
					}
				}
			}
		}
		else if (index == BULLET_GROUND)
		{
			if (SO_MobileLayer.checkParticleNotHaveSplash())
			{
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					if (obj.transform.GetChild(i).name.Contains("shine"))
					{
						DestroyImmediate(obj.transform.GetChild(i).gameObject);
						break;
					}
				}
			}
			// Runs after the shine removal above, so the child indexes scanned here already
			// reflect that deletion.
			if (SO_MobileLayer.checkParticleNotHaveSmoke())
			{
				//replace the big circle
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					if (obj.transform.GetChild(i).name.Contains("bigCircle"))
					{
						DestroyImmediate(obj.transform.GetChild(i).animation);
						obj.transform.GetChild(i).gameObject.AddComponent<ArmamentCycle>();
						break;
					}
				}
				//delete the smoke
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					if (obj.transform.GetChild(i).name.Contains("smoke"))
					{
						DestroyImmediate(obj.transform.GetChild(i).gameObject);
						break;
					}
				}
			}
		}
		else if (index == BULLET_GOLD_SELF)
		{
			if (SO_MobileLayer.checkParticleNotHaveSmoke())
			{
				//delete the small spark
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					if (obj.transform.GetChild(i).name.Contains("shine"))
					{
						DestroyImmediate(obj.transform.GetChild(i).gameObject);
						break;
					}
				}
				//replace the big circle
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					if (obj.transform.GetChild(i).name.Contains("bigCircle"))
					{
						DestroyImmediate(obj.transform.GetChild(i).animation);
						obj.transform.GetChild(i).gameObject.AddComponent<ArmamentCycle>();
						break;
					}
				}
			}
		}
		else if (index == MISSILE_AI_AI || index == MISSILE_AI)
		{
			// This component must be present; its shine and panel fields are used without null
			// checks.
			DejectileParticleUnit dp = obj.GetComponent<DejectileParticleUnit>();
			//delete the shine
			if (SO_MobileLayer.checkParticleNotHaveSplash())
			{
				DestroyImmediate(dp.shine);
			}

			//delete the smoke
			if (SO_MobileLayer.checkParticleNotHaveSmoke())
			{
				if (dp.circle != null)
				{
					DestroyImmediate(dp.circle);
				}
			}

			//replace the panel
			if (SO_MobileLayer.checkMobileLimitScale())
			{
				DestroyImmediate(dp.panel.animation);
				// The panel gets a new Animation component that plays dp.smallMobile
				// automatically; the old component is destroyed first.
				Animation ani = dp.panel.AddComponent<Animation>();
				ani.AddClip(dp.smallMobile, dp.smallMobile.name);
				ani.clip = dp.smallMobile;
				ani.playAutomatically = true;
			}
		}
		else if (index == LINE_MISSILE)
		{
			LineDejectileParticleUnit dp = obj.GetComponent<LineDejectileParticleUnit>();
			//delete the shine
			if (SO_MobileLayer.checkParticleNotHaveSplash())
			{
				DestroyImmediate(dp.splash);
			}
		}
		else if (index == TARGET_MISSILE)
		{
			// Only addFire is optional afterwards: setTargetMissileParticle null-checks it but
			// uses shinePanel and fire directly.
			TraceDejectileParticleUnit dp = obj.GetComponent<TraceDejectileParticleUnit>();
			Debug.Log(SO_MobileLayer.checkParticleNotHaveSplash() + "not have Splash");
			//delete the shine
			if (SO_MobileLayer.checkParticleNotHaveSplash())
			{
				DestroyImmediate(dp.addFire);
			}
			Debug.Log(SO_MobileLayer.checkParticleNotHaveSmoke()+"not have Smoke");
			//replace the panel
			if (SO_MobileLayer.checkParticleNotHaveSmoke())
			{
				DestroyImmediate(dp.shinePanel.animation);
				ArmamentCycle ac = dp.shinePanel.gameObject.AddComponent<ArmamentCycle>();
				// The added ArmamentCycle gets a lifeTime of 0.6 for this panel.
				ac.lifeTime = 0.6f;
			}
		}
	}

	/// <summary>
	/// Applied to a model template before it is duplicated, and only for the indexes listed in
	/// weaponTypeInit's switch. It can strip a TrailRenderer, remove a "shotback" child, enlarge a
	/// "self" child by 1.3 and replace a "panel" child with smallMobilePanel. The AI missile model
	/// keeps its panel.
	/// </summary>
	public void setWeaponMobileLayer(GameObject obj, int index)
	{
		//big missile delete the render
		if (SO_MobileLayer.checkBigMissileTrailNotHaveRender())
		{
			TrailRenderer r = obj.GetComponent<TrailRenderer>();
			if (r != null) DestroyImmediate(r);
		}
		//big missile delete the smoke
		if (SO_MobileLayer.checkBigMissileTrailNotHaveSmoke())
		{
			GameObject mbs = null;
			for (int i = 0; i < obj.transform.childCount; i++)
			{
				if (obj.transform.GetChild(i).name.ToLower().Contains("shotback"))
				{
					mbs = obj.transform.GetChild(i).gameObject;
					break;
				}
			}
			if (mbs != null) DestroyImmediate(mbs);
		}
		//delete that shine panel to let player can see clearly in the mobile
		if (SO_MobileLayer.checkWeaponShinePanelDelete() && index != WEAPON_MODEL_AI_MISSILE)
		{
			Transform panelTran = null;
			Transform selfTran = null;
			for (int i = 0; i < obj.transform.childCount; i++)
			{
				// A child whose name contains both "panel" and "self" counts only as the panel. If
				// several children match, the last one wins.
				if (obj.transform.GetChild(i).name.ToLower().Contains("panel")) panelTran = obj.transform.GetChild(i);
				else if (obj.transform.GetChild(i).name.ToLower().Contains("self")) selfTran = obj.transform.GetChild(i);
			}
			//if it have missile self square, make it bigger
			if (selfTran != null)
			{
				selfTran.localScale *= 1.3f;
			}
			//replace the bigger panel
			if (panelTran != null)
			{
				// The replacement keeps the old child's name, so the later searches for "panel" in
				// the level setters still find it.
				GameObject newObj = Instantiate(smallMobilePanel) as GameObject;
				newObj.name = panelTran.name;
				// Assigning transform.parent keeps the world transform, so this scale of 1 is a
				// world scale and the local scale adapts to the parent.
				newObj.transform.localScale = new Vector3(1, 1, 1);

				newObj.transform.parent = panelTran.transform.parent;
				newObj.transform.position = panelTran.transform.position;
				newObj.transform.eulerAngles = panelTran.transform.eulerAngles - new Vector3(90, 0, 0);
				// The new panel starts inactive and is then copied that way; use() activates it
				// with the rest of the hierarchy.
				newObj.active = false;
				DestroyImmediate(panelTran.gameObject);
			}
		}
	}

	/// <summary>
	/// On the AI bullet template, removes the first grandchild under child 0 and enlarges the
	/// second by 1.5. Both are fetched before the destroy, so removing the first does not change
	/// which one gets enlarged.
	/// </summary>
	public void setWeaponMobileLayer_aiBullet(GameObject obj)
	{
		//delete the circle and make panel bigger
		if (SO_MobileLayer.checkAIBulletNotHaveDoublePanel())
		{
			Transform trackD = obj.transform.GetChild(0).GetChild(0);
			Transform panelD = obj.transform.GetChild(0).GetChild(1);
			if (trackD != null)
			{
				DestroyImmediate(trackD.gameObject);
			}
			if (panelD != null)
			{
				panelD.localScale *= 1.5f;
			}
		}
	}

#endregion


#region check the performance of the game
	/// <summary>
	/// Counts the transforms under obj, including obj itself, that carry a ParticleSystem.
	/// GetComponentsInChildren without arguments skips inactive children.
	/// </summary>
	public int sumParticleType(GameObject obj)
	{
		int count = 0;
		Transform[] ts = obj.GetComponentsInChildren<Transform>();
		for (int i = 0; i < ts.Length; i++)
		{
			if (ts[i].particleSystem != null) count++;
		}
		return count;
	}

	/// <summary>
	/// Adds up the live particles of those systems at the moment of the call. It returns 0 for
	/// objects whose systems are stopped or inactive.
	/// </summary>
	public int sumParticleCount(GameObject obj)
	{
		int count = 0;
		Transform[] ts = obj.GetComponentsInChildren<Transform>();
		for (int i = 0; i < ts.Length; i++)
		{
			ParticleSystem ps = ts[i].particleSystem;
			if (ps != null)
			{
				count += ps.particleCount;
			}
		}
		return count;
	}
#endregion
	/// <summary>
	/// Plays a bullet impact when the hit is at least 20 units from the last one or more than 0.05
	/// s has passed, and in either case at least 0.02 s since the last. Example: a hit 25 units
	/// away 0.03 s later plays; a hit 5 units away 0.03 s later is skipped; any hit 0.01 s later is
	/// skipped.
	/// </summary>
	public void startBulletEffect( bool isSelfShot, Vector3 position, Transform shotTran, Vector3 normal, Armament weapon)
	{
		if (All_Powerful_Func.getDistance(position, startPillPos) >= 20 || Time.time - startBulletShootEffectTime > 0.05f)
		{
			if (Time.time - startBulletShootEffectTime >= 0.02f)
			{
				startPillPos = position;
				startBulletShootEffectTime = Time.time;
				// Bullets use the emitter overload that takes a normal, as missiles do; ballistic,
				// track and rocket impacts call it without one.
				armamentImpactArray[ArmamentImpactArrayIndex++].play(isSelfShot, position, shotTran, weapon, normal);
				if (ArmamentImpactArrayIndex >= WEAPON_EFFECT_SHOT_ARRAY_COUNT)
				{
					ArmamentImpactArrayIndex = 0;
				}
			}
		}
	}


	/// <summary>
	/// Takes the next Dejectile in the cycle and passes every argument on to its shoot method.
	/// </summary>
	public void startShootMissile(Vector3 vel, Vector3 startPosition, Vector3 endPosition, bool isShootGoal, Base_AI baseAI, SO_Weapon ct_Weapon, bool isFlag, bool isAIBlend)
	{
		Armament value = armamentList[WEAPON_MISSILE].use();
		value.shoot(vel, startPosition, endPosition, isShootGoal, baseAI, ct_Weapon, isFlag, isAIBlend);
	}

	/// <summary>
	/// A squared distance above 30 means roughly 5.5 units apart. Either that or 0.3 s since the
	/// last missile impact lets the effect play.
	/// </summary>
	public void startMissileEffect(bool isSelfShot, Vector3 position, Transform shotTran, Vector3 normal, Armament weapon)
	{
		//when the missile shot from multi sources, e.g. two weapons, maybe they are too close each other
		if (Vector3.SqrMagnitude(position - startDejectilePos) > 30 || Time.time - startMissleShootEffectTime >= 0.3f)
		{
			startDejectilePos = position;
			startMissleShootEffectTime = Time.time;

			armamentImpactArray[ArmamentImpactArrayIndex++].play(isSelfShot, position, shotTran, weapon, normal);
			if (ArmamentImpactArrayIndex >= WEAPON_EFFECT_SHOT_ARRAY_COUNT)
			{
				ArmamentImpactArrayIndex = 0;
			}

			if (SO_MobileLayer.checkShineBackPanelHave())
			{
				// A scorch panel is placed only on a hit transform named "ground" whose parent is
				// named "combineBake". shotTran must have a parent, because its name is read
				// directly.
				if (shotTran.name.Equals("ground") && shotTran.parent.name.Equals("combineBake"))
				{
					panelBlackAppear(position, normal, 1f, 0.5f);
				}
			}
		}
	}

	/// <summary>
	/// Takes the next Pill shooter in the cycle and fires it with the given path.
	/// </summary>
	public void startShootBullet(Vector3 vel, Vector3 startPosition, Vector3 endPosition, bool isShotSth, Base_AI baseAI, SO_Weapon ct_Weapon, bool isFlag)
	{
		Armament value = armamentList[WEAPON_BULLET].use();
		value.shoot(vel, startPosition, endPosition, isShotSth, baseAI, ct_Weapon, isFlag);
	}

	/// <summary>
	/// Takes the next BallisticDejectile shooter in the cycle.
	/// </summary>
	public void startBallisticShoot(Vector3 vel, Vector3 startPosition, Vector3 endPosition, bool isShootSth, Base_AI baseAI, SO_Weapon ct_Weapon, bool isFlag)
	{
		Armament value = armamentList[WEAPON_BALLISTIC].use();
		value.shoot(vel, startPosition, endPosition, isShootSth, baseAI, ct_Weapon, isFlag);
	}

	/// <summary>
	/// A squared distance above 60 means roughly 7.7 units apart; the time gate is 0.2 s. The
	/// scorch panel here is scale 3 and lasts 0.7.
	/// </summary>
	public void startBallisticEffect(bool isSelfShot, Vector3 position, Transform shotTran, Vector3 normal, Armament weapon)
	{
		if (Vector3.SqrMagnitude(position - startGunshotPos) > 60 || Time.time - startBallisticShootEffectTime >= 0.2f)
		{
			startGunshotPos = position;
			startBallisticShootEffectTime = Time.time;

			armamentImpactArray[ArmamentImpactArrayIndex++].play(isSelfShot, position, shotTran, weapon);
			if (ArmamentImpactArrayIndex >= WEAPON_EFFECT_SHOT_ARRAY_COUNT)
			{
				ArmamentImpactArrayIndex = 0;
			}

			if (SO_MobileLayer.checkShineBackPanelHave())
			{
				if (shotTran.name.Equals("ground") && shotTran.parent.name.Equals("combineBake"))
				{
					panelBlackAppear(position, normal, 3, 0.7f);
				}
			}
		}
	}

	/// <summary>
	/// Same gates as the ballistic effect, with its own position and time fields, so the two types
	/// do not block each other. The panel is scale 5 and lasts 0.4.
	/// </summary>
	public void startTrackMissileEffect(bool isSelfShot, Vector3 position, Transform shotTran, Vector3 normal, Armament weapon)
	{
		if (Vector3.SqrMagnitude(position - startTrackDejectilePos) > 60 || Time.time - startTrackMissileShootEffectTime >= 0.2f)
		{
			startTrackDejectilePos = position;
			startTrackMissileShootEffectTime = Time.time;

			armamentImpactArray[ArmamentImpactArrayIndex++].play(isSelfShot, position, shotTran, weapon);
			if (ArmamentImpactArrayIndex >= WEAPON_EFFECT_SHOT_ARRAY_COUNT)
			{
				ArmamentImpactArrayIndex = 0;
			}

			if (SO_MobileLayer.checkShineBackPanelHave())
			{
				if (shotTran.name.Equals("ground") && shotTran.parent.name.Equals("combineBake"))
				{
					panelBlackAppear(position, normal, 5f, 0.4f);
				}
			}
		}
	}

	/// <summary>
	/// Takes the next TrackDejectile shooter in the cycle and passes the target and offset through.
	/// </summary>
	public void startShootTrackMissile(Vector3 vel, Vector3 startPosition, Vector3 endPositioin, Vector3 diff, GameObject target, bool isShootGoal, bool isShootGround, Base_AI baseAI, SO_Weapon ct_Weapon, bool isFlag)
	{
		Armament value = armamentList[WEAPON_TRACK_MISSILE].use();
		value.shoot(vel, startPosition, endPositioin, diff, target, isShootGoal, isShootGround, baseAI, ct_Weapon, isFlag);
	}

	/// <summary>
	/// Takes the next Roquette shooter in the cycle and passes the side flag and count through.
	/// </summary>
	public void startRockShoot(Vector3 vel, Vector3 startPosition, Vector3 endPosition, Vector3 dirVel, Base_AI baseAI, SO_Weapon ct_Weapon, bool isFlag, bool isLeft, int count)
	{
		Armament value = armamentList[WEAPON_ROCKET].use();
		value.shoot(vel, startPosition, endPosition, dirVel, baseAI, ct_Weapon, isFlag, isLeft, count);
	}

	/// <summary>
	/// Same gates as the track missile effect, with a larger panel at scale 6.
	/// </summary>
	public void startRocketEffect(bool isSelfShot, Vector3 position, Transform shotTran, Vector3 normal, Armament weapon)
	{
		if (Vector3.SqrMagnitude(position - startRoquettePos) > 60 || Time.time - startRocketShootEffectTime >= 0.2f)
		{
			startRoquettePos = position;
			startRocketShootEffectTime = Time.time;
			armamentImpactArray[ArmamentImpactArrayIndex++].play(isSelfShot, position, shotTran, weapon);
			if (ArmamentImpactArrayIndex >= WEAPON_EFFECT_SHOT_ARRAY_COUNT)
			{
				ArmamentImpactArrayIndex = 0;
			}
			if (SO_MobileLayer.checkShineBackPanelHave())
			{
				if (shotTran.name.Equals("ground") && shotTran.parent.name.Equals("combineBake"))
				{
					panelBlackAppear(position, normal, 6f, 0.4f);
				}
			}
		}
	}

	/// <summary>
	/// Keeps one looping back-smoke under tran1. The pool holds a single copy (count 1), so the
	/// first call moves it under tran1, and later calls reuse it as tran1's first child. freCount 1
	/// puts it at tran3; otherwise it goes to the midpoint, e.g. (0,0,0) and (2,0,0) give (1,0,0).
	/// </summary>
	public void shotBulletSmokeEffect(int freCount, Transform tran1, Transform tran2, Transform tran3)
	{

		if (!SO_MobileLayer.checkSelfBulletClipParticle())
		{
			GameObject p = null;
			if (tran1.childCount == 0)
			{
				p = armamentModelList[WEAPON_MODEL_BULLET_BACK].use();
				p.transform.parent = tran1;
				// The rotation is copied from the player plane's parent transform at attach time
				// only.
				p.transform.rotation = SO_Plane.instance.planeParent.transform.rotation;
			}
			else
			{
				p = tran1.GetChild(0).gameObject;
			}
			if (freCount == 1)
			{
				p.transform.position = tran3.position;
			}
			else
			{
				p.transform.position = (tran1.position + tran2.position) / 2;
			}
			p.SetActiveRecursively(true);
			p.transform.particleSystem.loop = true;
			p.transform.particleSystem.Play();
		}
	}


	/// <summary>
	/// Handles at most two mounts. The smoke pool holds two copies, so each mount gets its own on
	/// first use and keeps it as its first child afterwards.
	/// </summary>
	public void shotMissileSmokeEffect(Transform[] tran)
	{

		if (!SO_MobileLayer.checkMissileSmokeParticle())
		{
			int len = tran.Length;
			if (len >= 2) len = 2;
			for (int i = 0; i < len; i++)
			{
				GameObject p = null;
				if (tran[i].childCount == 0)
				{
					p = armamentModelList[WEAPON_MODEL_MISSILE_SMOKE].use();
					p.transform.parent = tran[i];
					p.transform.localPosition = Vector3.zero;
					p.transform.rotation = Quaternion.identity;
				}
				else
				{
					p = tran[i].GetChild(0).gameObject;
				}
				p.SetActiveRecursively(true);
				p.transform.particleSystem.loop = true;
				p.transform.particleSystem.Play();
			}
		}
	}

	/// <summary>
	/// Stops the looping back-smoke without deactivating it, so particles already emitted finish;
	/// bringBack deactivates it.
	/// </summary>
	public void endPlayBulletSmokeEffect()
	{

		if (!SO_MobileLayer.checkSelfBulletClipParticle())
		{
			for (int i = 0; i < armamentModelList[WEAPON_MODEL_BULLET_BACK].count; i++)
			{
				armamentModelList[WEAPON_MODEL_BULLET_BACK].listObj[i].transform.particleSystem.loop = false;
				armamentModelList[WEAPON_MODEL_BULLET_BACK].listObj[i].transform.particleSystem.Stop();
			}
		}
	}


	/// <summary>
	/// Same stop for both missile smoke copies, guarded by the same check that decides whether
	/// those copies were built.
	/// </summary>
	public void endPlayMissileSmokeEffect()
	{
		if (!SO_MobileLayer.checkMissileSmokeParticle())
		{
			for (int i = 0; i < armamentModelList[WEAPON_MODEL_MISSILE_SMOKE].count; i++)
			{
				armamentModelList[WEAPON_MODEL_MISSILE_SMOKE].listObj[i].transform.particleSystem.loop = false;
				armamentModelList[WEAPON_MODEL_MISSILE_SMOKE].listObj[i].transform.particleSystem.Stop();
			}
		}
	}

	/// <summary>
	/// Takes the next shared emitter for a big missile smoke. The check that skips this is the same
	/// one that zeroes the big smoke particle pools in weaponEffectInit.
	/// </summary>
	public void shotBigMissileEffect(Vector3 pos, bool isMax)
	{
		if (!SO_MobileLayer.checkBigMissileSmokeParticle())
		{
			armamentImpactArray[ArmamentImpactArrayIndex++].playSmoke(pos, isMax);
			if (ArmamentImpactArrayIndex >= WEAPON_EFFECT_SHOT_ARRAY_COUNT)
			{
				ArmamentImpactArrayIndex = 0;
			}
		}
	}

	/// <summary>
	/// Uses the default panel time of 0.7.
	/// </summary>
	public void panelBlackAppear(Vector3 position, Vector3 normal, float scale)
	{
		panelBlackAppear(position, normal, scale, 0.7f);
	}

	/// <summary>
	/// Takes the next black panel in the cycle, sizes it uniformly, and turns its forward axis
	/// along the surface normal. The panel pool exists only when checkShineBackPanelHave passes,
	/// and the effect methods here check that before calling.
	/// </summary>
	public void panelBlackAppear(Vector3 position, Vector3 normal, float scale, float time)
	{
		PanelBlackSetter newBlackPanel = weaponFlyList[BLACK_PANEL].use();
		newBlackPanel.transform.localScale = new Vector3(scale, scale, scale);
		newBlackPanel.transform.position = position;
		newBlackPanel.transform.rotation = Quaternion.LookRotation(normal);
		newBlackPanel.init(time);
	}
	/// <summary>
	/// Returns the next player or AI shine panel; the panel is already activated by useShine.
	/// </summary>
	public PanelFlash getPanelShine(bool isAI)
	{
		if (!isAI)
		{
			return weaponFlyList[SHINE_PANEL].useShine();
		}
		else
		{
			return weaponFlyList[SHINE_AI_PANEL].useShine();
		}
	}

	/// <summary>
	/// Maps weapon type and side to a model pool. Any type other than bullet, missile, ballistic or
	/// target, for either side, falls through to the self rocket pool, and every branch overwrites
	/// the initial 0.
	/// </summary>
	public GameObject getPartObj(Armament.TYPE weaponType, bool isAI)
	{
		int index = 0;
		if (weaponType == Armament.TYPE.bullet && isAI)
		{
			index = WEAPON_MODEL_AI_BULLET;
		}
		else if (weaponType == Armament.TYPE.bullet && !isAI)
		{
			index = WEAPON_MODEL_SELF_BULLET;
		}
		else if (weaponType == Armament.TYPE.missile && isAI)
		{
			index = WEAPON_MODEL_AI_MISSILE;
		}
		else if (weaponType == Armament.TYPE.missile && !isAI)
		{
			index = WEAPON_MODEL_SELF_MISSILE;
		}
		else if (weaponType == Armament.TYPE.ballisticMissile && isAI)
		{
			index = WEAPON_MODEL_AI_BALLISTIC;
		}
		else if (weaponType == Armament.TYPE.ballisticMissile && !isAI)
		{
			index = WEAPON_MODEL_BALLISTIC;
		}
		else if (weaponType == Armament.TYPE.targetMissile && isAI)
		{
			index = WEAPON_MODEL_AI_TARGET;
		}
		else if (weaponType == Armament.TYPE.targetMissile && !isAI)
		{
			index = WEAPON_MODEL_TARGET;
		}
		else
		{
			index = WEAPON_MODEL_ROCKET;
		}
		return armamentModelList[index].use();
	}

	//===============================
	public void init()
	{
		//1.weapon plane black
		weaponPlaneBlackInit();

		//2.weapon type init
		weaponTypeInit();

		//3.weapon effect init
		weaponEffectInit();
		// Runs after the emitters are built. setWeaponLevelInit must stay last, because it styles
		// the copies created by the steps before it.
		myImpactPool.init();

		//4.weapon level init
		setWeaponLevelInit();
	}


	/// <summary>
	/// Gives every weaponFlyList entry count copies under armamentImpactParent, named with "_" and
	/// the copy number after Unity's clone name. setMat is called on those that carry a
	/// PanelBlackSetter, and every copy is left inactive.
	/// </summary>
	public void weaponPlaneBlackInit()
	{

		//instantiate a new black panel
		if (SO_MobileLayer.checkShineBackPanelHave())
		{
			for (int i = 0; i < weaponFlyList.Count; i++)
			{
				for (int j = 0; j < weaponFlyList[i].count; j++)
				{
					GameObject newObj = Instantiate(weaponFlyList[i].baseObj) as GameObject;
					newObj.transform.parent = armamentImpactParent;
					newObj.name = newObj.name + "_" + j;

					PanelBlackSetter set = newObj.GetComponent<PanelBlackSetter>();
					if (set != null)
					{
						set.setMat();
					}
					weaponFlyList[i].listObj.Add(newObj);
					newObj.SetActiveRecursively(false);
				}
			}
		}
	}


	/// <summary>
	/// Sizes and builds the model and shooter pools. AI model counts come from the group string and
	/// are capped; self model counts come from the loadout's fire rates; shooter counts are sums of
	/// model counts. The models are built before the shooters, whose count depends on them.
	/// </summary>
	public void weaponTypeInit()
	{
		//1.compute the model needed count

		int bulletMaxModel = 90;
		int missileMaxModel = 90;
		int gunshotMaxModel = 55;
		int RocketMaxModel = 55;

		// Integer division picks levels BOSS_START_LEVEL + 16 through + 23. The caps become 63,
		// 108, 66 and 66; without friendly units they become 63, 72, 38 and 38.
		if (GunshipGameData.level >= GlobalDefineData.BOSS_START_LEVEL && (GunshipGameData.level - GlobalDefineData.BOSS_START_LEVEL) / 8 == 2)
		{
			bulletMaxModel = (int)(bulletMaxModel * 0.7f);
			missileMaxModel = (int)(missileMaxModel * 1.2f);
			gunshotMaxModel = (int)(gunshotMaxModel * 1.2f);
			RocketMaxModel = (int)(RocketMaxModel * 1.2f);
		}
		else if (!GroupCvsReader.instance.haveFriendly)
		{
			bulletMaxModel = (int)(bulletMaxModel * 0.7f);
			missileMaxModel = (int)(missileMaxModel * 0.8f);
			gunshotMaxModel = (int)(gunshotMaxModel * 0.7f);
			RocketMaxModel = (int)(RocketMaxModel * 0.7f);
		}

		//compute the model number due to ai can shoot
		string[] groundAIs = GroupCvsReader.instance.getGrounpTypeMessage().Split('|');
		int bullet = 0;
		int missile = 0;
		int gunshot = 0;
		int rocket = 0;
		for (int i = 0; i < groundAIs.Length; i++)
		{
			string[] data2 = groundAIs[i].Split(':');
			if (data2.Length == 2)
			{
				if (All_Powerful_Func.parseStrToInt(data2[0]) == 0)
				{
					bullet += All_Powerful_Func.parseStrToInt(data2[1]);
				}
				else if (All_Powerful_Func.parseStrToInt(data2[0]) == 1)
				{
					missile += All_Powerful_Func.parseStrToInt(data2[1]);
				}
				else if (All_Powerful_Func.parseStrToInt(data2[0]) == 2)
				{
					gunshot += All_Powerful_Func.parseStrToInt(data2[1]);
				}
				else if (All_Powerful_Func.parseStrToInt(data2[0]) == 3)
				{
					rocket += All_Powerful_Func.parseStrToInt(data2[1]);
				}
			}
		}

		// Adds to the inspector count. Example: 4 bullets add (int)(4 * 2.5) + 1 = 11. Even zero
		// enemies add 1.
		armamentModelList[WEAPON_MODEL_AI_BULLET].count += (int)(bullet * 2.5f) + 1;
		armamentModelList[WEAPON_MODEL_AI_MISSILE].count += (int)(missile * 2.5f) + 1;

		if (armamentModelList[WEAPON_MODEL_AI_BULLET].count >= bulletMaxModel)
			armamentModelList[WEAPON_MODEL_AI_BULLET].count = bulletMaxModel;
		if (armamentModelList[WEAPON_MODEL_AI_MISSILE].count >= missileMaxModel)
			armamentModelList[WEAPON_MODEL_AI_MISSILE].count = missileMaxModel;

		// With no such enemies the pool is set to 0, not 1. The rocket tally feeds the AI target
		// model pool.
		if (gunshot != 0)
		{
			armamentModelList[WEAPON_MODEL_AI_BALLISTIC].count += (int)(gunshot * 2.5f) + 1;
		}
		else
		{
			armamentModelList[WEAPON_MODEL_AI_BALLISTIC].count = 0;
		}
		if (armamentModelList[WEAPON_MODEL_AI_BALLISTIC].count >= gunshotMaxModel)
			armamentModelList[WEAPON_MODEL_AI_BALLISTIC].count = gunshotMaxModel;
		if (rocket != 0)
		{
			armamentModelList[WEAPON_MODEL_AI_TARGET].count += (int)(rocket * 2.5f) + 1;
		}
		else
		{
			armamentModelList[WEAPON_MODEL_AI_TARGET].count = 0;
		}
		if (armamentModelList[WEAPON_MODEL_AI_TARGET].count >= RocketMaxModel)
			armamentModelList[WEAPON_MODEL_AI_TARGET].count = RocketMaxModel;
		//5. weapon model
		string loadPara = DocFileData.planeLoadWeaponStr[DocFileData.choosePlaneIndex];
		if (GunshipGameData.isTeach)
		{
			loadPara = "101|201||404||";
		}
		groundAIs = loadPara.Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
		bool isBallisticOpen = false;
		bool isTrackOpen = false;
		bool isRocketOpen = false;
		for (int i = 0; i < groundAIs.Length; i++)
		{
			if (!groundAIs[i].Equals(string.Empty))
			{
				ArmamentPropertyCvsReader.ArmamentProperty wp = ArmamentPropertyCvsReader.instance.getWeaponProperty(All_Powerful_Func.parseStrToInt(groundAIs[i]));
				{
					// A slot counts when checkThisWeaponIsLocked is true for it, when the level
					// equals GIVE_PLANE_TRACKING_MISSILE, or in tutorial mode; setWeaponLevelInit
					// applies the same filter.
					if ((DocFileData.checkThisWeaponIsLocked(wp.arrayIndex) || GunshipGameData.level == GlobalDefineData.GIVE_PLANE_TRACKING_MISSILE || GunshipGameData.isTeach))
					{
						switch (wp.type) {

							case Armament.TYPE.bullet:
								//add the weapon equipped count
								int bulletCount = (int)(1100f / wp.speed / wp.intervalTime * wp.freCount * 2.5f);
								armamentModelList[WEAPON_MODEL_SELF_BULLET].count += bulletCount;
								break;
							case Armament.TYPE.missile:
								int missileCount = (int)(1100f / wp.speed / wp.intervalTime * wp.freCount * 2);
								armamentModelList[WEAPON_MODEL_SELF_MISSILE].count += missileCount;
								break;
							case Armament.TYPE.ballisticMissile:
								int ballisticCount = (int)(1100f / wp.speed / wp.intervalTime * wp.freCount * 2);
								armamentModelList[WEAPON_MODEL_BALLISTIC].count += ballisticCount;
								isBallisticOpen = true;
								break;
							case Armament.TYPE.targetMissile:
								int trackCount = (int)(1100f / wp.speed / wp.intervalTime * wp.freCount * 3.5f);
								armamentModelList[WEAPON_MODEL_TARGET].count += trackCount;
								isTrackOpen = true;
								break;
							case Armament.TYPE.rocket:
								int rocketCount = (int)(1100f / wp.speed / wp.intervalTime * wp.freCount * 2);
								armamentModelList[WEAPON_MODEL_ROCKET].count += rocketCount;
								isRocketOpen = true;
								break;

						}
					}
				}
			}
		}

		// These assignments override the inspector counts: two missile smoke copies for the two
		// mounts, one back-smoke copy, or none when the mobile layer turns them off.
		if (!SO_MobileLayer.checkMissileSmokeParticle()) armamentModelList[WEAPON_MODEL_MISSILE_SMOKE].count = 2;
		else armamentModelList[WEAPON_MODEL_MISSILE_SMOKE].count = 0;
		if (!SO_MobileLayer.checkSelfBulletClipParticle()) armamentModelList[WEAPON_MODEL_BULLET_BACK].count = 1;
		else armamentModelList[WEAPON_MODEL_BULLET_BACK].count = 0;

		// Shooter counts equal the self and AI model counts added together. Track missiles get 20%
		// more, e.g. 10 + 5 gives 18. Rockets use only the self rocket models.
		armamentList[WEAPON_BULLET].count = (int)((armamentModelList[WEAPON_MODEL_SELF_BULLET].count + armamentModelList[WEAPON_MODEL_AI_BULLET].count) * 1);
		armamentList[WEAPON_MISSILE].count = (int)((armamentModelList[WEAPON_MODEL_SELF_MISSILE].count + armamentModelList[WEAPON_MODEL_AI_MISSILE].count) * 1);
		armamentList[WEAPON_BALLISTIC].count = (int)((armamentModelList[WEAPON_MODEL_BALLISTIC].count + armamentModelList[WEAPON_MODEL_AI_BALLISTIC].count) * 1);
		armamentList[WEAPON_TRACK_MISSILE].count = (int)((armamentModelList[WEAPON_MODEL_TARGET].count + armamentModelList[WEAPON_MODEL_AI_TARGET].count) * 1.2f);
		armamentList[WEAPON_ROCKET].count = (int)(armamentModelList[WEAPON_MODEL_ROCKET].count * 1.2f);

		// Impact pools for unequipped line, target and rocket weapons are zeroed, so
		// weaponEffectInit builds none of them.
		if (!isBallisticOpen)
		{
			armamentParticleList[LINE_MISSILE_WATER].count = 0;
			armamentParticleList[LINE_MISSILE].count = 0;
		}
		if (!isTrackOpen)
		{
			armamentParticleList[TARGET_MISSILE_WATER].count = 0;
			armamentParticleList[TARGET_MISSILE].count = 0;
		}
		if (!isRocketOpen)
		{
			armamentParticleList[ROCKET_MISSILE_WATER].count = 0;
			armamentParticleList[ROCKET_MISSILE].count = 0;
		}

		//if you want another terrain, you need to change here(maybe change another map to support)
		if (All_Powerful_Func.checkHaveNoWater())
		{
			// All five water impact pools are zeroed, overriding the choices above.
			armamentParticleList[BULLET_WATER].count = 0;
			armamentParticleList[MISSILE_WATER].count = 0;
			armamentParticleList[LINE_MISSILE_WATER].count = 0;
			armamentParticleList[TARGET_MISSILE_WATER].count = 0;
			armamentParticleList[ROCKET_MISSILE_WATER].count = 0;
		}

		// For each pool with copies, one base clone serves as a template. Mobile tweaks are
		// applied to it, it is cloned count times under armamentPartParent, and then it is left
		// inactive at the scene root, outside the list.
		for (int i = 0; i < armamentModelList.Count; i++)
		{
			if (armamentModelList[i].count > 0)
			{
				GameObject newObj = Instantiate(armamentModelList[i].baseObj) as GameObject;
				switch (i)
				{
					case WEAPON_MODEL_AI_MISSILE:
					case WEAPON_MODEL_BALLISTIC:
					case WEAPON_MODEL_AI_BALLISTIC:
					case WEAPON_MODEL_TARGET:
					case WEAPON_MODEL_AI_TARGET:
					case WEAPON_MODEL_ROCKET:
						setWeaponMobileLayer(newObj, i);
						break;
				}
				//ai bullet
				if (i == WEAPON_MODEL_AI_BULLET)
				{
					setWeaponMobileLayer_aiBullet(newObj);
				}
				for (int j = 0; j < armamentModelList[i].count; j++)
				{
					GameObject newObj2 = null;
					newObj2 = Instantiate(newObj) as GameObject;
					newObj2.transform.parent = armamentPartParent;
					newObj2.name = newObj2.name + "_" + j;

					armamentModelList[i].listObj.Add(newObj2);
					newObj2.SetActiveRecursively(false);
				}
				newObj.SetActiveRecursively(false);
			}
		}

		//init the weapon shooter, because the weapon shooter init is according to the weapon model
		//so weapon shooter init need to after the weapon model
		for (int i = 0; i < armamentList.Count; i++)
		{
			// The component added depends on the list position, so armamentList must hold exactly
			// the five types in WEAPON_* order.
			for (int j = 0; j < armamentList[i].count; j++)
			{
				GameObject newObj = Instantiate(armamentList[i].baseObj) as GameObject;
				newObj.transform.parent = armamentPartParent;
				newObj.name = newObj.name + "_" + j;
				Armament weapon = null;
				switch (i)
				{
					case 0:
						weapon = (Pill)newObj.AddComponent(typeof(Pill));
						break;
					case 1:
						weapon = (Dejectile)newObj.AddComponent(typeof(Dejectile));
						break;
					case 3:
						weapon = (TrackDejectile)newObj.AddComponent(typeof(TrackDejectile));
						break;
					case 4:
						weapon = (Roquette)newObj.AddComponent(typeof(Roquette));
						break;
					case 2:
						weapon = (BallisticDejectile)newObj.AddComponent(typeof(BallisticDejectile));
						break;
				}
				// init runs on every shooter before it is stored and deactivated.
				weapon.init(controler);
				armamentList[i].listObj.Add(weapon);
				newObj.SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Zeroes the big smoke pools when the mobile layer drops them. It then builds every particle
	/// pool from a tweaked template, as weaponTypeInit does for models, and then creates all 50
	/// emitters.
	/// </summary>
	public void weaponEffectInit()
	{
		//destroy the particle type
		if (SO_MobileLayer.checkBigMissileSmokeParticle())
		{
			armamentParticleList[BIG_MISSILE_SMOKE].count = 0;		//count in 3D
			armamentParticleList[MAX_BIG_MISSILE_SMOKE].count = 0;      //count in 2D
		}
		for (int i = 0; i < armamentParticleList.Count; i++)
		{
			if (armamentParticleList[i].count > 0)
			{
				GameObject newObj = Instantiate(armamentParticleList[i].baseObj) as GameObject;
				//check the mobile layer to whether to change some thing
				setPartilceObjDueToMobileLayer(newObj, i);

				// Copies are not renamed, so every copy in one pool has the same name.
				for (int j = 0; j < armamentParticleList[i].count; j++)
				{
					GameObject newObj2 = Instantiate(newObj) as GameObject;
					newObj2.transform.parent = armamentImpactParent;
					armamentParticleList[i].listObj.Add(newObj2);
					newObj2.SetActiveRecursively(false);
				}
				newObj.SetActiveRecursively(false);
			}
		}

		// The emitters are built whatever the mobile layer says, because every effect method
		// indexes the array without a check.
		for (int i = 0; i < WEAPON_EFFECT_SHOT_ARRAY_COUNT; i++)
		{
			GameObject newEffect = Instantiate(armamentImpactObj) as GameObject;
			armamentImpactArray[i] = newEffect.GetComponent<ArmamentImpact>();
			newEffect.name = "weaponEffectEmit" + i;
			newEffect.transform.parent = armamentImpactEmitParent;

		}
	}

	/// <summary>
	/// Level is 0..6 here: it is divided by 6 and indexes seven-entry arrays. shinePanel is
	/// required, while smoke and splash may be missing. Example: level 3 with a linear curve gives
	/// a shine speed of 9.25 and a size of 32.5.
	/// </summary>
	public void setLineMissileParticle(int level)
	{
		for (int i = 0; i < armamentParticleList[LINE_MISSILE].listObj.Count; i++)
		{
			LineDejectileParticleUnit trySplash = armamentParticleList[LINE_MISSILE].listObj[i].GetComponent<LineDejectileParticleUnit>();
			GameObject shinePanel = trySplash.shinePanel;
			GameObject smoke = trySplash.smoke;
			GameObject splash = trySplash.splash;

			float x = levelPercentCurve.Evaluate((float)level / 6);
			float min = 8.5f;
			float max = 10;
			float key = (max - min) * x + min;
			shinePanel.transform.particleSystem.startSpeed = key;
			min = 25;
			max = 40;
			key = (max - min) * x + min;
			shinePanel.transform.particleSystem.startSize = key;
			shinePanel.transform.particleSystem.renderer.sharedMaterial = lineMissileShinePanelMaterial[level];

			if (smoke != null)
			{
				min = 5.75f;
				max = 8;
				key = (max - min) * x + min;
				smoke.transform.particleSystem.startSpeed = key;
				min = 22;
				max = 40;
				key = (max - min) * x + min;
				smoke.transform.particleSystem.startSize = key;
			}
			if (splash != null)
			{
				min = 25;
				max = 40;
				key = (max - min) * x + min;
				splash.transform.particleSystem.startSpeed = key;
				min = 1.2f;
				max = 1.8f;
				key = (max - min) * x + min;
				splash.transform.particleSystem.startSize = key;
				splash.transform.particleSystem.renderer.sharedMaterial = lineMissileSplashMaterial[level];
			}
		}
		// Also matches the replacement panel from setWeaponMobileLayer, because that panel keeps
		// its "panel" name.
		for (int i = 0; i < armamentModelList[WEAPON_MODEL_BALLISTIC].listObj.Count; i++)
		{
			GameObject trySplash = armamentModelList[WEAPON_MODEL_BALLISTIC].listObj[i];
			for (int j = 0; j < trySplash.transform.childCount; j++)
			{
				Transform thisT = trySplash.transform.GetChild(j);
				if (thisT.name.ToLower().Contains("panel"))
				{
					thisT.gameObject.renderer.sharedMaterial = lineMissileSelfMaterial[level];
				}
			}
		}
	}
	/// <summary>
	/// Level is 0..5. shinePanel and fire are required; addFire may have been removed by the mobile
	/// layer. Example: level 5 gives x = curve(1), with a shine scale of 70 if the curve ends at 1.
	/// </summary>
	public void setTargetMissileParticle(int level)
	{
		for (int i = 0; i < armamentParticleList[TARGET_MISSILE].listObj.Count; i++)
		{
			TraceDejectileParticleUnit trySplash = armamentParticleList[TARGET_MISSILE].listObj[i].GetComponent<TraceDejectileParticleUnit>();
			GameObject fire = trySplash.fire;
			GameObject addfire = trySplash.addFire;
			GameObject shine = trySplash.shinePanel;

			float x = levelPercentCurve.Evaluate((float)level / 5);
			float min = 40;
			float max = 70;
			float key = (max - min) * x + min;
			shine.transform.localScale = new Vector3(key, key, key);
			shine.renderer.sharedMaterial = targetShineMaterial[level];

			min = 2;
			max = 3.5f;
			key = (max - min) * x + min;
			fire.transform.particleSystem.startLifetime = key;
			min = 20;
			max = 30;
			key = (max - min) * x + min;
			fire.transform.particleSystem.startSize = key;
			fire.transform.particleSystem.renderer.sharedMaterial = targetMissileFireMaterial[level];
			if (addfire != null)
			{
				min = 2;
				max = 3.5f;
				key = (max - min) * x + min;
				addfire.transform.particleSystem.startLifetime = key;
				min = 20;
				max = 30;
				key = (max - min) * x + min;
				addfire.transform.particleSystem.startSize = key;
				addfire.transform.particleSystem.renderer.sharedMaterial = targetMissileAddFireMaterial[level];
			}

		}
		for (int i = 0; i < armamentModelList[WEAPON_MODEL_TARGET].listObj.Count; i++)
		{
			GameObject trySplash = armamentModelList[WEAPON_MODEL_TARGET].listObj[i];
			for (int j = 0; j < trySplash.transform.childCount; j++)
			{
				Transform thisT = trySplash.transform.GetChild(j);
				if (thisT.name.ToLower().Contains("panel"))
				{
					thisT.gameObject.renderer.sharedMaterial = targetMissileSelfMaterial[level];
				}
			}
		}
	}

	/// <summary>
	/// Level is 0..4. All four parts are used without null checks, so each copy must have circle,
	/// smoke, splash and fire set.
	/// </summary>
	public void setRocketMissileParticle(int level)
	{
		for (int i = 0; i < armamentParticleList[ROCKET_MISSILE].listObj.Count; i++)
		{
			RoquetteDejectileParticleUnit trySplash = armamentParticleList[ROCKET_MISSILE].listObj[i].GetComponent<RoquetteDejectileParticleUnit>();
			GameObject circle = trySplash.circle;
			GameObject smoke = trySplash.smoke;
			GameObject splash = trySplash.splash;
			GameObject fire = trySplash.fire;

			float x = levelPercentCurve.Evaluate((float)level / 4);
			float min = 25;
			float max = 35;
			float key = (max - min) * x + min;
			fire.transform.particleSystem.startSpeed = key;
			min = 30;
			max = 40;
			key = (max - min) * x + min;
			fire.transform.particleSystem.startSize = key;
			fire.transform.particleSystem.renderer.sharedMaterial = rocketMissileFireMaterial[level];


			min = 28;
			max = 42;
			key = (max - min) * x + min;
			smoke.transform.particleSystem.startSize = key;

			min = 25;
			max = 45;
			key = (max - min) * x + min;
			splash.transform.particleSystem.startSpeed = key;
			min = 2;
			max = 2.8f;
			key = (max - min) * x + min;
			splash.transform.particleSystem.startSize = key;
			splash.transform.particleSystem.renderer.sharedMaterial = rocketMissileSplashMaterial[level];

			min = 45;
			max = 65;
			key = (max - min) * x + min;
			circle.transform.particleSystem.startSize = key;
			circle.transform.particleSystem.renderer.sharedMaterial = rocketMissileCircleMaterial[level];

		}
		for (int i = 0; i < armamentModelList[WEAPON_MODEL_ROCKET].listObj.Count; i++)
		{
			GameObject trySplash = armamentModelList[WEAPON_MODEL_ROCKET].listObj[i];
			for (int j = 0; j < trySplash.transform.childCount; j++)
			{
				Transform thisT = trySplash.transform.GetChild(j);
				if (thisT.name.ToLower().Contains("panel"))
				{
					thisT.gameObject.renderer.sharedMaterial = rocketMissileSelfMaterial[level];
				}
			}
		}
	}

	/// <summary>
	/// The circle is the child named "waterparticle" and must exist. shu is "waterbottom", which
	/// the mobile layer may delete. Only the particle ranges are enlarged for mobile, not the
	/// bottom's scale.
	/// </summary>
	public void setBulletWaterParticle(int level)
	{
		for (int i = 0; i < armamentParticleList[BULLET_WATER].listObj.Count; i++)
		{
			GameObject tryS = armamentParticleList[BULLET_WATER].listObj[i];
			GameObject shu = null;
			GameObject circle = null;
			for (int m = 0; m < tryS.transform.childCount; m++)
			{
				if (tryS.transform.GetChild(m).name.ToLower().Contains("waterparticle")) circle = tryS.transform.GetChild(m).gameObject;
				if (tryS.transform.GetChild(m).name.ToLower().Contains("waterbottom")) shu = tryS.transform.GetChild(m).gameObject;
			}


			float x = (float)level / 8;						//level has 0~8
			x = levelPercentCurve.Evaluate(x);
			float min = 10;
			float max = 17;
			float key = (max - min) * x + min;
			if (shu != null) shu.transform.localScale = new Vector3(key, key, key);
			min = 6;
			max = 10;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			key = (max - min) * x + min;
			circle.transform.particleSystem.startSize = key;
			min = 7;
			max = 13;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			key = (max - min) * x + min;
			circle.transform.particleSystem.startSpeed = key;
		}
	}

	/// <summary>
	/// Same shape as the missile water setter, with level 0..6 and larger ranges.
	/// </summary>
	public void setLineMissileWaterParticle(int level)
	{
		for (int i = 0; i < armamentParticleList[LINE_MISSILE_WATER].listObj.Count; i++)
		{
			DejectileWaterParticleUnit tryS = armamentParticleList[LINE_MISSILE_WATER].listObj[i].GetComponent<DejectileWaterParticleUnit>();
			GameObject shu = tryS.shu;
			GameObject circle = tryS.circle;
			GameObject middle = tryS.middle;

			float x = (float)level / 6;						//level has 0~6
			x = levelPercentCurve.Evaluate(x);
			float min = 25;
			float max = 45;
			float key = (max - min) * x + min;
			if (circle != null) circle.transform.localScale = new Vector3(key, key, key);
			if (shu != null)
			{
				min = 13;
				max = 22;
				key = (max - min) * x + min;
				shu.transform.localScale = new Vector3(key, key, key);
			}
			min = 18;
			max = 34;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			key = (max - min) * x + min;
			middle.transform.particleSystem.startSpeed = key;
			min = 15;
			max = 25;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			key = (max - min) * x + min;
			middle.transform.particleSystem.startSize = key;
		}
	}

	/// <summary>
	/// Level 0..4 with the largest ranges of the water setters; for example, middle startSize runs
	/// 25..38.
	/// </summary>
	public void setRocketMissileWaterParticle(int level)
	{
		for (int i = 0; i < armamentParticleList[ROCKET_MISSILE_WATER].listObj.Count; i++)
		{
			DejectileWaterParticleUnit tryS = armamentParticleList[ROCKET_MISSILE_WATER].listObj[i].GetComponent<DejectileWaterParticleUnit>();
			GameObject shu = tryS.shu;
			GameObject circle = tryS.circle;
			GameObject middle = tryS.middle;

			float x = (float)level / 4;						//level has 0~4
			x = levelPercentCurve.Evaluate(x);
			float min = 60;
			float max = 80;
			float key = (max - min) * x + min;
			if (circle != null) circle.transform.localScale = new Vector3(key, key, key);
			if (shu != null)
			{
				min = 35;
				max = 50;
				key = (max - min) * x + min;
				shu.transform.localScale = new Vector3(key, key, key);
			}
			min = 30;
			max = 50;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			key = (max - min) * x + min;
			middle.transform.particleSystem.startSpeed = key;
			min = 25;
			max = 38;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			key = (max - min) * x + min;
			middle.transform.particleSystem.startSize = key;
		}
	}
	/// <summary>
	/// Level 0..5; circle and shu are optional, and middle is required.
	/// </summary>
	public void setTargetMissileWaterParticle(int level)
	{
		for (int i = 0; i < armamentParticleList[TARGET_MISSILE_WATER].listObj.Count; i++)
		{
			DejectileWaterParticleUnit tryS = armamentParticleList[TARGET_MISSILE_WATER].listObj[i].GetComponent<DejectileWaterParticleUnit>();
			GameObject shu = tryS.shu;
			GameObject circle = tryS.circle;
			GameObject middle = tryS.middle;

			float x = (float)level / 5;                     //level has 0~5
			x = levelPercentCurve.Evaluate(x);
			float min = 30;
			float max = 50;
			float key = (max - min) * x + min;
			if (circle != null) circle.transform.localScale = new Vector3(key, key, key);
			if (shu != null)
			{
				min = 16;
				max = 22;
				key = (max - min) * x + min;
				shu.transform.localScale = new Vector3(key, key, key);
			}
			min = 22;
			max = 40;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			key = (max - min) * x + min;
			middle.transform.particleSystem.startSpeed = key;
			min = 18;
			max = 30;
			if (SO_MobileLayer.checkParticleChangeBigger()) { max *= PARTICLE_SMALL_SCALE; min *= PARTICLE_SMALL_SCALE; }
			key = (max - min) * x + min;
			middle.transform.particleSystem.startSize = key;
		}
	}

#region Level bullet
	//============= 1) set hope level
	public void setWeaponLevelInit()
	{
		// setTheWeapon
		int levelMid = 0;
		// Walks the loadout with the same filter as weaponTypeInit, so it only styles pools that
		// were built. The level comes from the slot's id: 101 - 100 - 1 = 0, and 109 gives 8.
		// Ballistic ids subtract 303, target ids 404 and rocket ids 505. With two slots of one
		// type, the later slot's level wins.
		string loadPara = DocFileData.planeLoadWeaponStr[DocFileData.choosePlaneIndex];
		if (GunshipGameData.isTeach)
		{
			loadPara = "101|201||404||";
		}
		string[] groundAIs = loadPara.Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
		for (int i = 0; i < groundAIs.Length; i++)
		{
			if (!groundAIs[i].Equals(string.Empty))
			{
				ArmamentPropertyCvsReader.ArmamentProperty wp = ArmamentPropertyCvsReader.instance.getWeaponProperty(All_Powerful_Func.parseStrToInt(groundAIs[i]));
				{
					if ((DocFileData.checkThisWeaponIsLocked(wp.arrayIndex) || GunshipGameData.level == GlobalDefineData.GIVE_PLANE_TRACKING_MISSILE || GunshipGameData.isTeach))
					{
						switch (wp.type)
						{
							case Armament.TYPE.bullet:
								levelMid = All_Powerful_Func.parseStrToInt(groundAIs[i]) - 100 - 1;
								setBulletGroundParticle(levelMid);
								setBulletGoldParticle(levelMid);
								setBulletWaterParticle(levelMid);
								break;
							case Armament.TYPE.missile:
								levelMid = All_Powerful_Func.parseStrToInt(groundAIs[i]) - 200 - 1;
								setMissileParticle(levelMid);
								setMissileWaterParticle(levelMid);
								break;
							case Armament.TYPE.ballisticMissile:
								levelMid = All_Powerful_Func.parseStrToInt(groundAIs[i]) - 300 - 3;
								setLineMissileParticle(levelMid);
								setLineMissileWaterParticle(levelMid);
								break;
							case Armament.TYPE.targetMissile:
								levelMid = All_Powerful_Func.parseStrToInt(groundAIs[i]) - 400 - 4;
								// Tutorial mode forces target missile level 0 whatever the id.
								if (GunshipGameData.isTeach) levelMid = 0;
								setTargetMissileParticle(levelMid);
								setTargetMissileWaterParticle(levelMid);
								break;
							case Armament.TYPE.rocket:
								levelMid = All_Powerful_Func.parseStrToInt(groundAIs[i]) - 500 - 5;
								setRocketMissileParticle(levelMid);
								setRocketMissileWaterParticle(levelMid);
								break;
						}
					}
				}
			}
		}
	}

#endregion

}
