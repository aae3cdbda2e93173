/*
 * Shared base for pooled combat units that are shown with a health bar and map marker, take
 * damage, fire weapons and report kills. commonInit runs once per instance: it adds the weapon and
 * rigidbody components, finds the marked child objects and creates the health-bar clones. live is
 * called on each spawn: it binds the unit to its group, reloads table data and resets state.
 * updateMessage then drives display, shooting and boss stages each frame. reduceHealth passes
 * damage to die, which runs the abstract death hooks and notifies the group. haveDieCommonThing
 * returns the object to the pool.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Xml.Serialization;
using System.Linq;
using System;

/// <summary>
/// Subclasses supply the abstract hooks for state, attack timing, rotation and death animation.
/// This class holds the shared health-bar, map-sign, targeting and boss-stage logic that calls
/// them.
/// </summary>
[Serializable]
public abstract class Base_AI : MonoBehaviour
{
    /// <summary>
    /// Gives access to the mission, achievement, daily-task, camera and player-plane objects used
    /// throughout.
    /// </summary>
    public SO_Controler controler;

    /// <summary>
    /// Created in commonInit. shot and updateMessage dereference it, so commonInit must run before
    /// either.
    /// </summary>
    public Armament_AI weaponAI;

    [FormerlySerializedAs("grounpAI")]
    public Group_AI grounp_AI;

    [FormerlySerializedAs("tran")]
    public Transform transform;
    public bool isCore = false;

    /// <summary>
    /// Passed back with type to the pool in haveDieCommonThing so the right slot is released.
    /// </summary>
    public int poolIndex;
    /// <summary>
    /// This unit's slot in its group, handed to diedMember on death.
    /// </summary>
    public int grounpIndex;
    public int type;
    /// <summary>
    /// Parsed from the object name in live. Used as the key into AI_StyleCvsReader and matched
    /// against mission id lists.
    /// </summary>
    public int aiTypeIndex;

    [FormerlySerializedAs("displayType")]
    public SHOW_TYPE showType;

    /// <summary>
    /// Time of the last shot. live backdates it by a random part of the interval, and
    /// underAttackShot compares against it.
    /// </summary>
    public float shootTime;
    public GameObject shotFromObj;
    /// <summary>
    /// reduceHealth writes the attacker onto every member of the group, and linkGrounpHelp writes
    /// it onto linked groups. When the player is the shooter it is null.
    /// </summary>
    public Base_AI underBaseAIAttack; //记录taseAI


    [FormerlySerializedAs("minDistanceJudgeStateObj")]
    public GameObject minDistanceEstimateStateObj;

    [FormerlySerializedAs("shotTargetObj")]
    public GameObject shotAimObj;

    [FormerlySerializedAs("underAttackShotTargetObj")]
    public GameObject underAttackShotAimObj;

    [FormerlySerializedAs("attackGrounpAI")]
    public Group_AI attackingGrounpAI;

    [FormerlySerializedAs("shotPlane")]
    public GameObject  shotWarplane;


    /// <summary>
    /// Defaults to the unit itself and is replaced by a child whose name contains "center".
    /// getCameraView projects this point.
    /// </summary>
    public GameObject underAttackCenter; //被攻击的中心位置
    /// <summary>
    /// Matched against child names in commonInit. This one is compared after lowercasing; HEALTH
    /// and UNDER_ATTACK_CENTER are matched case-sensitively.
    /// </summary>
    public const string COLLIDER = "collider";
    private const string HEALTH = "health";
    public const string UNDER_ATTACK_CENTER = "center";

    public float delayShootTime;//延时射击时间
    public float delayStartTime;//延时射击开始时间
    public bool isDelayShot;

    public float rotateSpeed;
    public int rotateCount;

    [FormerlySerializedAs("isDie")]
    public bool isDied;


    [FormerlySerializedAs("isSee")]
    public bool isInVision;


    [FormerlySerializedAs("dieStayTime")]
    public float diedStayedTime; //死亡后平静停滞时间
    [FormerlySerializedAs("dieStartTime")]
    public float diedStartTime; //平静开始 

    [FormerlySerializedAs("escapeOldDirection")]
    public Vector3 oldMovingDirection = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), 0, UnityEngine.Random.Range(-1.0f, 1.0f));

    [FormerlySerializedAs("isEscape")]
    public bool isMoving;

    [FormerlySerializedAs("escapeStartPosition")]
    public Vector3 moveStartPosition;
    [FormerlySerializedAs("escapeStartTime")]
    public float moveStartTime;
    [FormerlySerializedAs("escapeTime")]
    public float movingTime;
    [FormerlySerializedAs("escapeCount")]
    public int movingCount;
    [FormerlySerializedAs("escapeSpeed")]
    public float movingSpeed;
    [FormerlySerializedAs("escapeRotateAngle")]
    public float movingRotateAngle;
    [FormerlySerializedAs("escapeDirection")]
    public Vector3 newMovingDirection;

    /// <summary>
    /// Refilled by setAIData on every live, so values from an earlier spawn are overwritten.
    /// </summary>
    public DATA AIData = new DATA();

    public bool isDispath;

    /// <summary>
    /// commonInit sets the base and current pair to 0.1 and 0.04. The min value is used near the
    /// plane and the max far away, so the bar shrinks with distance. Boss tanks scale both by 2.5.
    /// </summary>
    public float baseMinHealthPixel;
    public float baseMaxHealthPixel;

    public float minHealthPixel;
    public float maxHealthPixel;

    public Transform healthCenter;


    public float allHealth; //总生命
    public float nowHealth; //当前生命值
    /// <summary>
    /// Recomputed on each reduceHealth call. It is true only when no attacking AI is given and the
    /// weapon type is not nothing.
    /// </summary>
    public bool isPlayerShot;
    public Transform allHealthBackgroundTran;
    public GameObject allHealthBackgroundGuitexture;
    public GameObject nowEnemyHealthGuitexture;
    public GameObject nowFriendHealthGuitexture;
    /// <summary>
    /// Viewport position of healthCenter: x and y run 0..1 across the screen, and z below 0 means
    /// the point is behind the camera.
    /// </summary>
    public Vector3 healthView = new Vector3(-0.1f, -0.1f, -10);

    /// <summary>
    /// Starts off-screen at (-0.1, -0.1). getCameraView sets z to 10 with the same x and y when the
    /// unit is not visible.
    /// </summary>
    public Vector3 cameraView = new Vector3(-0.1f, -0.1f, -10);

    [FormerlySerializedAs("fireEffect")]
    public AI_Impact fireImpact;
    [FormerlySerializedAs("signTarget")]
    public GameObject signAim;


    /// <summary>
    /// Map-sign vertical offset, interpolated from maxDiff near to minDiff far.
    /// </summary>
    public float maxDiff = 0.1f;
    public float minDiff = 0.05f;
    /// <summary>
    /// Health fraction at or below which underAttackShot counterattacks. Bosses set it to 1.
    /// attackReduceScale shortens the wait, for example a 2 s interval times 0.6 needs only 1.2 s.
    /// </summary>
    public float minHealthPercent = 0.6f;
    public float attackReduceScale = 0.6f;

    /// <summary>
    /// Pixel width factor for GUI-mode bars, Screen.width / 800 * 320; a 1600-pixel-wide screen
    /// gives 640.
    /// </summary>
    float healthScaleGui;
    /// <summary>
    /// Vertical offset added to bar and sign positions. live resets it to 0 on every spawn.
    /// </summary>
    private float healthHigh = 0.0625f; //可视屏幕的高度
    /// <summary>
    /// Replaced in commonInit by Screen.height / 480 * 3; a 960-pixel-tall screen gives 6 pixels.
    /// </summary>
    private float healthScaleHeightGui = 6f;
    /// <summary>
    /// Map-sign scale runs from maxScale when close to minScale at the display distance limit.
    /// </summary>
    private float maxScale = 0.05f;
    private float minScale = 0.03f;
    public GameObject aiCollider; //碰撞开关
    /// <summary>
    /// Lets getCameraView split its work across alternating frames. It starts at 0 or 1 so that
    /// different units do the distance step on different frames.
    /// </summary>
    public int frameRateCount;


    /// <summary>
    /// Squared distance, so every threshold compared with it is squared too.
    /// </summary>
    public float distanceToPlane;//到飞机的距离

    /// <summary>
    /// Passed to the power UI when the player lands the kill; bosses set 0.06.
    /// </summary>
    public float addPowerPercent; //加能量百分比

    /// <summary>
    /// Hit information from the last line-of-sight raycast.
    /// </summary>
    public RaycastHit ray;
    /// <summary>
    /// When false, checkMiddleHaveCollider skips its raycast and reports a clear line.
    /// </summary>
    public bool isShotSelfPlane;//判断目标是否可以被射击
    /// <summary>
    /// updateCanSee raycasts at most once per checkMiddleColliderStayTime. commonInit picks that
    /// value randomly between 1.5 and 2.5 s so units do not all raycast on the same frame.
    /// </summary>
    public float checkMiddleColliderStartTime; //检测飞机镜头与AI之间是否有障碍物
    public float checkMiddleColliderStayTime;
    public bool isCanSee;

    /// <summary>
    /// How long a bar stays drawn after leaving vision: 0 in GUI mode, otherwise 0.5 s.
    /// </summary>
    private float unSeeStayTime;//脱离视野持续时间
    private float unSeeTime;  //脱离视野的时间

    /// <summary>
    /// Subclass contract. updateMessage calls updateState and updateReachTimeShoot every frame, die
    /// calls diedAnimation, and underAttackShot calls updateAttack(float) with a 0 to 0.3 s delay.
    /// </summary>
    public abstract bool checkProbalityShot();
    public abstract void diedAnimation();
    public abstract void haveDied();
    public abstract void init(SO_Controler controler, int poolIndex, int typeIndex);
    public abstract bool rotate(Quaternion qua);
    public abstract void updateAttack();
    public abstract void updateAttack(float delayShotTime);
    public abstract void updateReachTimeShoot();
    public abstract void updateState();

    /// <summary>
    /// underAttackShot reads this on the group's core unit, and counterattacks only while it is
    /// wait.
    /// </summary>
    public DISTANCE_STATE distanceState; //距离
    /// <summary>
    /// Bar width from the latest showNowHealth call, in scale units or pixels depending on the
    /// display mode.
    /// </summary>
    float widthGuitexture;

    public enum SHOW_TYPE
    {
        boss,
        tank,
        person,
        ship,
        plane,
        building,
        bucket,
        box,
        house,
        arrowHouse,
        station,
        nothing
    }

    public enum DISTANCE_STATE
    {
        /// <summary>
        /// nothing is pinned to 0 so it is the default for a new field.
        /// </summary>
        nothing = 0,
        wait,
        prepare,
        attack
    }

    /// <summary>
    /// Per-instance tuning loaded from the style table. The four-slot arrays hold boss stages,
    /// indexed by nowShootLoopIndex from 0 to 3.
    /// </summary>
    [Serializable]
    public class DATA
    {
        /// <summary>
        /// Boss per-volley counts: the table total divided by rows and shots per row, so 120 with 3
        /// rows of 4 gives 10.
        /// </summary>
        public float[] attackCount = new float[4];
        public BossOfEnemyCvsReader.WeaponDetail[] weaponDetail = new BossOfEnemyCvsReader.WeaponDetail[4];
        public float[] healthStage = new float[4];
        public float[] timeStage = new float[4];
        /// <summary>
        /// One digit string per boss stage. Each character, minus '0', picks an entry of
        /// weaponDetail.
        /// </summary>
        public string[] shootStr = new string[4];

        public float shotIntervalTime;

        public float shotProbality;

        public float shotAccury;

        public float shotErrorRange;

        public bool isBoss;

        public float attack;

        public float attackRange;

        public float weaponSpeed;

        public int shotWeaponTypeIndex;

        public int allRowCount;

        public int everyRowCount;

        public float rowIntervalTime;

        public int award;
        public int dropPickUpIndex;
        public float dropPickUpRate;
        public int detailWeaponIndex; //Boss武器
        /// <summary>
        /// Stage index and read position within that stage's shootStr. Both stage advances reset
        /// the read position to 0.
        /// </summary>
        public int nowShootLoopIndex = 0;
        public int nowShootArrayIndex = 0;
        public float startTime;

        /// <summary>
        /// Returns the next weapon digit through detailWeaponIndex and wraps to the start. With
        /// "012" and index 3, the index resets to 0, reads '0' giving 0, and moves to 1.
        /// </summary>
        public void getShootWeaponIndex()
        {
            if (nowShootArrayIndex == shootStr[nowShootLoopIndex].Length)
            {
                nowShootArrayIndex = 0;
            }
            detailWeaponIndex = shootStr[nowShootLoopIndex][nowShootArrayIndex++] - '0';
        }
    }

    /// <summary>
    /// Called from task only when the player fired the killing shot.
    /// </summary>
    public void addPower()
    {
        UI_Ani_AIPower.instance.start(addPowerPercent);
    }

    public virtual void AISetLodMessage()
    {
    }

    /// <summary>
    /// Counts achievements only for enemy units killed by the player. Every such kill counts
    /// KILL_ENEMY and the daily kill task, building, plane, tank and ship kills also count their
    /// own type, and bosses add KILL_BOSS and PLAY_GAME_DAY. Person, box and other types get only
    /// the generic counts.
    /// </summary>
    void checkAccom(Armament.TYPE type)
    {
        if (!grounp_AI.isFriend && isPlayerShot)
        {
            controler.so_ach.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_ENEMY);
            if (showType == SHOW_TYPE.building)
            {
                controler.so_ach.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_BUILDING);
            }
            else if (showType == SHOW_TYPE.plane)
            {
                controler.so_ach.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_PLANE);
            }
            else if (showType == SHOW_TYPE.tank)
            {
                controler.so_ach.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_TANK);
            }
            else if (showType == SHOW_TYPE.ship)
            {
                controler.so_ach.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_SHIP);
            }
            else if (showType == SHOW_TYPE.boss)
            {
                controler.so_ach.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_BOSS);
                controler.so_ach.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.PLAY_GAME_DAY);
            }

            controler.so_daily.checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.KILL_ENEMY);
        }

    }

    //沙漠地形有些地方不能拉开
    public bool checkCanMoveAway()
    {
        return AI_Style.checkCanMoveAway(type);
    }


    /// 是否能射击到目标
    public bool checkCanShot()
    {
        // A unit without a fire point never shoots.
        if (shotFromObj == null)
        {
            return false;
        }

        // getDistance is squared, so 1210000 is a range of 1100 units between this unit and its
        // aim object.
        if (getDistance(base.transform.position, shotAimObj.transform.position) <= 1210000f)
        {

            return true;
        }
        else
        {

            return false;
        }
    }

    /// 是否是任务目标是返回true,否则返回false
    public bool checkIsAim()
    {
        // Returns true if this unit's type id appears in any active mission. indexId counts
        // DIE_TARGET entries only, so the n-th DIE_TARGET in missionType reads the n-th
        // dieAimTaskList entry. For example, types [PROTECT, DIE_TARGET, DIE_ALL_NUMBER,
        // DIE_TARGET] read entries 0 and 1.
        SO_Task so_task = controler.so_mission;
        int indexId = 0; //ID计数
        for (int i = 0; i < so_task.allTask.missionType.Count; i++)
        {
            ///攻击类型  列表只包含单个敌人，不包含组。
            if (so_task.allTask.missionType[i] == SO_Task.TASK_TYPE.DIE_ALL_NUMBER)
            {
                SO_Task.DieAllTask tempDieAllTask = so_task.dieAllTask;
                for (int j = 0; j < tempDieAllTask.idList.Count; j++)
                {
                    if (tempDieAllTask.idList[j] == aiTypeIndex)
                    {
                        return true;
                    }
                }
            }
            ///破坏类型
            if (so_task.allTask.missionType[i] == SO_Task.TASK_TYPE.DIE_TARGET)
            {
                SO_Task.DieAimTask tempDieAimTask = so_task.dieAimTaskList[indexId++];
                if (tempDieAimTask.id == aiTypeIndex)
                {
                    return true;
                }
            }
            ///防护类型
            if (so_task.allTask.missionType[i] == SO_Task.TASK_TYPE.PROTECT)
            {
                SO_Task.ProtectAimTask tempProtectAimTask = so_task.protectAimTask;
                for (int j = 0; j < tempProtectAimTask.idList.Count; j++)
                {
                    if (tempProtectAimTask.idList[j] == aiTypeIndex)
                    {
                        return true;
                    }
                }
            }

            ///护航类型 保护
            if (so_task.allTask.missionType[i] == SO_Task.TASK_TYPE.CONVOY_PROTECT_GROUNP) //护航类型
            {
                if (so_task.convoyGrounpTask.id == aiTypeIndex)
                {
                    return true;
                }
            }
        }


        return false;
    }

    /// 是否可见
    public virtual bool checkIsVisiable()
    {
        return true;
    }

    /// 起始位置的中间是否有障碍物
    public bool checkMiddleHaveCollider()
    {
        if (isShotSelfPlane)
        {
            Vector3 ray12 = SO_Camera.instance.myCamera.transform.position;

            Vector3 direction = ray12 - transform.position;

            float distance = direction.magnitude;

            direction = direction.normalized;
            // Casts from the unit toward the camera for the full distance plus 10 units, testing
            // layer mask 1 only. Any hit counts as blocked, and shot then does not fire.
            if (Physics.Raycast(transform.position, direction, out ray, distance + 10, 1))
            {
                return true;
            }
        }


        return false;
    }



    /// 起始位置的中间是否有障碍物
    public bool checkNormalMiddleHaveCollider()
    {
        // Same camera raycast as checkMiddleHaveCollider but without the isShotSelfPlane gate;
        // updateCanSee uses it for visibility.
        Vector3 ray12 = SO_Camera.instance.myCamera.transform.position;

        Vector3 direction = ray12 - transform.position;

        float distance = direction.magnitude;

        direction = direction.normalized;


        return Physics.Raycast(transform.position, direction, out ray, distance + 10, 1);
    }

    /// 判断是否应该显示AI到地图
    public bool checkShouldSignInMap()
    {
        // Same mission walk as checkIsAim, except a DIE_ALL_NUMBER mission marks its units only
        // when every listed id maps to the same non-person category.
        SO_Task so_task = controler.so_mission;
        int indexId = 0; //ID计数
        //如果所有任务都是格式加一起只有一个防护类型只显示一个小头像表示防护：without 防护/escort护航
        for (int i = 0; i < so_task.allTask.missionType.Count; i++)
        {
            if (so_task.allTask.missionType[i] == SO_Task.TASK_TYPE.DIE_TARGET)
            {
                SO_Task.DieAimTask tempDieAimTask = so_task.dieAimTaskList[indexId++];
                if (tempDieAimTask.id == aiTypeIndex)
                {
                    return true;
                }
            }

            if (so_task.allTask.missionType[i] == SO_Task.TASK_TYPE.DIE_ALL_NUMBER)
            {
                SHOW_TYPE tempType = SHOW_TYPE.nothing;
                SHOW_TYPE type1 = SHOW_TYPE.nothing;
                bool tempBool = true;
                for (int j = 0; j < so_task.dieAllTask.idList.Count; j++)
                {
                    // The category comes from substrings of the model name, tried in the order
                    // tank, plane, ship, "build". Anything else counts as person, so a name
                    // containing both "tank" and "plane" counts as tank.
                    AI_StyleCvsReader.TypeDetail temp = AI_StyleCvsReader.instance.getTypeDetail(so_task.dieAllTask.idList[j]);
                    if (temp.modelStr.Contains(Base_AI.SHOW_TYPE.tank.ToString()))
                    {
                        type1 = SHOW_TYPE.tank;
                    }
                    else if (temp.modelStr.Contains(Base_AI.SHOW_TYPE.plane.ToString()))
                    {
                        type1 = SHOW_TYPE.plane;
                    }
                    else if (temp.modelStr.Contains(Base_AI.SHOW_TYPE.ship.ToString()))
                    {
                        type1 = SHOW_TYPE.ship;
                    }
                    else if (temp.modelStr.Contains("build"))
                    {
                        type1 = SHOW_TYPE.building;
                    }
                    else
                    {
                        type1 = SHOW_TYPE.person;
                    }
                    //第一次
                    if (tempType == SHOW_TYPE.nothing)
                    {
                        //第一次为人，不能显示
                        if (type1 == SHOW_TYPE.person)
                        {
                            tempBool = false;
                            break;
                        }
                        tempType = type1;
                        continue;
                    }
                    else
                    {

                        if (type1 != tempType)
                        {
                            tempBool = false;
                            break;
                        }
                    }
                }

                // An empty list leaves tempBool true, but the search below then finds no match.
                if (tempBool)
                {
                    for (int j = 0; j < so_task.dieAllTask.idList.Count; j++)
                    {
                        if (so_task.dieAllTask.idList[j] == aiTypeIndex)
                        {
                            return true;
                        }
                    }
                }

            }

            if (so_task.allTask.missionType[i] == SO_Task.TASK_TYPE.PROTECT)
            {
                SO_Task.ProtectAimTask tempProtectAimTask = so_task.protectAimTask;
                for (int j = 0; j < tempProtectAimTask.idList.Count; j++)
                {
                    if (tempProtectAimTask.idList[j] == aiTypeIndex)
                    {
                        return true;
                    }
                }
            }

            ///护航类型 保护
            if (so_task.allTask.missionType[i] == SO_Task.TASK_TYPE.CONVOY_PROTECT_GROUNP) //护航类型
            {
                if (so_task.convoyGrounpTask.id == aiTypeIndex)
                {
                    return true;
                }
            }
        }


        return false;
    }

    /// AI通用初始化
    public void commonInit()
    {
        // Scales the bar from an 800x480 reference layout to the current screen.
        healthScaleGui = Screen.width / 800f * 320;
        healthScaleHeightGui = Screen.height / 480f * 3f;

        // The integer form of Random.Range excludes its upper bound, so this gives 0 or 1.
        frameRateCount = UnityEngine.Random.Range(0, 2);
        checkMiddleColliderStayTime = UnityEngine.Random.Range(1.5f, 2.5f);
        // Puts the last out-of-vision time 10 s in the past so the hide delay has already passed.
        unSeeTime = Time.time - 10f;
        if (SO_MobileLayer.checkHealthIsGui())
        {
            unSeeStayTime = 0f;
        }
        else
        {
            unSeeStayTime = 0.5f;
        }
        //武器
        weaponAI = gameObject.AddComponent<Armament_AI>();
        //武器发射的起始

        weaponAI.baseAI = this;
        // baseAI is assigned before init so the weapon can reach this unit during its own setup.
        weaponAI.init();

        gameObject.AddComponent<Rigidbody>();
        // Kinematic, so the physics engine does not move the unit; its position is set only from
        // code.
        rigidbody.isKinematic = true;

        //只有被攻击的判断正中心点
        underAttackCenter = gameObject; //初始化中心点
        // Scans direct children only; if several names match, the last match wins.
        for (int i = 0; i < base.transform.childCount; i++)
        {
            if (base.transform.GetChild(i).name.Contains(HEALTH))
            {
                healthCenter = base.transform.GetChild(i);
            }
            if (base.transform.GetChild(i).name.Contains(UNDER_ATTACK_CENTER))
            {
                underAttackCenter = base.transform.GetChild(i).gameObject;
            }
            if (base.transform.GetChild(i).name.ToLower().Contains(COLLIDER))
            {
                aiCollider = base.transform.GetChild(i).gameObject;
            }
        }

        baseMinHealthPixel = 0.1f;
        baseMaxHealthPixel = 0.04f;

        minHealthPixel = 0.1f;
        maxHealthPixel = 0.04f;

        // From here the transform field is usable; methods that use it must run after commonInit.
        transform = gameObject.transform;
        // If setHealth already built the bars, the null check in healthInit makes this call do
        // nothing.
        nguiInit();

    }

    /// 死亡
    public void die()
    {
        // Order on death: remove the map sign, hide the bar, stop particles for non-planes, run
        // the subclass animation, handle drops and rewards in task, then tell the group last.
        if (!isDied)
        {
            isDied = true;
            GameObject.Destroy(signAim);
            setHealthGuiFalse();

            if (showType != SHOW_TYPE.plane)
            {
                particleOver();
            }

            diedAnimation();
            task();

            grounp_AI.diedMember(grounpIndex);
        }

    }

    /// 显示当前生命值
    public void showNowHealth()
    {
        // Inactive objects and types without health display are skipped.
        if (gameObject.active && AI_Style.checkCanShowHealth(type))
        {

            allHealthBackgroundGuitexture.SetActiveRecursively(true);
            healthView = controler.so_camera.myCamera.WorldToViewportPoint(healthCenter.position); //本中心点变为白心点

            // Width is chosen by distance; see setHealthPositionDueToDistance.
            float tempHealthPixel = setHealthPositionDueToDistance(); //计算出本次应该的高度、血条1600X800的xy 和屏幕血条长宽比
            widthGuitexture = tempHealthPixel;

            float healthPercent = nowHealth / allHealth;
            float dispyaRate = (float)Screen.width / (float)Screen.height;

            // Aspect correction; at a 5:3 screen (aspect 1.6667) it equals 3.35.
            float bailHiehgt = 3.35f * dispyaRate / 1.666667f;

            //血条背景
            allHealthBackgroundGuitexture.transform.localPosition = healthView;
            if (allHealthBackgroundTran == null)
            {
                allHealthBackgroundTran = allHealthBackgroundGuitexture.transform;
            }
            if (!SO_MobileLayer.checkHealthIsGui())
            {
                // Maps viewport x from 0..1 to -aspect..+aspect and y to -1..1. At aspect 1.6667,
                // x = 0.5 gives 0 and x = 1 gives 1.6667.
                float xPosition = -dispyaRate + 2f * dispyaRate * healthView.x;
                float yPosition = -1 + 2 * healthView.y;

                allHealthBackgroundTran.localPosition = new Vector3(xPosition, yPosition + healthHigh, 0f);

                allHealthBackgroundTran.localScale = new Vector3(widthGuitexture, allHealthBackgroundTran.localScale.y, allHealthBackgroundTran.localScale.z);
            }
            else
            {
                // GUI mode centres a pixel rectangle of widthGuitexture by healthScaleHeightGui on
                // the anchor.
                allHealthBackgroundTran.guiTexture.pixelInset = new Rect(-widthGuitexture / 2, -healthScaleHeightGui / 2, widthGuitexture, healthScaleHeightGui);
            }

            // A unit at full health has its background switched off again right after it was
            // turned on.
            if (healthPercent == 1)
            {
                allHealthBackgroundTran.gameObject.active = false;
            }

            if (grounp_AI.isFriend)
            {
                // healthInit clones a friend bar only when friendly groups exist, so friendly
                // units may need one created here.
                if (nowFriendHealthGuitexture == null)
                {
                    nowFriendHealthGuitexture = UI_Health.instance.cloneFriendNowHealth();
                    nowFriendHealthGuitexture.name = gameObject.name + "  nowFriendHealth";
                }
                nowFriendHealthGuitexture.SetActiveRecursively(true);
                if (!SO_MobileLayer.checkHealthIsGui())
                {
                    nowFriendHealthGuitexture.transform.localScale = new Vector3(widthGuitexture * healthPercent, nowFriendHealthGuitexture.transform.localScale.y, nowFriendHealthGuitexture.transform.localScale.z);

                    // Scales the bar by health and shifts it left so its left edge stays fixed.
                    // With width 0.1 at 50 % health, the scale is 0.05 and the shift is 0.025
                    // times 2·aspect/bailHiehgt. z - 1 draws it in front of the background.
                    nowFriendHealthGuitexture.transform.localPosition = new Vector3(allHealthBackgroundTran.localPosition.x - widthGuitexture * (1 - healthPercent) / 2
                        / bailHiehgt * 2f * dispyaRate
                        , allHealthBackgroundTran.localPosition.y, allHealthBackgroundTran.localPosition.z - 1f);
                }
                else
                {
                    nowFriendHealthGuitexture.guiTexture.pixelInset = new Rect(-widthGuitexture * healthPercent / 2, -healthScaleHeightGui / 2, widthGuitexture * healthPercent, healthScaleHeightGui);
                    // GUI mode shifts in viewport units by dividing the pixel offset by
                    // Screen.width.
                    nowFriendHealthGuitexture.transform.localPosition = new Vector3(allHealthBackgroundTran.localPosition.x - (1 - healthPercent) / 2 * widthGuitexture / Screen.width
                        , allHealthBackgroundTran.localPosition.y, allHealthBackgroundTran.localPosition.z + 2f);
                }
            }
            else
            {
                // The enemy bar is created in healthInit, not lazily here.
                nowEnemyHealthGuitexture.SetActiveRecursively(true);
                if (!SO_MobileLayer.checkHealthIsGui())
                {
                    nowEnemyHealthGuitexture.transform.localScale = new Vector3(widthGuitexture * healthPercent, nowEnemyHealthGuitexture.transform.localScale.y, nowEnemyHealthGuitexture.transform.localScale.z);

                    nowEnemyHealthGuitexture.transform.localPosition = new Vector3(allHealthBackgroundTran.localPosition.x - widthGuitexture * (1 - healthPercent) / 2
                        / bailHiehgt * 2f * dispyaRate
                        , allHealthBackgroundTran.localPosition.y, allHealthBackgroundTran.localPosition.z - 1f);
                }
                else
                {
                    nowEnemyHealthGuitexture.guiTexture.pixelInset = new Rect(-widthGuitexture * healthPercent / 2, -healthScaleHeightGui / 2, widthGuitexture * healthPercent, healthScaleHeightGui);
                    nowEnemyHealthGuitexture.transform.localPosition = new Vector3(allHealthBackgroundTran.localPosition.x - (1 - healthPercent) / 2 * widthGuitexture / Screen.width
                        , allHealthBackgroundTran.localPosition.y, allHealthBackgroundTran.localPosition.z + 2f);
                }
            }
        }
    }

    /// 脱离视野
    public void endSee()
    {
        if (isInVision)
        {
            //只要时间有微小差距就有持续时间
            unSeeTime = Time.time;
            isInVision = false;
        }

    }



    public virtual void escapeRotate(Quaternion target, float speed)
    {

    }

    /// AI FixedUpdataMessage
    public void fixedUpdateMessage()
    {
        updateDieStay();
    }

    /// 获取镜头视角
    public void getCameraView()
    {
        // In every-frame mode both values update each frame. Otherwise the distance and the
        // projection take turns on alternate frames.
        if (SO_MobileLayer.checkAIEveryFrameUpdate())
        {
            distanceToPlane = (transform.position - controler.so_plane.planeSelf.transform.position).SqrMagnitude();

            if (checkIsVisiable())
            {
                cameraView = controler.so_camera.myCamera.WorldToViewportPoint(underAttackCenter.transform.position);
            }
            else
            {
                // Off-screen x and y mark a hidden unit.
                cameraView = new Vector3(-0.1f, -0.1f, 10f);
            }
        }
        else
        {
            // The parity test uses the value before the increment. Going from 99 to 100 lands in
            // this branch, which resets the counter to 0, so the next frame tests 0, which is
            // even, and the alternation continues.
            if (frameRateCount++ % 2 == 0)
            {
                distanceToPlane = (transform.position - controler.so_plane.planeSelf.transform.position).SqrMagnitude();
            }
            else
            {
                if (frameRateCount >= 100)
                {
                    frameRateCount = 0;
                }

                if (checkIsVisiable())
                {
                    cameraView = controler.so_camera.myCamera.WorldToViewportPoint(underAttackCenter.transform.position);
                }
                else
                {
                    cameraView = new Vector3(-0.1f, -0.1f, 10f);
                }
            }
        }
    }


    /// 获取两向量的距离的平方
    public float getDistance(Vector3 a, Vector3 b)
    {
        // Squared distance with no square root; compare it only against squared thresholds.
        return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z);
    }

    /// AI必须做的事情
    public void haveDieCommonThing()
    {
        // Returns the unit to the pool. Destroying the UI clones makes them compare equal to null
        // under Unity's overloaded ==, so healthInit builds fresh ones on the next spawn.
        isCore = false;
        isDelayShot = false;
        isInVision = false;
        particleOver();
        gameObject.SetActiveRecursively(false);

        SO_Pool.instance.myAIPool.AIDestory(type, poolIndex);

        weaponAI.isStart = false;

        if (allHealthBackgroundGuitexture != null)
        {
            GameObject.Destroy(allHealthBackgroundGuitexture);
        }
        if (nowEnemyHealthGuitexture != null)
        {
            GameObject.Destroy(nowEnemyHealthGuitexture);
        }
        if (nowFriendHealthGuitexture != null)
        {
            GameObject.Destroy(nowFriendHealthGuitexture);
        }

        if (signAim != null)
        {
            GameObject.Destroy(signAim);
        }


    }

    public void healthInit()
    {
        // Builds the bar clones only once per object, and only for types that show health.
        if (allHealthBackgroundGuitexture == null && AI_Style.checkCanShowHealth(type))
        {
            allHealthBackgroundGuitexture = UI_Health.instance.cloneAllHealthBackground();
            allHealthBackgroundGuitexture.name = gameObject.name + " allHealth";

            nowEnemyHealthGuitexture = UI_Health.instance.cloneEnemyNowHealth();
            nowEnemyHealthGuitexture.name = gameObject.name + "  nowEnemyHealth";

            if (Friendly_AI.instance.grounpAIList.Count > 0)
            {
                nowFriendHealthGuitexture = UI_Health.instance.cloneFriendNowHealth();
                nowFriendHealthGuitexture.name = gameObject.name + "  nowFriendHealth";
            }

            // Sets the out-of-vision time 1.5 s in the past, beyond both possible stay times, so
            // updateHealth hides the bars until startSee runs.
            unSeeTime = Time.time - 0.5f - 1f;
            allHealthBackgroundGuitexture.SetActiveRecursively(false);
            nowEnemyHealthGuitexture.SetActiveRecursively(false);
            if (nowFriendHealthGuitexture != null)
            {
                nowFriendHealthGuitexture.SetActiveRecursively(false);
            }
        }

    }


    //判断节点是否处于正确的位置
    /// 判断是否是正确方向
    public virtual bool isRightDirection()
    {
        return true;
    }

    // BOSS辅助系统
    public void linkGrounpHelp(Base_AI baseAI)
    {
        // Tags every member of each non-null linked group with the attacker, then triggers that
        // group's under-attack response.
        int count = 0;
        for (int i = 0; i < grounp_AI.linkGroup.Length; i++)
        {
            if (grounp_AI.linkGroup[i] != null)
            {
                count = grounp_AI.linkGroup[i].groupAIList.Count;
                for (int j = 0; j < count; j++)
                {
                    grounp_AI.linkGroup[i].groupAIList[j].underBaseAIAttack = baseAI;
                }
                grounp_AI.linkGroup[i].groupUnderAttack();
            }
        }

    }



    /// 初始化所有AI通用的
    public void live(Group_AI grounpAI, int grounpIndex, bool isFriendly)
    {
        // Order matters: the group must be set before setAIIsAim reads isFriend, and aiTypeIndex
        // must be parsed before setAIData looks it up.
        grounp_AI = grounpAI;
        this.grounpIndex = grounpIndex;
        gameObject.SetActiveRecursively(true);
        if (isFriendly)
        {
            All_Powerful_Func.setLayer(gameObject, "Friendly");
        }
        else
        {
            All_Powerful_Func.setLayer(gameObject, "Enemy");
        }

        // The type id is the second field of the object name split on the separator character. The
        // name must contain at least one separator.
        aiTypeIndex = All_Powerful_Func.parseStrToInt(gameObject.name.Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR)[1]);


        isDied = false;
        isCore = false;
        isInVision = false;
        isDelayShot = false;
        // setAIData below calls setHealth, which sets both values again from the table.
        nowHealth = allHealth;

        fireImpact = null;
        attackingGrounpAI = null;
        shotWarplane = null;

        setAIData();
        setAIIsAim();
        liveInit();

        // Backdates the last shot by up to one interval so group members do not fire in step. It
        // relies on setAIData having just set shotIntervalTime.
        shootTime = Time.time - UnityEngine.Random.Range(0, AIData.shotIntervalTime);
        healthHigh = 0f;

    }

    public virtual void liveInit()
    {

    }

    /// 死亡任务
    public void task()
    {
        // Drops only come from enemies. dropPickUpRate is a percentage, so 25 gives a 0.25 chance.
        // Pickup index 2 drops only while Hostile_AI.randomCount is 0, and the count is then
        // raised.
        if (!grounp_AI.isFriend)
        {
            if (All_Powerful_Func.checkRandomRight(AIData.dropPickUpRate / 100f))
            {
                if (AIData.dropPickUpIndex == 2)
                {
                    if (Hostile_AI.instance.randomCount == 0)
                    {
                        SO_PickUp.instance.initDrop(gameObject, AIData.dropPickUpIndex);
                        Hostile_AI.instance.randomCount++;
                    }
                }
                else
                {
                    SO_PickUp.instance.initDrop(gameObject, AIData.dropPickUpIndex);
                }
            }
        }

        // The death is reported for friendly and enemy units alike.
        SO_AIDied.instance.dieAI(grounp_AI.isFriend, showType, this);

        if (isPlayerShot)
        {
            addPower();
        }

    }

    /// 移动
    public virtual void move()
    {
    }

    /// Ngui初始化
    public void nguiInit()
    {

        healthInit();
    }
    public virtual Quaternion nowRotateion()
    {
        return transform.rotation;
    }


    /// 粒子全部停止
    public void particleOver()
    {
        if (fireImpact != null)
        {
            fireImpact.end();
        }
        fireImpact = null;

    }

    /// 减少生命值
    public virtual void reduceHealth()
    {

    }

    /// 减少生命值
    public void reduceHealth(float reduceCount, Base_AI baseAI, Armament.TYPE weaponType)
    {
        // Health is clamped to 0 on death, so later hits on a dead unit are ignored here.
        if (nowHealth != 0)
        {
            nowHealth -= reduceCount;

            for (int i = 0; i < grounp_AI.groupAIList.Count; i++)
            {
                grounp_AI.groupAIList[i].underBaseAIAttack = baseAI;
            }


            // A hit counts as the player's when no attacking AI is passed and the weapon type is a
            // real one.
            isPlayerShot = false;
            if (baseAI == null && weaponType != Armament.TYPE.nothing)
            {
                isPlayerShot = true;
            }
            if (isPlayerShot)
            {
                UI_Hit.instance.hit();
            }

            //boss判断血条是否是关键节点
            if (AIData.isBoss)
            {
                // Keeps the last stage whose threshold is at or above the current health fraction.
                // With stages [100, 75, 50, 25] and 60 % health, stage 1 is found; if the unit is
                // in stage 0 it moves up one stage. A single hit advances at most one stage.
                float healthScale = nowHealth / allHealth;
                //每一关发射一定次数
                if (AIData.nowShootLoopIndex < 3)
                {
                    int tempStageIndex = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        if (healthScale <= AIData.healthStage[i] / 100f)
                        {
                            tempStageIndex = i;
                        }
                    }

                    if (tempStageIndex > AIData.nowShootLoopIndex)
                    {
                        AIData.nowShootLoopIndex++;
                        AIData.nowShootArrayIndex = 0;
                    }
                }
            }

            //死亡判断
            if (nowHealth <= 0)
            {
                nowHealth = 0;
                die();

                // Runs after die, using the isPlayerShot value set by this hit.
                checkAccom(weaponType);
            }
            else
            {
                // The virtual hook runs only on hits that do not kill.
                reduceHealth();
            }

            //不管中枢是否遭受攻击都会受到攻击
            if (isPlayerShot || grounp_AI.isProtectOrEscort)
            {
                grounp_AI.groupUnderAttack();
                underAttackShot();

                linkGrounpHelp(baseAI);
            }
        }

    }

    /// 新位置
    public virtual void rotate(Quaternion start, Quaternion end, float percent)
    {
        transform.rotation = Quaternion.Lerp(start, end, percent);
    }



    public virtual void rotateRightNow(Quaternion qua)
    {
        transform.rotation = qua;
    }

    /// 设置AI其他参数
    public void setAIData()
    {
        AI_StyleCvsReader.TypeDetail tempType = AI_StyleCvsReader.instance.getTypeDetail(aiTypeIndex);
        AIData.shotIntervalTime = tempType.attackInterval;
        // Adds a jitter of ±0.1 s to the table interval for each spawn.
        AIData.shotIntervalTime = AIData.shotIntervalTime + UnityEngine.Random.Range(-0.1f, 0.1f);
        // The table stores percentages, so 80 becomes 0.8.
        AIData.shotAccury = tempType.fireTargetRate / 100f;
        AIData.shotProbality = tempType.fireRate / 100f;
        AIData.shotErrorRange = 18f;
        AIData.isBoss = tempType.isBoss;

        setHealth(tempType.health);

        if (tempType.isBoss)
        {
            for (int i = 0; i < 4; i++)
            {
                AIData.weaponDetail[i] = tempType.bossDetail.weaponDetail[i];
                // Stores per-volley counts for each of the four boss weapons, e.g. a total of 120
                // with 3 rows of 4 gives 10.
                AIData.attackCount[i] = tempType.bossDetail.attackCount[i] / AIData.weaponDetail[i].allRowCount / AIData.weaponDetail[i].everyRowCount;
                AIData.healthStage[i] = tempType.bossDetail.healthStage[i];
                AIData.timeStage[i] = tempType.bossDetail.timeStage[i];
                AIData.shootStr[i] = tempType.bossDetail.shootStr[i];
            }

            // Starts the boss timer that updateBossStage measures against.
            AIData.startTime = Time.time;

            if (showType == SHOW_TYPE.tank)
            {
                // Boss tanks get bars 2.5 times larger: 0.25 near and 0.1 far.
                minHealthPixel = baseMinHealthPixel * 2.5f;
                maxHealthPixel = baseMaxHealthPixel * 2.5f;
            }

            addPowerPercent = 0.06f;
            // A threshold of 1 lets a boss counterattack at any health up to full.
            minHealthPercent = 1f;
            AIData.award = tempType.award;
        }
        else
        {
            AIData.shotWeaponTypeIndex = tempType.weaponIndex;
            AIData.weaponSpeed = tempType.weaponSpeed;
            AIData.allRowCount = tempType.allRowCount;
            AIData.everyRowCount = tempType.everyRowCount;
            AIData.rowIntervalTime = tempType.rowIntervalTime;
            AIData.attackRange = tempType.attackRange;
            AIData.award = tempType.award;
            AIData.dropPickUpIndex = tempType.dropPickUpIndex;
            AIData.dropPickUpRate = tempType.dropPickUpRate;
            // Damage per projectile, so 60 with 2 rows of 3 gives 10.
            AIData.attack = tempType.attack / AIData.allRowCount / AIData.everyRowCount;
        }

        // Raises any award at or below 10 to 10.
        if (AIData.award <= 10)
        {
            AIData.award = 10;
        }

        // When the mobile-layer tuning is on, shots come 0.5 s slower and 0.1 less likely. Weapon
        // index 0 projectiles lose 150 speed and others lose 50.
        if (SO_MobileLayer.checkAIDataFix())
        {
            AIData.shotIntervalTime += 0.5f;
            AIData.shotProbality -= 0.1f;
            if (AIData.shotWeaponTypeIndex == 0)
            {
                AIData.weaponSpeed -= 150f;
            }
            else
            {
                AIData.weaponSpeed -= 50f;
            }
        }

    }


    /// <summary>
    /// Picks a friendly, boss or enemy marker for units that should appear on the map. Bosses that
    /// are planes get the enemy marker. The marker starts inactive, and updateMapSign shows it.
    /// </summary>
    public void setAIIsAim()
    {
        if (checkShouldSignInMap() && AI_Style.checkCanShowHealth(type))
        {

            if (grounp_AI.isFriend)
            {
                signAim = UI_Health.instance.getAIFriendlyTargetSignAim();//mapAim
            }
            else
            {
                if (AIData.isBoss && showType != SHOW_TYPE.plane)
                {
                    signAim = UI_Health.instance.getBossTargetSign();
                }
                else
                {
                    signAim = UI_Health.instance.getAIEnemyTargetSignTarget();
                }
            }
            signAim.name = gameObject.name + "_mapSign";
            signAim.SetActiveRecursively(false);
        }
        else
        {
            signAim = null;
        }

    }

    /// 设置AI生命值
    public void setHealth(float health)
    {
        // Resets current health to full and builds the bars if they do not exist yet.
        allHealth = nowHealth = health;
        healthInit();
    }//设置结束

    /// 关闭血条显示
    public void setHealthGuiFalse()
    {
        if (allHealthBackgroundGuitexture != null && AI_Style.checkCanShowHealth(type))
        {
            allHealthBackgroundGuitexture.SetActiveRecursively(false);
            nowEnemyHealthGuitexture.SetActiveRecursively(false);
            if (nowFriendHealthGuitexture != null)
            {
                nowFriendHealthGuitexture.SetActiveRecursively(false);
            }
        }

    }

    /// ///根据距离改变血条位置
    public float setHealthPositionDueToDistance()
    {
        // 225 is 15 squared. The width interpolates from minHealthPixel at 15 units or less to
        // maxHealthPixel at AI_DISPLAY_DOUBLE_DISTANCE, and the fraction is not capped above 1. At
        // fraction 0.5 the width is 0.07, and GUI mode multiplies it by healthScaleGui, e.g. 640
        // gives 44.8 pixels.
        float minDistance = 225f;
        float scalePercent = 0;
        if (distanceToPlane >= minDistance)
        {
            scalePercent = (distanceToPlane - minDistance) / (GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE - minDistance);
        }
        float healthHeight = (maxHealthPixel - minHealthPixel) * scalePercent + minHealthPixel;
        if (SO_MobileLayer.checkHealthIsGui())
        {
            healthHeight = healthHeight * healthScaleGui;
        }


        return healthHeight;
    }

    /// 根据距离设置标志的大小
    public float setSignAimPercentDueToDistance()
    {
        float minDistance = 225f;
        float scalePercent = 0;

        // Beyond the display distance it returns -1, which tells updateMapSign to hide the marker.
        if (distanceToPlane > GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE)
        {
            return -1;
        }
        else
        {
            if (distanceToPlane >= minDistance)
            {
                scalePercent = (distanceToPlane - minDistance) / (GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE - minDistance);
            }
        }


        return scalePercent;
    }

    /// ///射击
    public virtual void shot()
    {
        // Steps in order: range check, turning toward the aim point at the unit's own height for
        // visible non-plane units, line-of-sight check, then a normal volley or the current boss
        // pattern.
        if (checkCanShot())
        {
            if (checkIsVisiable() && showType != SHOW_TYPE.plane)
            {
                rotateRightNow(Quaternion.LookRotation(new Vector3(shotAimObj.transform.position.x, transform.position.y, shotAimObj.transform.position.z) - transform.position));
            }

            if (!checkMiddleHaveCollider())
            {
                if (AIData.isBoss == false)
                {
                    weaponAI.shotArmament(AIData.everyRowCount, AIData.allRowCount, AIData.rowIntervalTime, AIData.shotWeaponTypeIndex);
                }
                else
                {
                    // Advances the boss pattern and fires the weapon named by the next digit.
                    AIData.getShootWeaponIndex();
                    weaponAI.shotArmament(AIData.weaponDetail[AIData.detailWeaponIndex].everyRowCount, AIData.weaponDetail[AIData.detailWeaponIndex].allRowCount, AIData.weaponDetail[AIData.detailWeaponIndex].rowIntervalTime, AIData.weaponDetail[AIData.detailWeaponIndex].weaponType);
                }
            }
        }

    }

    /// 把位置可见
    public void startSee()
    {
        if (!isDied)
        {
            // Shows the friend or enemy bar to match the group and hides the other one. Repeat
            // calls while already in vision skip this step.
            if (AI_Style.checkCanShowHealth(type) && !isInVision)
            {
                allHealthBackgroundGuitexture.SetActiveRecursively(true);
                if (grounp_AI.isFriend)
                {
                    if (nowFriendHealthGuitexture == null)
                    {
                        nowFriendHealthGuitexture = UI_Health.instance.cloneFriendNowHealth();
                        nowFriendHealthGuitexture.name = gameObject.name + "  nowFriendHealth";
                    }

                    nowFriendHealthGuitexture.SetActiveRecursively(true);
                    nowEnemyHealthGuitexture.SetActiveRecursively(false);
                }
                else
                {
                    if (nowFriendHealthGuitexture != null)
                    {
                        nowFriendHealthGuitexture.SetActiveRecursively(false);
                    }
                    nowEnemyHealthGuitexture.SetActiveRecursively(true);
                }
            }
            isInVision = true;
        }

    }



    public void startShotShine()
    {
    }

    /// 停止移动
    public virtual void stop()
    {
    }

    ///一直受击打拖延战术
    void underAttackShot()
    {
        // The first branch counterattacks a damaged unit at or below minHealthPercent while the
        // core waits, and may send a warplane. The second fires at any health when the plane is
        // within prepare range. Both wait 0.6 of the interval.
        bool isShot = false;
        if (nowHealth > 0 && nowHealth / allHealth <= minHealthPercent && grounp_AI.coreAI.distanceState == DISTANCE_STATE.wait)
        {

            isShot = true;
            if (Time.time - shootTime > AIData.shotIntervalTime * attackReduceScale)
            {
                updateAttack(UnityEngine.Random.Range(0f, 0.3f));

                if (grounp_AI.checkGroupCanDispatchWarplane() && (Time.time - grounp_AI.dispathWarplaneTime > grounp_AI.dispathWarplaneIntervalTime))
                {
                    grounp_AI.dispathWarplane(1);
                }
            }
        }

        // prepareDistance is squared because distanceToPlane is squared.
        if (isShot == false && nowHealth > 0 && grounp_AI.coreAI.distanceState == DISTANCE_STATE.wait && distanceToPlane <= grounp_AI.myGroupFight.prepareDistance * grounp_AI.myGroupFight.prepareDistance &&
            Time.time - shootTime > AIData.shotIntervalTime * attackReduceScale)
        {
            updateAttack(UnityEngine.Random.Range(0f, 0.3f));
        }

    }

    /// 碰撞更新
    public void updataCollider()
    {
        // Colliders follow visibility only when no friendly groups exist; otherwise they are left
        // as they are.
        if (Friendly_AI.instance.grounpAIList.Count <= 0 && aiCollider != null)
        {
            if (checkIsVisiable())
            {
                if (!aiCollider.active)
                {
                    aiCollider.active = true;
                }
            }
            else
            {
                if (aiCollider.active)
                {
                    aiCollider.active = false;
                }
            }
        }

    }

    ///根据BOSS的时间和血量更新BOSS的射击阶段
    public void updateBossStage()
    {
        // Advances the stage once timeStage[next] seconds have passed since startTime. With [0,
        // 30, 60, 90], stage 0 becomes 1 at 30 s. It stops at stage 3 so next never passes 3, and
        // reduceHealth advances the same index by health.
        if (AIData.nowShootLoopIndex != 3 && AIData.isBoss)
        {
            //血量和时间
            float records = Time.time - AIData.startTime;
            if (records >= AIData.timeStage[AIData.nowShootLoopIndex + 1])
            {
                AIData.nowShootLoopIndex++;
                AIData.nowShootArrayIndex = 0;
            }
        }

    }

    public void updateCanSee()
    {
        // Only these map indices use occlusion raycasts; elsewhere, and for types without health
        // display, isCanSee is always true.
        if (GunshipGameData.mapIndex == 2
            || GunshipGameData.mapIndex == 4
            || GunshipGameData.mapIndex == 3
            )
        {
            if (AI_Style.checkCanShowHealth(type))
            {
                if (Time.time - checkMiddleColliderStartTime > checkMiddleColliderStayTime)
                {
                    checkMiddleColliderStartTime = Time.time;
                    if (checkNormalMiddleHaveCollider())
                    {
                        isCanSee = false;
                    }
                    else
                    {
                        isCanSee = true;
                    }
                }
            }
            else
            {
                isCanSee = true;
            }
        }
        else
        {
            isCanSee = true;
        }

    }


    public virtual void updateDieStay()
    {

    }

    public void updateHealth()
    {
        if (!isDied)
        {
            getCameraView();

            if (AI_Style.checkCanShowHealth(type))
            {
                // The bar stays drawn for unSeeStayTime after endSee, e.g. 0.5 s, and is then
                // hidden until startSee.
                if (Time.time - unSeeTime > unSeeStayTime && !isInVision)
                {
                    setHealthGuiFalse();
                }
                else //始终更新，判断遭受或主动射击子节点都要更新
                {
                    showNowHealth();
                }
            }
        }

    }

    public void updateMapSign()
    {
        if (!isDied)
        {
            if (signAim != null && AI_Style.checkCanShowHealth(type))
            {
                healthView = controler.so_camera.myCamera.WorldToViewportPoint(healthCenter.position);//本中心点变为白心点
                signAim.SetActiveRecursively(true);
                // The marker is hidden when behind the camera or blocked per the last
                // updateCanSee.
                if (healthView.z < 0 || !isCanSee)
                {
                    signAim.SetActiveRecursively(false);
                }
                else
                {
                    // This local holds the screen aspect ratio and hides the field of the same
                    // name.
                    float widthGuitexture = (float)Screen.width / (float)Screen.height;
                    float xPosition = -widthGuitexture + 2f * widthGuitexture * healthView.x;
                    float yPosition = -1 + 2 * healthView.y;

                    float aimPercent = setSignAimPercentDueToDistance();

                    if (aimPercent == -1)
                    {
                        signAim.SetActiveRecursively(false);
                    }
                    else
                    {
                        // The scale interpolates from 0.05 near to 0.03 far, so a fraction of 0.5
                        // gives 0.04.
                        float scale = (minScale - maxScale) * aimPercent + maxScale;
                        float diffY = (minDiff - maxDiff) * aimPercent + maxDiff;
                        signAim.transform.localScale = new Vector3(scale, scale, scale);
                        signAim.transform.localPosition = new Vector3(xPosition, yPosition + healthHigh, -2f);
                    }
                }
            }
        }



    }

    /// AI HealthMessage
    public void updateMessage()
    {
        //mapSign
        updateMapSign();
        // Runs after updateMapSign, and getCameraView inside it refreshes distanceToPlane, so the
        // map marker uses the previous frame's distance.
        updateHealth();


        updateState();  //确保AI只在范围内射击防止数组超出界限

        updateReachTimeShoot();

        weaponAI.armamentShotUpdate();

        updateBossStage();

        updataCollider();

        updateCanSee();

    }
}
