/*
 * Fires timed volleys of projectiles for an AI unit through its controller's projectile pool.
 * shotArmament sets the projectile type, volley size, volley count and interval and starts the
 * timer. armamentShotUpdate, called from outside each frame, runs update, which fires one volley
 * per elapsed interval and stops after allTimes volleys. shot computes an aim point, speed and
 * launch velocity for each projectile and hands them to one of four pool launch calls, each
 * followed by a flash call on Base_AI. init must run first to cache the Base_AI component that
 * every step reads.
 */
using UnityEngine;
using UnityEngine.Serialization;
public class Armament_AI : MonoBehaviour 
{
	/// <summary>
	/// shotArmament casts its int argument straight to this enum: 0 bullet, 1 missile, 2
	/// lineMissile, 3 trackMissile.
	/// </summary>
	public enum TYPE
	{
		bullet,
		missile,
		lineMissile,
		trackMissile
	}
	[FormerlySerializedAs("intervalTime")]
	public float spaceTime;//发射间隔
	public int everyAllCount;//每次总量
	public int allTimes;//总共次数
	public int nowTimes;//当前的次数
	public RaycastHit ray;
	public Base_AI baseAI;
	public TYPE myType;

	public int shotNum;

	public bool[] isShotFlag	 		= new bool[4];
	public Vector3[] startPosition 		= new Vector3[4];
	public Vector3[] endPosition 		= new Vector3[4];

	public Vector3[] velDir 			= new Vector3[4];

	public float[] stayTime 			= new float[4];
	public bool[] isFlag				= new bool[4];
	public bool[] isAIBlend				= new bool[4];

	public Vector3[] diff 				= new Vector3[4];


	public bool isStart = false;

	public float startTime;
	public GameObject target;

	/// <summary>
	/// Launches one straight bullet from the pool and triggers the shot flash; shot passes in
	/// isFlag whether the target has a Base_AI.
	/// </summary>
	public void pillShotUnit(Vector3 start,Vector3 endPosition,bool isShotSth,Vector3 vel,Base_AI baseAI,bool isFlag)
	{
		//子弹类型
		baseAI.controler.pool.startShootBullet(vel,start,endPosition,isShotSth,baseAI,null,isFlag);
		shotShine();
	}
	public void init()
	{
		baseAI = transform.GetComponent<Base_AI>();
	} 
	public void lineDejectileShotUnit(Vector3 start, Vector3 endPosition, bool isShotSth, Vector3 vel, Base_AI baseAI,bool isFlag)
	{
		//子弹类型
		baseAI.controler.pool.startBallisticShoot(vel, start, endPosition, isShotSth, baseAI,null,isFlag);
		shotShine();
	}
	
	/// <summary>
	/// Launches one missile; shot always passes isAIBlend as true.
	/// </summary>
	public void dejectileShotUnit(Vector3 velDir,Vector3 startPosition,Vector3 endPositioin,bool isShootGoal,Base_AI baseAI,bool isFlag,bool isAIBlend)
	{
		//子弹类型
		baseAI.controler.pool.startShootMissile(velDir,startPosition,endPositioin,isShootGoal,baseAI,null,isFlag,isAIBlend);
		shotShine();
	}


