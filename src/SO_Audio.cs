/*
 * Plays every UI and in-game sound effect through a fixed set of AudioSource-carrying objects,
 * chosen by an AUDIO_TYPE value, and keeps the plane-swing loop's volume and pitch in step with
 * gameplay. Callers reach it through the static instance set in Awake and use the play overloads.
 * Distance-based sounds get their volume from getAudio. Repeated explosions alternate between two
 * sources of a kind, gated by a minimum interval. Every play path, and the swing fade driven from
 * Update, stays silent while DocFileData.sound is at or below 0.05. Several sound types share one
 * source, so a later request replaces whatever clip that source was playing.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// Each GameObject field below must carry an AudioSource reached through the legacy .audio
/// accessor, and each AudioClip field must be assigned in the Inspector; a missing one only fails
/// when its case is played.
/// </summary>
public class SO_Audio : MonoBehaviour
{
	//枚举列表
	public enum AUDIO_TYPE
	{
		//NGUI
		NGUI_BACKGROUND,
		/// <summary>
		/// Only the values handled by a case in play or stop do anything; NGUI_BACKGROUND,
		/// SLOT_LOOP and GAMING_WEAPON_CROSS have no case in either and are silently ignored.
		/// </summary>
		BUTTON_ONE,
		BUTTON_TWO,
		BUTTON_THREE,
		BUTTON_FOUR,
		BUTTON_FIVE,
		NUMBER_CHANGE,
		ADD_COIN,
		ADD_DIAMOND,
		COINS_BOUNDS,
		NOTIFY_ACH_DAILY,
		PIECE_GET,
		WEAPON_LEVEL_UP,
		PLANE_BUY,
		WEAPON_EQUIP,
		BOUNDS_RECIVE,
		SLOT,
		SLOT_LOOP,
		PLANE_SWING_SMALL,
		PLANE_SWING_BIG,
		//游戏中
		GAMING_BULLET_NO_CLIP,
		GAMING_MISSION_NO_CLIP,
		GAMING_COUNT_DOWN,
		GAMING_BULLET_SHOT,
		GAMING_BULLET_SHOT_STOP,
		GAMING_MISSILE_SHOT,
		GAMING_LINE_MISSILE_SHOT,
		GAMING_ROCKET_SHOT,
		GAMING_TARGET_SHOT,
		GAMING_WEAPON_CROSS,
		GAMING_BULLET_SELF_EXPLOSION,
		GAMING_MISSILE_EXPLOSION,
		GAMING_LINE_MISSILE_EXPLOSION,
		GAMING_TARGET_EXPLOSION,
		GAMING_ROCKET_EXPLOSION,
		GAMING_SMALL_BUILDING_EXPLOSION,
		GAMING_BIG_BUILDING_EXPLOSION,
		GAMING_WATER_SMALL_EXPLOSION,
		GAMING_WATER_BIG_EXPLOSION,
		GAMING_TANK_EXPLOSION,
		GAMING_SHIP_EXPLOSION,
		GAMING_SUCC,
		GAMING_FAIL,
		GAMING_STAR,
		GAMING_ITEM_GET
	}
	//预设体，用于播放音效及背景音乐
	[FormerlySerializedAs("NGUI_BACKGROUND")]
	public GameObject UI_BACKGROUND;
	/// <summary>
	/// The attribute lets serialized data saved under the name in parentheses load into the field
	/// that follows, so renaming these fields again needs the same treatment to keep their
	/// Inspector assignments.
	/// </summary>
	[FormerlySerializedAs("NGUI_ONE")]
	public GameObject UI_ONE;
	[FormerlySerializedAs("NGUI_TWO")]
	public GameObject UI_TWO;
	[FormerlySerializedAs("NGUI_THREE")]
	public GameObject UI_THREE;
	[FormerlySerializedAs("NGUI_NUMBER_CHANGE")]
	public GameObject UI_NUMBER_CHANGE;
	[FormerlySerializedAs("NGUI_NOTIFY")]
	public GameObject UI_NOTIFY;
	[FormerlySerializedAs("NGUI_OTHER_ONE")]
	public GameObject UI_OTHER_ONE;
	[FormerlySerializedAs("NGUI_OTHER_TWO")]
	public GameObject UI_OTHER_TWO;
	[FormerlySerializedAs("GAMING_BULLET")]
	public GameObject GAME_BULLET;
	[FormerlySerializedAs("GAMING_MISSILE")]
	public GameObject GAME_MISSILE;
	[FormerlySerializedAs("GAMING_LINE_MISSILE")]
	public GameObject GAME_LINE_MISSILE;
	[FormerlySerializedAs("GAMING_TARGET")]
	public GameObject GAME_TARGET;
	[FormerlySerializedAs("GAMING_ROCKET")]
	public GameObject GAME_ROCKET;
	[FormerlySerializedAs("GAMING_BULLET_EXPLOSION")]
	public GameObject GAME_BULLET_EXPLOSION;
	[FormerlySerializedAs("GAMING_BULLET_EXPLOSION_TWO")]
	public GameObject GAME_BULLET_EXPLOSION_TWO;
	[FormerlySerializedAs("GAMING_MISSILE_EXPLOSION")]
	public GameObject GAME_MISSILE_EXPLOSION;
	[FormerlySerializedAs("GAMING_MISSILE_EXPLOSION_TWO")]
	public GameObject GAME_MISSILE_EXPLOSION_TWO;
	[FormerlySerializedAs("GAMING_LINE_MISSILE_EXPLOSION")]
	public GameObject GAME_LINE_MISSILE_EXPLOSION;
	[FormerlySerializedAs("GAMING_TARGET_MISSILE_EXPLOSION")]
	public GameObject GAME_TARGET_MISSILE_EXPLOSION;
	[FormerlySerializedAs("GAMING_ROCKET_MISSILE_EXPLOSION")]
	public GameObject GAME_ROCKET_MISSILE_EXPLOSION;
	[FormerlySerializedAs("GAMING_BUILDING_SMALL_EXPLOSION")]
	public GameObject GAME_BUILDING_SMALL_EXPLOSION;
	[FormerlySerializedAs("GAMING_BUILDING_SMALL_EXPLOSION_TWO")]
	public GameObject GAME_BUILDING_SMALL_EXPLOSION_TWO;
	[FormerlySerializedAs("GAMING_BUILDING_BIG_EXPLOSION")]
	public GameObject GAME_BUILDING_BIG_EXPLOSION;
	[FormerlySerializedAs("GAMING_BUILDING_BIG_EXPLOSION_TWO")]
	public GameObject GAME_BUILDING_BIG_EXPLOSION_TWO;
	[FormerlySerializedAs("GAMING_TANK_EXPLOSION")]
	public GameObject GAME_TANK_EXPLOSION;
	[FormerlySerializedAs("GAMING_TANK_EXPLOSION_TWO")]
	public GameObject GAME_TANK_EXPLOSION_TWO;
	[FormerlySerializedAs("GAMING_SHIP_EXPLOSION")]
	public GameObject GAME_SHIP_EXPLOSION;
	[FormerlySerializedAs("GAMING_SHIP_EXPLOSION_TWO")]
	public GameObject GAME_SHIP_EXPLOSION_TWO;
	[FormerlySerializedAs("GAMING_WATER_SMALL_EXPLOSION")]
	public GameObject GAME_WATER_SMALL_EXPLOSION;
	[FormerlySerializedAs("GAMING_WATER_SMALL_EXPLOSION_TWO")]
	public GameObject GAME_WATER_SMALL_EXPLOSION_TWO;
	[FormerlySerializedAs("GAMING_WATER_BIG_EXPLOSION")]
	public GameObject GAME_WATER_BIG_EXPLOSION;
	[FormerlySerializedAs("GAMING_WATER_BIG_EXPLOSION_TWO")]
	public GameObject GAME_WATER_BIG_EXPLOSION_TWO;
	[FormerlySerializedAs("GAMING_OTHER_ONE")]
	public GameObject GAME_OTHER_ONE;
	[FormerlySerializedAs("GAMING_OTHER_TWO")]
	public GameObject GAME_OTHER_TWO;
	[FormerlySerializedAs("PLANE_SWING")]
	public GameObject WARPLANE_SWING;
	//音效引用
	//NGUI
	public AudioClip nguiBackground;
	/// <summary>
	/// Clips handed to the UI sources; ADD_COIN, ADD_DIAMOND and COINS_BOUNDS all go through
	/// UI_OTHER_TWO, so one cuts off another.
	/// </summary>
	public AudioClip buttonOne;
	public AudioClip buttonTwo;
	public AudioClip buttonThree;
	public AudioClip buttonFour;
	public AudioClip buttonFive;
	public AudioClip numberChange;
	public AudioClip addDiamond;
	public AudioClip addCoin;
	public AudioClip notifyAchDaily;
	public AudioClip pieceGet;
	public AudioClip boundsCoin;
	public AudioClip boundsRecive;
	public AudioClip weaponLevelUp;
	public AudioClip planeBuy;
	public AudioClip weaponEquip;
	public AudioClip slot;
	public AudioClip planeSwingSmall;
	public AudioClip planeSwingBig;
	//游戏中
	public AudioClip gamingCountDown;
	/// <summary>
	/// In-game clips. The explosion clips are reused on both sources of their pair, so one clip can
	/// sound twice at once.
	/// </summary>
	public AudioClip gamingBulletDeep;
	public AudioClip gamingMissileLight;
	public AudioClip gamingLineMissile;
	public AudioClip gamingRocket;
	public AudioClip gamingTarget;
	public AudioClip gamingBulletNoClip;
	public AudioClip gamingMissileNoClip;
	public AudioClip gamingMissileExplosion;
	public AudioClip gamingLineMissileExplosion;
	public AudioClip gamingTargetExplosion;
	public AudioClip gamingRocketExplosion;
	public AudioClip gamingSmallBuildingExplosion;
	public AudioClip gamingBigBuildingExplosion;
	public AudioClip gamingWaterSmallExplosion;
	public AudioClip gamingWaterBigExplosion;
	public AudioClip gamingTankExplosion;
	public AudioClip gamingShipExplosion;
	public AudioClip gamingSucc;
	public AudioClip gamingFail;
	public AudioClip gamingStar;
	public AudioClip gamingItemGet;
	/// <summary>
	/// Exactly five entries are expected, because bullet explosions pick one with Random.Range(0,
	/// 5), which yields an index from 0 to 4.
	/// </summary>
	public AudioClip[] gamingBulletExplosion = new AudioClip[5];
	//最小距离
	private const float EXPLOSION_MIN_DISTANCE = 400f;
	//最大距离
	private const float EXPLOSION_MAX_DISTANCE = 1200f;
	//爆炸最小时间间隔
	private const float EXPLOSION_INTERVAL_MIN = 0.1f;
	//计数时间
	private float bulletStartTime, bulletStartTimeOne, bulletStartTimeTwo;
	//音效之间最大最小值
	private float buildOneMax = 0.8f;
	/// <summary>
	/// Each Min/Max pair is passed to getAudio: Max is the volume factor at 400 units or closer and
	/// Min the factor just short of 1200; for example, missileMin 0.2 and missileMax 1 give 0.6 at
	/// 800 units. bulletWaterMin defaults to 0, so distant water hits fade toward silence.
	/// </summary>
	private float buildOneMin = 0.2f;
	private float buildTwoMax = 0.8f;
	private float buildTwoMin = 0.2f;
	private float bulletWaterMin;
	private float bulletWaterMax = 0.5f;
	private float lineMissileMax = 1f;
	private float lineMissileMin = 0.3f;
	private float missileMax = 1f;
	private float missileMin = 0.2f;
	private float missileWaterMax = 1f;
	private float missileWaterMin = 0.2f;
	private float rocketMax = 1f;
	private float rocketMin = 0.3f;
	private float shipMax = 1f;
	private float shipMin = 0.2f;
	private float tankMax = 1f;
	private float tankMin = 0.2f;
	private float targetMissileMax = 1f;
	private float targetMissileMin = 0.3f;
	//控制爆炸音效停止的变量，保证两个音效之间的最小间隔
	private float buildOneStartTimeOne, buildOneStartTimeTwo;
	/// <summary>
	/// Time.time stamps for when the first (One) or second (Two) source of each explosion pair last
	/// started; a source may only start once the other's stamp is at least EXPLOSION_INTERVAL_MIN
	/// old.
	/// </summary>
	private float buildTwoStartTimeOne, buildTwoStartTimeTwo;
	private float bulletWaterStartTimeOne, bulletWaterStartTimeTwo;
	private float missileStartTimeOne, missileStartTimeTwo;
	private float missileWaterStartTimeOne, missileWaterStartTimeTwo;
	private float tankStartTimeOne, tankStartTimeTwo;
	private float shipStartTimeOne, shipStartTimeTwo;
	//爆炸是否第一次计数
	private bool isBuildOneFirst = true;
	/// <summary>
	/// Selects which source of a pair the next explosion uses. Most kinds use the first source when
	/// the flag is true, but the missile pair tests it the opposite way round. A request that comes
	/// too early leaves the flag unchanged.
	/// </summary>
	private bool isBuildTwoFirst = true;
	private bool isBulletFirst = true;
	private bool isBulletWaterFirst = true;
	private bool isMissileFirst = true;
	private bool isMissileWaterFirst = true;
	private bool isShipFirst = true;
	private bool isTankFirst = true;
	//用于飞机音效动态调节
	private float planeSwingAllTime;
	/// <summary>
	/// Fade state for the swing loop: planeSwingAudio is the last target volume, while Start, End,
	/// StartTime and AllTime describe the running fade that updatePlaneSwing reads. planeOrgPitch
	/// is the pitch recorded at the last swing Play, and isAdd is the pitch state last applied.
	/// </summary>
	private float planeSwingAudio;
	private float planeSwingEnd;
	private float planeSwingStart;
	private float planeSwingStartTime;
	private bool isPlaneSwingUpdate;
	private float planeOrgPitch;
	private bool isAdd;
	//停止播放
	private bool isBulletStop;
	//获取音响实例
	public static SO_Audio instance;

	/// <summary>
	/// Each Awake overwrites the static instance, so with several copies in a scene, callers reach
	/// the most recently awakened one.
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Maps a distance to a volume. Distances up to 400 give maxAduio, the value falls in a
	/// straight line toward minAudio as the distance nears 1200, and the result is multiplied by
	/// the sound setting. Example: minAudio 0.3, maxAduio 1, dis 600, scale 0.8 gives (0.3 - 1) *
	/// 200 / 800 + 1 = 0.825, times 0.8 = 0.66.
	/// </summary>
	private float getAudio(float minAudio, float maxAduio, float dis, float scale)
	{
		// A sound setting at or below 0.05 is treated as muted, matching the gate used by every
		// play method.
		if (scale <= 0.05f)
		{
			return 0;
		}
		// At 1200 or beyond the sound is fully silent rather than held at minAudio.
		if (dis >= EXPLOSION_MAX_DISTANCE)
		{
			return 0;
		}
		// Clamping keeps the interpolation from rising past maxAduio for very close explosions.
		if (dis <= EXPLOSION_MIN_DISTANCE)
		{
			dis = EXPLOSION_MIN_DISTANCE;
		}
		float audio = 0;
		audio = (minAudio - maxAduio) * (dis - EXPLOSION_MIN_DISTANCE) / (EXPLOSION_MAX_DISTANCE - EXPLOSION_MIN_DISTANCE) + maxAduio;
		return audio * scale;
	}

	//延时关头子弹
	public void invokePillStop()
	{
		// Scheduled by stop(GAMING_BULLET_SHOT) through Invoke. If a new shot has started in the
		// meantime, isBulletStop was reset to false, so the scheduled call leaves the new sound
		// playing.
		if (isBulletStop)
		{
			GAME_BULLET.audio.Stop();
		}
	}

	//播放飞机转弯开始音效
	public void warplaneStartSwing()
	{
		// The literal 0 is an int, so this call goes to the int overload, which holds the swing
		// cases.
		if (DocFileData.sound > 0.05f)
		{
			play(AUDIO_TYPE.PLANE_SWING_BIG, 0);
		}
	}

	//播放对应音效
	public void play(AUDIO_TYPE type)
	{
		// The 1f is a distance that getAudio clamps to 400, so distance-scaled sounds play at full
		// strength. The call binds to the float overload, so the int overload's cases (plane swing
		// and countdown) do nothing when called this way.
		play(type, 1f);
	}

	/// <summary>
	/// Handles the sounds that must be requested with an int argument; the index value does not
	/// affect the result.
	/// </summary>
	public void play(AUDIO_TYPE type, int index)
	{
		if (DocFileData.sound > 0.05f)
		{
			switch (type)
			{
			case AUDIO_TYPE.PLANE_SWING_SMALL:
				WARPLANE_SWING.audio.volume = DocFileData.sound;
				WARPLANE_SWING.audio.clip = planeSwingSmall;
				WARPLANE_SWING.audio.Play();
				// The pitch is read after Play so setPlaneSwingPitch can raise it by 0.15 from
				// this value and restore it later.
				planeOrgPitch = WARPLANE_SWING.audio.pitch;
				break;
			case AUDIO_TYPE.PLANE_SWING_BIG:
				WARPLANE_SWING.audio.volume = DocFileData.sound;
				WARPLANE_SWING.audio.clip = planeSwingBig;
				WARPLANE_SWING.audio.Play();
				planeOrgPitch = WARPLANE_SWING.audio.pitch;
				break;
			case AUDIO_TYPE.GAMING_COUNT_DOWN:
				GAME_OTHER_ONE.audio.volume = DocFileData.sound;
				GAME_OTHER_ONE.audio.clip = gamingCountDown;
				GAME_OTHER_ONE.audio.Play();
				break;
			}
		}
	}

	//根据距离播放音效
	public void play(AUDIO_TYPE type, float dis)
	{
		// Any sound setting at or below 0.05 skips the whole switch, including the explosion
		// bookkeeping, so the alternation flags and time stamps do not advance while muted.
		if (DocFileData.sound > 0.05f)
		{
			switch (type)
			{
			case AUDIO_TYPE.BUTTON_ONE:
				UI_ONE.audio.volume = DocFileData.sound;
				UI_ONE.audio.clip = buttonOne;
				UI_ONE.audio.Play();
				break;
			case AUDIO_TYPE.BUTTON_TWO:
				// This button plays at 80% of the sound setting, unlike the others.
				UI_TWO.audio.volume = DocFileData.sound * 0.8f;
				UI_TWO.audio.clip = buttonTwo;
				UI_TWO.audio.Play();
				break;
			case AUDIO_TYPE.BUTTON_THREE:
				UI_THREE.audio.volume = DocFileData.sound;
				UI_THREE.audio.clip = buttonThree;
				UI_THREE.audio.Play();
				break;
			case AUDIO_TYPE.BUTTON_FOUR:
				UI_THREE.audio.volume = DocFileData.sound;
				UI_THREE.audio.clip = buttonFour;
				UI_THREE.audio.Play();
				break;
			case AUDIO_TYPE.BUTTON_FIVE:
				UI_TWO.audio.volume = DocFileData.sound;
				UI_TWO.audio.clip = buttonFive;
				UI_TWO.audio.Play();
				break;
			case AUDIO_TYPE.NUMBER_CHANGE:
				UI_NUMBER_CHANGE.audio.volume = DocFileData.sound;
				UI_NUMBER_CHANGE.audio.clip = numberChange;
				UI_NUMBER_CHANGE.audio.Play();
				break;
			case AUDIO_TYPE.ADD_COIN:
				UI_OTHER_TWO.audio.volume = DocFileData.sound;
				UI_OTHER_TWO.audio.clip = addCoin;
				UI_OTHER_TWO.audio.Play();
				break;
			case AUDIO_TYPE.ADD_DIAMOND:
				UI_OTHER_TWO.audio.volume = DocFileData.sound;
				UI_OTHER_TWO.audio.clip = addDiamond;
				UI_OTHER_TWO.audio.Play();
				break;
			case AUDIO_TYPE.COINS_BOUNDS:
				UI_OTHER_TWO.audio.volume = DocFileData.sound;
				UI_OTHER_TWO.audio.clip = boundsCoin;
				UI_OTHER_TWO.audio.Play();
				break;
			case AUDIO_TYPE.NOTIFY_ACH_DAILY:
				UI_NOTIFY.audio.volume = DocFileData.sound;
				UI_NOTIFY.audio.clip = notifyAchDaily;
				UI_NOTIFY.audio.Play();
				break;
			case AUDIO_TYPE.PIECE_GET:
				GAME_OTHER_TWO.audio.volume = DocFileData.sound;
				GAME_OTHER_TWO.audio.clip = pieceGet;
				GAME_OTHER_TWO.audio.Play();
				break;
			case AUDIO_TYPE.WEAPON_LEVEL_UP:
				UI_OTHER_ONE.audio.volume = DocFileData.sound;
				UI_OTHER_ONE.audio.clip = weaponLevelUp;
				UI_OTHER_ONE.audio.Play();
				break;
			case AUDIO_TYPE.PLANE_BUY:
				UI_OTHER_ONE.audio.volume = DocFileData.sound;
				UI_OTHER_ONE.audio.clip = planeBuy;
				UI_OTHER_ONE.audio.Play();
				break;
			case AUDIO_TYPE.WEAPON_EQUIP:
				UI_OTHER_ONE.audio.volume = DocFileData.sound;
				UI_OTHER_ONE.audio.clip = weaponEquip;
				UI_OTHER_ONE.audio.Play();
				break;
			case AUDIO_TYPE.BOUNDS_RECIVE:
				UI_ONE.audio.volume = DocFileData.sound;
				UI_ONE.audio.clip = boundsRecive;
				UI_ONE.audio.Play();
				break;
			case AUDIO_TYPE.SLOT:
				UI_OTHER_ONE.audio.volume = DocFileData.sound;
				UI_OTHER_ONE.audio.clip = slot;
				// Looping is turned off here because UI_OTHER_ONE is shared with other sounds and
				// the slot clip should end by itself.
				UI_OTHER_ONE.audio.loop = false;
				UI_OTHER_ONE.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_BULLET_NO_CLIP:
				// Out-of-ammo cues start only when GAME_OTHER_ONE is silent, so holding the
				// trigger does not restart them every frame. Countdown, success and fail use the
				// same source and do interrupt them.
				if (!GAME_OTHER_ONE.audio.isPlaying)
				{
					GAME_OTHER_ONE.audio.volume = DocFileData.sound;
					GAME_OTHER_ONE.audio.clip = gamingBulletNoClip;
					GAME_OTHER_ONE.audio.Play();
				}
				break;
			case AUDIO_TYPE.GAMING_MISSION_NO_CLIP:
				if (!GAME_OTHER_ONE.audio.isPlaying)
				{
					GAME_OTHER_ONE.audio.volume = DocFileData.sound;
					GAME_OTHER_ONE.audio.clip = gamingMissileNoClip;
					GAME_OTHER_ONE.audio.Play();
				}
				break;
			case AUDIO_TYPE.GAMING_BULLET_SHOT:
				// The start time and the cleared stop flag let stop(GAMING_BULLET_SHOT) enforce a
				// minimum play time of 0.3 seconds for this sound.
				bulletStartTime = Time.time;
				isBulletStop = false;
				GAME_BULLET.audio.volume = DocFileData.sound;
				GAME_BULLET.audio.clip = gamingBulletDeep;
				GAME_BULLET.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_MISSILE_SHOT:
				GAME_MISSILE.audio.clip = gamingMissileLight;
				GAME_MISSILE.audio.volume = DocFileData.sound;
				GAME_MISSILE.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_LINE_MISSILE_SHOT:
				GAME_LINE_MISSILE.audio.clip = gamingLineMissile;
				GAME_LINE_MISSILE.audio.volume = DocFileData.sound;
				GAME_LINE_MISSILE.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_ROCKET_SHOT:
				GAME_ROCKET.audio.clip = gamingRocket;
				GAME_ROCKET.audio.volume = DocFileData.sound;
				GAME_ROCKET.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_TARGET_SHOT:
				GAME_TARGET.audio.clip = gamingTarget;
				GAME_TARGET.audio.volume = DocFileData.sound;
				GAME_TARGET.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_BULLET_SELF_EXPLOSION:
				// Two sources alternate so a new explosion does not cut off the last one. Example:
				// the first source starts at 1.00 s; a call at 1.05 s is dropped because 0.05 <
				// 0.1; a call at 1.12 s starts the second source. Thus at most one start happens
				// per 0.1 s, and each source is reused no more often than every 0.2 s.
				if (!isBulletFirst)
				{
					if (Time.time - bulletStartTimeOne >= EXPLOSION_INTERVAL_MIN)
					{
						// In this branch the second source plays at the full sound setting
						// regardless of distance, while the other branch scales by distance using
						// the missile volume range.
						GAME_BULLET_EXPLOSION_TWO.audio.clip = gamingBulletExplosion[UnityEngine.Random.Range(0, 5)];
						GAME_BULLET_EXPLOSION_TWO.audio.volume = DocFileData.sound;
						GAME_BULLET_EXPLOSION_TWO.audio.Play();
						isBulletFirst = true;
						bulletStartTimeTwo = Time.time;
					}
				}
				else
				{
					if (Time.time - bulletStartTimeTwo >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_BULLET_EXPLOSION.audio.clip = gamingBulletExplosion[UnityEngine.Random.Range(0, 5)];
						GAME_BULLET_EXPLOSION.audio.volume = getAudio(missileMin, missileMax, dis, DocFileData.sound);
						GAME_BULLET_EXPLOSION.audio.Play();
						isBulletFirst = false;
						bulletStartTimeOne = Time.time;
					}
				}
				break;
			case AUDIO_TYPE.GAMING_MISSILE_EXPLOSION:
				// Same alternation as the bullet case, but the first source is chosen while the
				// flag is true.
				if (isMissileFirst)
				{
					if (Time.time - missileStartTimeTwo >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_MISSILE_EXPLOSION.audio.clip = gamingMissileExplosion;
						GAME_MISSILE_EXPLOSION.audio.volume = getAudio(missileMin, missileMax, dis, DocFileData.sound);
						GAME_MISSILE_EXPLOSION.audio.Play();
						isMissileFirst = false;
						missileStartTimeOne = Time.time;
					}
				}
				else
				{
					if (Time.time - missileStartTimeOne >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_MISSILE_EXPLOSION_TWO.audio.clip = gamingMissileExplosion;
						GAME_MISSILE_EXPLOSION_TWO.audio.volume = getAudio(missileMin, missileMax, dis, DocFileData.sound);
						GAME_MISSILE_EXPLOSION_TWO.audio.Play();
						isMissileFirst = true;
						missileStartTimeTwo = Time.time;
					}
				}
				break;
			case AUDIO_TYPE.GAMING_LINE_MISSILE_EXPLOSION:
				// Line, target and rocket explosions each have a single source with no interval
				// gate: Stop then Play restarts the clip, so rapid hits cut each other off.
				GAME_LINE_MISSILE_EXPLOSION.audio.Stop();
				GAME_LINE_MISSILE_EXPLOSION.audio.volume = getAudio(lineMissileMin, lineMissileMax, dis, DocFileData.sound);
				GAME_LINE_MISSILE_EXPLOSION.audio.clip = gamingLineMissileExplosion;
				GAME_LINE_MISSILE_EXPLOSION.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_TARGET_EXPLOSION:
				GAME_TARGET_MISSILE_EXPLOSION.audio.Stop();
				GAME_TARGET_MISSILE_EXPLOSION.audio.volume = getAudio(targetMissileMin, targetMissileMax, dis, DocFileData.sound);
				GAME_TARGET_MISSILE_EXPLOSION.audio.clip = gamingTargetExplosion;
				GAME_TARGET_MISSILE_EXPLOSION.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_ROCKET_EXPLOSION:
				GAME_ROCKET_MISSILE_EXPLOSION.audio.Stop();
				GAME_ROCKET_MISSILE_EXPLOSION.audio.volume = getAudio(rocketMin, rocketMax, dis, DocFileData.sound);
				GAME_ROCKET_MISSILE_EXPLOSION.audio.clip = gamingRocketExplosion;
				GAME_ROCKET_MISSILE_EXPLOSION.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_SMALL_BUILDING_EXPLOSION:
				// The alternating two-source pattern with a 0.1 s gate repeats for small and big
				// buildings, small and big water hits, tanks and ships, each with its own flag,
				// stamps and volume range.
				if (!isBuildOneFirst)
				{
					if (Time.time - buildOneStartTimeOne >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_BUILDING_SMALL_EXPLOSION_TWO.audio.clip = gamingSmallBuildingExplosion;
						GAME_BUILDING_SMALL_EXPLOSION_TWO.audio.volume = getAudio(buildOneMin, buildOneMax, dis, DocFileData.sound);
						GAME_BUILDING_SMALL_EXPLOSION_TWO.audio.Play();
						isBuildOneFirst = true;
						buildOneStartTimeTwo = Time.time;
					}
				}
				else
				{
					if (Time.time - buildOneStartTimeTwo >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_BUILDING_SMALL_EXPLOSION.audio.clip = gamingSmallBuildingExplosion;
						GAME_BUILDING_SMALL_EXPLOSION.audio.volume = getAudio(buildOneMin, buildOneMax, dis, DocFileData.sound);
						GAME_BUILDING_SMALL_EXPLOSION.audio.Play();
						isBuildOneFirst = false;
						buildOneStartTimeOne = Time.time;
					}
				}
				break;
			case AUDIO_TYPE.GAMING_BIG_BUILDING_EXPLOSION:
				if (!isBuildTwoFirst)
				{
					if (Time.time - buildTwoStartTimeOne >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_BUILDING_BIG_EXPLOSION_TWO.audio.clip = gamingBigBuildingExplosion;
						GAME_BUILDING_BIG_EXPLOSION_TWO.audio.volume = getAudio(buildTwoMin, buildTwoMax, dis, DocFileData.sound);
						GAME_BUILDING_BIG_EXPLOSION_TWO.audio.Play();
						isBuildTwoFirst = true;
						buildTwoStartTimeTwo = Time.time;
					}
				}
				else
				{
					if (Time.time - buildTwoStartTimeTwo >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_BUILDING_BIG_EXPLOSION.audio.clip = gamingBigBuildingExplosion;
						GAME_BUILDING_BIG_EXPLOSION.audio.volume = getAudio(buildTwoMin, buildTwoMax, dis, DocFileData.sound);
						GAME_BUILDING_BIG_EXPLOSION.audio.Play();
						isBuildTwoFirst = false;
						buildTwoStartTimeOne = Time.time;
					}
				}
				break;
			case AUDIO_TYPE.GAMING_WATER_SMALL_EXPLOSION:
				if (!isBulletWaterFirst)
				{
					if (Time.time - bulletWaterStartTimeOne >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_WATER_SMALL_EXPLOSION_TWO.audio.clip = gamingWaterSmallExplosion;
						// With bulletWaterMin at 0, a hit at 1000 units gives (0 - 0.5) * 600 /
						// 800 + 0.5 = 0.125 times the sound setting.
						GAME_WATER_SMALL_EXPLOSION_TWO.audio.volume = getAudio(bulletWaterMin, bulletWaterMax, dis, DocFileData.sound);
						GAME_WATER_SMALL_EXPLOSION_TWO.audio.Play();
						isBulletWaterFirst = true;
						bulletWaterStartTimeTwo = Time.time;
					}
				}
				else
				{
					if (Time.time - bulletWaterStartTimeTwo >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_WATER_SMALL_EXPLOSION.audio.clip = gamingWaterSmallExplosion;
						GAME_WATER_SMALL_EXPLOSION.audio.volume = getAudio(bulletWaterMin, bulletWaterMax, dis, DocFileData.sound);
						GAME_WATER_SMALL_EXPLOSION.audio.Play();
						isBulletWaterFirst = false;
						bulletWaterStartTimeOne = Time.time;
					}
				}
				break;
			case AUDIO_TYPE.GAMING_WATER_BIG_EXPLOSION:
				if (!isMissileWaterFirst)
				{
					if (Time.time - missileWaterStartTimeOne >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_WATER_BIG_EXPLOSION_TWO.audio.clip = gamingWaterBigExplosion;
						GAME_WATER_BIG_EXPLOSION_TWO.audio.volume = getAudio(missileWaterMin, missileWaterMax, dis, DocFileData.sound);
						GAME_WATER_BIG_EXPLOSION_TWO.audio.Play();
						isMissileWaterFirst = true;
						missileWaterStartTimeTwo = Time.time;
					}
				}
				else
				{
					if (Time.time - missileWaterStartTimeTwo >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_WATER_BIG_EXPLOSION.audio.clip = gamingWaterBigExplosion;
						GAME_WATER_BIG_EXPLOSION.audio.volume = getAudio(missileWaterMin, missileWaterMax, dis, DocFileData.sound);
						GAME_WATER_BIG_EXPLOSION.audio.Play();
						isMissileWaterFirst = false;
						missileWaterStartTimeOne = Time.time;
					}
				}
				break;
			case AUDIO_TYPE.GAMING_TANK_EXPLOSION:
				if (!isTankFirst)
				{
					if (Time.time - tankStartTimeOne >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_TANK_EXPLOSION_TWO.audio.clip = gamingTankExplosion;
						GAME_TANK_EXPLOSION_TWO.audio.volume = getAudio(tankMin, tankMax, dis, DocFileData.sound);
						GAME_TANK_EXPLOSION_TWO.audio.Play();
						isTankFirst = true;
						tankStartTimeTwo = Time.time;
					}
				}
				else
				{
					if (Time.time - tankStartTimeTwo >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_TANK_EXPLOSION.audio.clip = gamingTankExplosion;
						GAME_TANK_EXPLOSION.audio.volume = getAudio(tankMin, tankMax, dis, DocFileData.sound);
						GAME_TANK_EXPLOSION.audio.Play();
						isTankFirst = false;
						tankStartTimeOne = Time.time;
					}
				}
				break;
			case AUDIO_TYPE.GAMING_SHIP_EXPLOSION:
				if (!isShipFirst)
				{
					if (Time.time - shipStartTimeOne >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_SHIP_EXPLOSION_TWO.audio.clip = gamingShipExplosion;
						GAME_SHIP_EXPLOSION_TWO.audio.volume = getAudio(shipMin, shipMax, dis, DocFileData.sound);
						GAME_SHIP_EXPLOSION_TWO.audio.Play();
						isShipFirst = true;
						shipStartTimeTwo = Time.time;
					}
				}
				else
				{
					if (Time.time - shipStartTimeTwo >= EXPLOSION_INTERVAL_MIN)
					{
						GAME_SHIP_EXPLOSION.audio.clip = gamingShipExplosion;
						GAME_SHIP_EXPLOSION.audio.volume = getAudio(shipMin, shipMax, dis, DocFileData.sound);
						GAME_SHIP_EXPLOSION.audio.Play();
						isShipFirst = false;
						shipStartTimeOne = Time.time;
					}
				}
				break;
			// Success and fail take over GAME_OTHER_ONE even while an out-of-ammo cue or the
			// countdown is playing.
			case AUDIO_TYPE.GAMING_SUCC:
				GAME_OTHER_ONE.audio.volume = DocFileData.sound;
				GAME_OTHER_ONE.audio.clip = gamingSucc;
				GAME_OTHER_ONE.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_FAIL:
				GAME_OTHER_ONE.audio.volume = DocFileData.sound;
				GAME_OTHER_ONE.audio.clip = gamingFail;
				GAME_OTHER_ONE.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_STAR:
				GAME_OTHER_TWO.audio.volume = DocFileData.sound;
				GAME_OTHER_TWO.audio.clip = gamingStar;
				GAME_OTHER_TWO.audio.Play();
				break;
			case AUDIO_TYPE.GAMING_ITEM_GET:
				GAME_OTHER_TWO.audio.volume = DocFileData.sound;
				GAME_OTHER_TWO.audio.clip = gamingItemGet;
				GAME_OTHER_TWO.audio.Play();
				break;
			}
		}
	}

	//以动态方式修改音效
	public void setPlaneSwingAudio(float volume)
	{
		// Starts a 0.5-second linear fade from the previous target to the new one, which Update
		// then advances each frame. A call repeating the current target is ignored, so calling
		// this every frame does not keep restarting the fade.
		if (DocFileData.sound > 0.05f && planeSwingAudio != volume)
		{
			isPlaneSwingUpdate = true;
			planeSwingStart = planeSwingAudio;
			planeSwingEnd = volume;
			planeSwingStartTime = Time.time;
			planeSwingAllTime = 0.5f;
			planeSwingAudio = volume;
		}
	}

	//设置音调
	public void setPlaneSwingPitch(bool isAdd)
	{
		// Acts only when the requested state differs from the one last applied, so repeated calls
		// leave the pitch alone. The parameter shadows the field, hence this.isAdd.
		if (DocFileData.sound > 0.05f && this.isAdd != isAdd)
		{
			this.isAdd = isAdd;
			if (isAdd)
			{
				// The raise is relative to the pitch captured at the last swing Play, so a pitch
				// change made elsewhere would be overwritten when this runs.
				WARPLANE_SWING.audio.pitch = planeOrgPitch + 0.15f;
			}
			else
			{
				WARPLANE_SWING.audio.pitch = planeOrgPitch;
			}
		}
	}

	//更新背景音乐的状态
	public void settingUpdateAudio()
	{
		// Applies the music setting to the background source held by AudioDebark.instance and
		// restarts it if it had stopped.
		AudioDebark.instance.audio.volume = DocFileData.music;
		if (!AudioDebark.instance.audio.isPlaying)
		{
			AudioDebark.instance.audio.Play();
		}
		// Resetting the stored target makes the next setPlaneSwingAudio call fade from the current
		// sound setting.
		planeSwingAudio = DocFileData.sound;
	}

	//停止对应音效
	public void stop(AUDIO_TYPE type)
	{
		// Cases that return are fully handled there; NUMBER_CHANGE breaks instead, which has the
		// same effect here. Types without a case are ignored.
		switch (type)
		{
		case AUDIO_TYPE.PLANE_SWING_SMALL:
		case AUDIO_TYPE.PLANE_SWING_BIG:
			WARPLANE_SWING.audio.Stop();
			return;
		case AUDIO_TYPE.GAMING_BULLET_SHOT:
			// A bullet sound that has already played more than 0.3 s is stopped at once, and only
			// the first such request calls Stop.
			if (Time.time - bulletStartTime > 0.3f)
			{
				if (!isBulletStop)
				{
					isBulletStop = true;
					GAME_BULLET.audio.Stop();
				}
			}
			else
			{
				// Otherwise the stop is deferred for the rest of the 0.3 s. Example: a shot at 2.0
				// s and a stop at 2.1 s schedule invokePillStop 0.2 s later. Invoke finds the
				// method by its string name, so renaming invokePillStop breaks this call without a
				// compile error.
				base.Invoke("invokePillStop", 0.3f - (Time.time - bulletStartTime));
				isBulletStop = true;
			}
			return;
		case AUDIO_TYPE.GAMING_BULLET_SHOT_STOP:
			// Stops immediately, bypassing the 0.3-second minimum, and leaves isBulletStop
			// unchanged.
			GAME_BULLET.audio.Stop();
			return;
		case AUDIO_TYPE.GAMING_MISSILE_SHOT:
			GAME_MISSILE.audio.Stop();
			return;
		case AUDIO_TYPE.NUMBER_CHANGE:
			UI_NUMBER_CHANGE.audio.Stop();
			break;
		}
	}

	/// <summary>
	/// Going through stop means GAMING_BULLET_SHOT_STOP cuts the bullet sound at once. Both swing
	/// types stop the same source, so one call covers the swing loop.
	/// </summary>
	public void stopAll()
	{
		stop(AUDIO_TYPE.PLANE_SWING_BIG);
		stop(AUDIO_TYPE.GAMING_BULLET_SHOT_STOP);
	}

	//每一帧更新飞机飞动的音效
	void Update()
	{
		// The flag is set by setPlaneSwingAudio and cleared by updatePlaneSwing once the fade
		// completes, so idle frames skip the call.
		if (isPlaneSwingUpdate)
		{
			updatePlaneSwing();
		}
	}

	/// <summary>
	/// While the sound setting is at or below 0.05, nothing changes and the flag stays set, so the
	/// fade resumes and completes once sound is raised again.
	/// </summary>
	public void updatePlaneSwing()
	{
		if (DocFileData.sound > 0.05f)
		{
			// planeSwingAllTime is 0.5, so each fade takes half a second of game time.
			if (Time.time - planeSwingStartTime < planeSwingAllTime)
			{
				// Linear interpolation: fading from 1 to 0.2, at 0.25 s the volume is 0.25 / 0.5 *
				// (0.2 - 1) + 1 = 0.6.
				WARPLANE_SWING.audio.volume = (Time.time - planeSwingStartTime) / planeSwingAllTime * (planeSwingEnd - planeSwingStart) + planeSwingStart;
			}
			else
			{
				isPlaneSwingUpdate = false;
				WARPLANE_SWING.audio.volume = planeSwingEnd;
				// Finishing a fade at an audible level restarts the big swing clip if the source
				// had stopped, so the swing loop comes back after being faded out or stopped.
				if (planeSwingEnd >= 0.05f && !WARPLANE_SWING.audio.isPlaying)
				{
					WARPLANE_SWING.audio.clip = planeSwingBig;
					WARPLANE_SWING.audio.Play();
				}
			}
		}
	}
}