	/// <summary>
	/// Fires everyAllCount projectiles of myType, each with its own accuracy roll on shotAccury; a
	/// hit sets the error range to 0 so the aim point is the exact centre.
	/// </summary>
	public void shot()
	{

		//每次必须读取
		if(myType == TYPE.bullet)
		{
			for(int i = 0 ; i < everyAllCount ; i++)
			{
				bool isTrackTarget = false;//是否是跟踪目标
				bool isRightChance = All_Powerful_Func.checkRandomRight(baseAI.AIData.shotAccury);

				float range = baseAI.AIData.shotErrorRange;
				if(isRightChance)//是否正中目标
				{
					range = 0;
				}
				// A target without Base_AI is treated as a building, and the error is a point on a
				// sphere of radius range around its position. A target with Base_AI is aimed at
				// its underAttackCenter with a box offset, x and z in -range..range and y only
				// upward in 0..range, and the shot is marked as tracking.
				Base_AI baseShip = baseAI.shotAimObj.GetComponent<Base_AI>();//获取目标的baseAI

				Vector3 end = Vector3.zero;
				if(baseShip == null)//如果目标没有Base_AI则为建筑，则直接计算与中心的位置
				{
					end = baseAI.shotAimObj.transform.position +range * Random.onUnitSphere;
				}
				else //如果有Base_AI则是这艘船的位置
				{
					isTrackTarget = true;
					end = baseShip.underAttackCenter.transform.position+new Vector3(Random.Range(-range,range),Random.Range(0,range),Random.Range(-range,range));//与中心的位置
				}

				float speed = 0;
				// Bosses take speed from the currently selected weaponDetail entry; other units
				// use the single weaponSpeed.
				if(baseAI.AIData.isBoss)
				{
					speed = baseAI.AIData.weaponDetail[baseAI.AIData.detailWeaponIndex].weaponSpeed;
				}
				else
				{
					speed = baseAI.AIData.weaponSpeed;
				}

				// Velocity points from the muzzle object to the aim point at the chosen speed.
				Vector3 sub = end-baseAI.shotFromObj.transform.position;
				Vector3 vel = sub.normalized*speed;

				//子弹是不用存入isFlag数组的
				pillShotUnit(baseAI.shotFromObj.transform.position,end,true,vel,baseAI,isTrackTarget);
			}
	
		}
		else if(myType == TYPE.missile)
		{
			for(int i = 0 ; i < everyAllCount ; i++)
			{
				bool isTrackTarget = false;//是否是跟踪目标
				bool isRightChance = All_Powerful_Func.checkRandomRight(baseAI.AIData.shotAccury);
				float range = baseAI.AIData.shotErrorRange;
				if(isRightChance)//是否正中目标
				{
					range = 0;
				}
				Base_AI baseShip = baseAI.shotAimObj.GetComponent<Base_AI>();//获取目标的baseAI

				Vector3 end = Vector3.zero;


				if(baseShip == null)//如果目标没有Base_AI则为建筑，则直接计算与中心的位置
				{
					end = baseAI.shotAimObj.transform.position +range * Random.onUnitSphere;
				}
				else
				{
					end = baseShip.underAttackCenter.transform.position+new Vector3(Random.Range(-range,range),Random.Range(0,range),Random.Range(-range,range));//与中心的位置
					isTrackTarget = true;
				}
				//朝向固定目标抬升


				float speed = 0;
				if(baseAI.AIData.isBoss)
				{
					speed = baseAI.AIData.weaponDetail[baseAI.AIData.detailWeaponIndex].weaponSpeed;
				}
				else
				{
					speed = baseAI.AIData.weaponSpeed;
				}

				// Missile velocity aims at a randomly raised point (±15 sideways, 5 to 30 up) and
				// is measured from this object's transform rather than shotFromObj, while the end
				// point passed on stays unraised.
				Vector3 sub = end+new Vector3(Random.Range(-15f,15f),Random.Range(5f,30f),Random.Range(-15f,15f))-transform.position;
				Vector3 vel = sub.normalized*speed;

				//子弹是不用存入isFlag数组的
				dejectileShotUnit(vel,baseAI.shotFromObj.transform.position,end,true,baseAI,isTrackTarget,true);

			}

		}
		//抛物线的导弹
		else if(myType == TYPE.lineMissile)
		{
			for(int i = 0 ; i < everyAllCount ; i++)
			{
				bool isTrackTarget = false;//是否是跟踪目标
				bool isRightChance = All_Powerful_Func.checkRandomRight(baseAI.AIData.shotAccury);
				float range = baseAI.AIData.shotErrorRange;
				if(isRightChance)//是否正中目标
				{
					range = 0;
				}
				Base_AI baseShip = baseAI.shotAimObj.GetComponent<Base_AI>();//获取目标的baseAI

				Vector3 end = Vector3.zero;
				if(baseShip == null)//如果目标没有Base_AI则为建筑，则直接计算与中心的位置
				{
					end = baseAI.shotAimObj.transform.position +range * Random.onUnitSphere;
				}
				else
				{
					isTrackTarget = true;
					end = baseShip.underAttackCenter.transform.position+new Vector3(Random.Range(-range,range),Random.Range(0,range),Random.Range(-range,range));//与中心的位置
				}
				float speed = 0;
				if(baseAI.AIData.isBoss)
				{
					speed = baseAI.AIData.weaponDetail[baseAI.AIData.detailWeaponIndex].weaponSpeed;
				}
				else
				{
					speed = baseAI.AIData.weaponSpeed;
				}

				Vector3 sub = end-baseAI.shotFromObj.transform.position;
				Vector3 vel = sub.normalized*speed;


				// Same aim and velocity as a bullet, but launched through the ballistic shot.
				lineDejectileShotUnit(baseAI.shotFromObj.transform.position,end,true,vel,baseAI,isTrackTarget);
			}
	
		}
		else if(myType == TYPE.trackMissile)
		{
			for(int i = 0 ; i < everyAllCount ; i++)
			{
				bool isTrackTarget = false;//是否是跟踪目标
				bool isRightChance = All_Powerful_Func.checkRandomRight(baseAI.AIData.shotAccury);

				// Track missiles ignore shotErrorRange and aim at the exact centre; a missed roll
				// instead produces a diff offset handed to the pool.
				Vector3 diff = Vector3.zero;

				Base_AI baseShip = baseAI.shotAimObj.GetComponent<Base_AI>();//获取目标的baseAI

				Vector3 end = Vector3.zero;
				if(baseShip == null)//如果目标没有Base_AI则为建筑，则直接计算与中心的位置
				{
					end = baseAI.shotAimObj.transform.position;
				}
				else
				{
					end = baseShip.underAttackCenter.transform.position;//与中心的位置
					isTrackTarget = true;
				}

				float speed = 0;
				if(baseAI.AIData.isBoss)
				{
					speed = baseAI.AIData.weaponDetail[baseAI.AIData.detailWeaponIndex].weaponSpeed;
				}
				else
				{
					speed = baseAI.AIData.weaponSpeed;
				}

				// Initial velocity aims at a point raised 5 to 15 with ±5 sideways, measured from
				// this transform.
				Vector3 sub = end+new Vector3(Random.Range(-5f,5f),Random.Range(5f,15f),Random.Range(-5f,5f))-transform.position;
				Vector3 vel = sub.normalized*speed;
				if(!isRightChance)//如果不是命中的，加入一个动态的偏移量
				{
					// These Random.Range calls use the int overload, whose upper bound is
					// exclusive, so x and z fall in -15..14 and y in 5..14.
					diff = new Vector3(Random.Range(-15,15),Random.Range(5,15),Random.Range(-15,15));
					//经验值
				}

				//是不用存flag的
				trackDejectileShotUnit(vel,baseAI.shotFromObj.transform.position,end,diff,baseAI.shotAimObj,true,true,baseAI,isTrackTarget);
			}
	
		}
	}

	public void shotShine()
	{
		baseAI.startShotShine();
	}

	/// <summary>
	/// Resets nowTimes and restarts the timer, so a call mid-sequence replaces the running one; the
	/// first volley fires only after everyIntervalTime has passed.
	/// </summary>
	public void shotArmament(int everyShotNum,int shotAllCount,float everyIntervalTime,int weaponType)
	{
		myType = (TYPE)weaponType;
		nowTimes = 0;

		allTimes = shotAllCount;

		everyAllCount = everyShotNum;

		spaceTime = everyIntervalTime;
		
		startTime = Time.time;
		isStart = true;
	}



	public void trackDejectileShotUnit(Vector3 velDir,Vector3 startPosition,Vector3 endPositioin,Vector3 diff,GameObject target,bool isShootAI,bool isShootSth,Base_AI baseAI,bool isFlag)
	{

		//子弹类型
		baseAI.controler.pool.startShootTrackMissile(velDir,startPosition,endPositioin,diff,target,isShootAI,isShootSth,baseAI,null,isFlag);
		shotShine();
	}

	public void update()
	{
		if(isStart)
		{
			if(Time.time - startTime >= spaceTime)
			{
				shot();
				startTime = Time.time;
				
				nowTimes ++;
				// Stops only on exact equality, so allTimes of 0 or less never ends the sequence.
				// Example: interval 0.5 and allTimes 3 fire at about 0.5, 1.0 and 1.5 s, each
				// counted from the frame of the previous volley.
				if(nowTimes == allTimes)
				{
					isStart = false;
				}
			}
		}
		
		
	}


	public void armamentShotUpdate()
	{	
		update();
	}





}
