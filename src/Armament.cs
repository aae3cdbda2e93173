/*
 * Base MonoBehaviour that does the work shared by fired projectiles: bullets, missiles, ballistic
 * missiles, target missiles and rockets. commonBuildArmament pulls a model for the type from
 * controler.pool, parents it, and sets up its trail, shine panel and particle children. It also
 * picks a collision mask by side. Subclasses implement init and override whichever shoot overload
 * they use. In flight, checkIsCrossCollider raycasts ahead and records any hit, explosion deals
 * area damage to AI units, stage objects and the player's plane, and the update methods animate
 * the trail panel, particles, ground glow and rocket spin. isDamage stops delayed trail
 * re-enabling and hides particles, and commonBreakArmament deactivates the projectile and detaches
 * its model.
 */
using System;
using UnityEngine;

/// <summary>
/// 武器类型是抽象类
/// </summary>
public abstract class Armament : MonoBehaviour
{
    [Serializable]
    public enum PART { model = 0, scale, trail };
    /// <summary>
    /// armamentType selects the branch taken in commonBuildArmament, the ray look-ahead in
    /// checkIsCrossCollider, the damage-size checks and the pool lookup for the model.
    /// </summary>
    [Serializable]
    public enum TYPE { bullet = 0, missile, ballisticMissile, targetMissile, rocket, nothing };
    //-----------------------------------------------------------------   属性  begin
    /// <summary>
    /// 是否是友装
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("isFriendly")]
    public bool isFriend = false;

    /// <summary>
    /// 是否cameraLoop的武器编号
    /// </summary>
    public int index = 0;
    /// <summary>
    /// 武器类型
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("weaponType")]
    public Armament.TYPE armamentType = TYPE.bullet;

    /// <summary>
    /// 控制器
    /// </summary>
    public SO_Controler controler;

    /// <summary>
    /// 基础AI
    /// </summary>
    public Base_AI baseAI;

    /// <summary>
    /// When set, explosion schedules a camera shake, and the tank pass in explosion reads its
    /// weaponProperty.explosionRange, so that pass needs it set.
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("ct_Weapon")]
    public SO_Weapon so_Armament;
    /// <summary>
    /// 射线投射指针
    /// </summary>
    public RaycastHit ray;
    /// <summary>
    /// 碰撞层
    /// </summary>
    public int colliderLayer = 0;

    /// <summary>
    /// 武器刚体
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("weaponRigidbody")]
    public Rigidbody armamentRigidbody;

    /// <summary>
    /// 射击开始时间
    /// </summary>
    public float shootStartTime = 0f;
    /// <summary>
    /// 射击持续时间
    /// </summary>
    public float shootAllTime = 0f;
    /// <summary>
    /// 开始坐标
    /// </summary>
    public Vector3 startPosition;
    /// <summary>
    /// 结束坐标
    /// </summary>
    public Vector3 endExplositionPosition;
    /// <summary>
    /// 是否有射击目标
    /// </summary>
    public bool isShootSth = false;
    /// <summary>
    /// 射击目标
    /// </summary>
    public GameObject shootTarget;
    /// <summary>
    /// 法线
    /// </summary>
    public Vector3 shootNormal;
    /// <summary>
    /// 目标
    /// </summary>
    public GameObject target;
    /// <summary>
    /// 是否有伤害
    /// </summary>
    public bool isDamage = false;
    /// <summary>
    /// 粒子系统
    /// </summary>
    public ParticleSystem parSystem;
    /// <summary>
    /// 武器模型
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("weaponModel")]
    public GameObject armamentModel;
    /// <summary>
    /// 是否AI射击AI
    /// </summary>
    public bool isAiShotAI;

    /// <summary>
    /// 武器速度
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("weaponVel")]
    public Vector3 armamentVel;
   
    /// <summary>
    /// 描射计数
    /// </summary>
    public int rayCheckCount = 0;
    /// <summary>
    /// 闪动面板 
    /// </summary>
    public PanelFlash shine;
    /// <summary>
    /// 导弹尾气灵活面板
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("missileTrailShinePanel")]
    public GameObject dejectilyTrailShinePanel;
    /// <summary>
    /// --尾气缩放
    /// </summary>
    public float orgTrailShinePanelScale;
    /// <summary>
    /// 武器和飞机的距离
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("weaponDistancePlane")]
    public float armamentDistancePlane;
    /// <summary>
    /// 导弹粒子系统
    /// </summary>
    public ParticleSystem weaponParticleSys;
    /// <summary>
    /// 拖尾
    /// </summary>
    public TrailRenderer trailRender;
    /// <summary>
    /// 自身炸弹对象
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("selfMissileObj")]
    public GameObject selfDejectileObj;
    /// <summary>
    /// 导弹尾迹缩放百分比
    /// </summary>
    public float percent;
    /// <summary>
    /// Half-period, in seconds, of the pulse that updateTrailShine applies to the trail panel.
    /// </summary>
    private float lifeTime = 0.4f;
    //-----------------------------------------------------------------   属性  end


    /// <summary>
    /// 通用的显示武器
    /// </summary>
    public void commonBuildArmament()
    {
        // Cleared so that updateShinePanel fetches a panel from the pool the first time it needs
        // one during this flight.
        shine = null;
        // A projectile with no owning AI counts as friendly; an AI projectile takes its group's
        // side.
        bool isFriendly = true;
        if (baseAI != null)
        {
            isFriendly = baseAI.grounp_AI.isFriend;
        }

        // The pool lookup is keyed by type and by whether an AI fired it. The model is placed at
        // the projectile's origin with no rotation, so it follows this transform.
        armamentModel = controler.pool.getPartObj(armamentType, (baseAI != null));      
        armamentModel.transform.parent = transform;
        armamentModel.transform.localPosition = Vector3.zero;
        armamentModel.transform.localRotation = Quaternion.identity;
        if (armamentType == TYPE.missile)
        {
            // Missile panels start at scale 3; updateTrailShine later rescales the panel's x and z
            // from this base.
            orgTrailShinePanelScale = 3;
            // A child becomes the shine panel only if its name contains "panel", ignoring case;
            // when several children match, the last one wins.
            for (int i = 0; i < armamentModel.transform.childCount; ++i)
            {
                if (armamentModel.transform.GetChild(i).name.ToLower().Contains("panel"))
                {
                    dejectilyTrailShinePanel = armamentModel.transform.GetChild(i).gameObject;
                    dejectilyTrailShinePanel.transform.localScale = new Vector3(orgTrailShinePanelScale, orgTrailShinePanelScale, orgTrailShinePanelScale);
                }
            }
            // For AI missiles the trail is hidden and turned back on 0.1 s later. Invoke finds
            // trailSetTrue by its name, so renaming that method breaks this without an error.
            if (baseAI != null && !SO_MobileLayer.checkBigMissileTrailNotHaveRender())
            {
                trailRender = armamentModel.GetComponent<TrailRenderer>();
                trailRender.enabled = false;
                this.Invoke("trailSetTrue", 0.1f);
            }
        }
        else if (armamentType == TYPE.ballisticMissile || armamentType == TYPE.rocket || armamentType == TYPE.targetMissile)
        {
            // Player-fired heavy projectiles get base panel scale 13, and AI ones get 7.
            if (baseAI == null)
            {
                orgTrailShinePanelScale = 13;
            }
            else
            {
                orgTrailShinePanelScale = 7;
            }
            for (int i = 0; i < armamentModel.transform.childCount; ++i)
            {
                if (armamentModel.transform.GetChild(i).name.ToLower().Contains("panel"))
                {
                    dejectilyTrailShinePanel = armamentModel.transform.GetChild(i).gameObject;
                    // Only player panels get a size here: 60% of base when the panel will not be
                    // animated (13 × 0.6 = 7.8), otherwise 20% (2.6), which is where the opening
                    // ramp in updateTrailShine begins.
                    if (!SO_MobileLayer.checkWeaponShinePanelDelete() && baseAI == null)
                    {
                        if (SO_MobileLayer.checkSelfWeaponPanelShineNotUpdate())
                        {
                            dejectilyTrailShinePanel.transform.localScale = new Vector3(orgTrailShinePanelScale * 0.6f, orgTrailShinePanelScale * 0.6f, orgTrailShinePanelScale * 0.6f);
                        }
                        else
                        {
                            dejectilyTrailShinePanel.transform.localScale = new Vector3(orgTrailShinePanelScale * 0.2f, orgTrailShinePanelScale * 0.2f, orgTrailShinePanelScale * 0.2f);
                        }
                    }
                }
                else if (armamentModel.transform.GetChild(i).particleSystem != null)
                {
                    weaponParticleSys = armamentModel.transform.GetChild(i).particleSystem;
                    if (armamentType == TYPE.ballisticMissile)
                    {
                        weaponParticleSys.emissionRate = 20;
                    }
                    if (armamentType == TYPE.targetMissile)
                    {
                        weaponParticleSys.emissionRate = 25;
                    }
                    // Rocket particles stay inactive for 0.2 s until particleSetTrue turns them
                    // back on.
                    if (armamentType == TYPE.rocket)
                    {
                        weaponParticleSys.emissionRate = 30;
                        weaponParticleSys.gameObject.active = false;
                        this.Invoke("particleSetTrue", 0.2f);
                    }
                }
                else if (armamentModel.transform.GetChild(i).name.ToLower().Contains("self"))
                {
                    // Kept for updateState, which spins this child on every call.
                    selfDejectileObj = armamentModel.transform.GetChild(i).gameObject;
                }
            }
            // The trail is hidden now and re-enabled by trailSetTrue after 0.2 s, or 0.7 s for
            // rockets, unless the projectile has been reset by then.
            trailRender = armamentModel.GetComponent<TrailRenderer>();
            if (trailRender != null)
                trailRender.enabled = false;
            if (armamentType != TYPE.rocket)
            {
                this.Invoke("trailSetTrue", 0.2f);
            }
            else
            {
                this.Invoke("trailSetTrue", 0.7f);
            }
        }        
        // The layer and mask follow the side. colliderLayer becomes the mask for the raycasts in
        // checkIsCrossCollider and the overlap test in explosion.
        if (isFriendly)
        {
            All_Powerful_Func.setLayer(armamentModel, "FriendlyWeapon");
            colliderLayer = 257;
        }
        else
        {
            All_Powerful_Func.setLayer(armamentModel, "EnemyWeapon");
            colliderLayer = 66049;
        }
    }


    /// <summary>
    /// 初始化武器
    /// </summary>
    /// <param name="controler"></param>
    public abstract void init(SO_Controler controler);

    /// <summary>
    /// 检查是否跨越碰撞器
    /// </summary>
    public bool checkIsCrossCollider(Vector3 vel)
    {
        // Looks ahead along vel by a multiple of one physics step's travel: 3.5 steps for player
        // bullets, 1 for AI bullets and 2.5 for other types. For example, at 100 units/s with a
        // 0.02 s step, a player bullet checks 7 units ahead.
        if (armamentType == TYPE.bullet)
        {           
            if (baseAI == null)
            {
                if (Physics.Raycast(transform.position, vel, out ray, vel.magnitude * Time.fixedDeltaTime * 3.5f, colliderLayer))
                {
                    // On a hit, the projectile snaps to the hit point. That point, the object hit
                    // and the surface normal are stored for the caller's impact handling.
                    transform.position = ray.point;
                    endExplositionPosition = transform.position;
                    shootTarget = ray.collider.gameObject;
                    shootNormal = ray.normal;
                    return true;
                }
            }
            else
            {
                if (Physics.Raycast(transform.position, vel, out ray, vel.magnitude * Time.fixedDeltaTime * 1f, colliderLayer))
                {
                    transform.position = ray.point;
                    endExplositionPosition = transform.position;
                    shootTarget = ray.collider.gameObject;
                    shootNormal = ray.normal;
                    return true;
                }
            }
        }
        else
        {
            // Every type except target missiles raycasts only on alternate calls. The counter is 0
            // on the first call, which checks, and 1 on the next, which returns false without
            // moving anything.
            if (armamentType != TYPE.targetMissile)
            {
                if (rayCheckCount++ % 2 != 0)
                    return false;
            }
            if (Physics.Raycast(transform.position, vel, out ray, vel.magnitude * Time.fixedDeltaTime * 2.5f, colliderLayer))
            {
                transform.position = ray.point;
                endExplositionPosition = transform.position;
                shootTarget = ray.collider.gameObject;
                shootNormal = ray.normal;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查弹药伤害是否达到较大状态
    /// </summary>
    /// <returns></returns>
    public bool checkDejectileDamageIsBig()
    {
        return armamentType == TYPE.ballisticMissile;
    }
    /// <summary>
    /// 检查弹药伤害是否已经达到很大状态
    /// </summary>
    /// <returns></returns>
    public bool checkDejectileDamageIsVeryBig()
    {
        // True only for rockets and target missiles; dejectileExploCameraShake shakes the camera
        // only for these.
        if (armamentType != TYPE.rocket && armamentType != TYPE.targetMissile)
        {
            return false;
        }
        return true;
    }



    /// <summary>
    /// Damages baseAI only when no collider in the list has target as its parent, so a unit already
    /// caught by explosion's overlap loop is not damaged a second time. this.baseAI is passed as
    /// the source of the damage.
    /// </summary>
    public void checkReduceHealth(Base_AI baseAI, GameObject target, Collider[] collider, float damage)
    {
        bool isCanReduceHealth = false;
        for (int i = 0; i < collider.Length; ++i)
        {
            if (collider[i].transform.parent != null && target == collider[i].transform.parent.gameObject)
            {
                isCanReduceHealth = true;
            }
        }
        if (!isCanReduceHealth)
        {
            baseAI.reduceHealth(damage, this.baseAI, armamentType);
        }
    }


    /// <summary>
    /// /矫正武器的朝向  -- 通用类用
    /// </summary>
    public void commonCorrectArmamentRotatioin(Vector3 vel)
    {
        // LookRotation has no direction to face for a zero vector, so a stopped projectile gets
        // the identity rotation instead.
        if (vel == Vector3.zero)
        {
            transform.rotation = Quaternion.identity;
        }
        else
        {
            transform.rotation = Quaternion.LookRotation(vel);            
        }
    }

    /// <summary>
    /// 炸弹爆炸
    /// </summary>
    public virtual void explosion(float damage, float explosionRange)
    {
        if (so_Armament != null)
        {
            // The shake runs 0.1 s later and is found by method name, so renaming
            // dejectileExploCameraShake breaks it without an error.
            this.Invoke("dejectileExploCameraShake", 0.1f);
        }

        Collider[] colliders = null;
        if (SO_MobileLayer.checkStageDeleteAll())
        {
            colliders = Physics.OverlapSphere(gameObject.transform.position, explosionRange, colliderLayer - 1);
        }
        else
        {
            colliders = Physics.OverlapSphere(gameObject.transform.position, explosionRange, colliderLayer);
        }
        // transLast holds the parent handled last. Back-to-back colliders belonging to the same
        // ship, or to the player's plane, deal damage once, while other AI units take damage for
        // every collider.
        Transform transLast = null;
        for (int i = 0; i < colliders.Length; ++i)
        {
            Transform tp = colliders[i].transform.parent;
            if(tp == null)
            {
                continue;
            }
            // AI units are looked up on the collider's parent and stage objects on the collider
            // itself. A collider with no parent is skipped even if it carries a Stage_AI.
            Base_AI base_ai = tp.GetComponent<Base_AI>();
            Stage_AI stage_ai = colliders[i].GetComponent<Stage_AI>();
            if (base_ai != null)
            {
                if (base_ai.name.Contains("ship"))
                {
                    if (transLast != tp)
                    {
                        base_ai.reduceHealth(damage, baseAI, armamentType);
                        transLast = tp;
                    }
                }
                else
                {
                    base_ai.reduceHealth(damage, baseAI, armamentType);
                }
            }
            else if (stage_ai != null)
            {
                stage_ai.explosion(damage);
            }
            else if (tp == controler.so_plane.planeSelf.transform)
            {
                if(transLast != tp)
                {
                    transLast = tp;
                    // The plane is given the projectile's velocity, taken from its rigidbody when
                    // it has one and from armamentVel otherwise.
                    if (armamentRigidbody != null)
                    {
                        controler.so_plane.reduceHealth(armamentType, damage, armamentRigidbody.velocity);
                    }
                    else
                    {
                        controler.so_plane.reduceHealth(armamentType, damage, armamentVel);
                    }
                }
            }
        }
        // Extra pass for player-fired projectiles. Every active, living, hostile tank within
        // explosionRange + 11 goes through checkReduceHealth, which skips tanks already hit above.
        // Distances are compared squared: with explosionRange 20 the limit is 31² = 961, so a tank
        // 30 units away (900) qualifies.
        if (SO_MobileLayer.checkColliderNotAllRight())
        {
            if (baseAI == null)
            {
                Base_AI baseValue;
                for (int i = 0; i < Hostile_AI.instance.baseAIList.Count; ++i)
                {
                    baseValue = Hostile_AI.instance.baseAIList[i];
                    if (baseValue.gameObject.active &&
                        !baseValue.isDied &&
                        baseValue.showType == Base_AI.SHOW_TYPE.tank &&
                         !baseValue.grounp_AI.isFriend)
                    {
                        float distance = Vector3.SqrMagnitude(transform.position - baseValue.transform.position);
                        float dejectileRange = (so_Armament.weaponProperty.explosionRange + 11);
                        dejectileRange *= dejectileRange;
                        if (distance < dejectileRange)
                        {
                            checkReduceHealth(baseValue, baseValue.gameObject, colliders, damage);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the squared distance, so callers must compare it against squared limits.
    /// </summary>
    public float getDistance(Vector3 a, Vector3 b)
    {
        return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z);
    }

    /// <summary>
    /// 炸弹爆炸屏幕抖动
    /// </summary>
    public void dejectileExploCameraShake()
    {
        // The shake applies only within 600 units of the player's plane, compared squared as
        // 360000.
        if (getDistance(transform.position, controler.so_plane.planeSelf.transform.position) <= (600f * 600f))
        {
            if (checkDejectileDamageIsVeryBig())
            {
                controler.so_cameraShake.veryBigMissileExplosionShake();
            }
        }
    }

    /// <summary>
    /// 开启粒子系统
    /// </summary>
    public void particleSetTrue()
    {
        if (weaponParticleSys !=null)
            weaponParticleSys.gameObject.active = true;
    }

    /// <summary>
    /// 重置武器
    /// </summary>
    public void reset()
    {
        // isDamage is set first, so any pending trailSetTrue leaves the trail off and
        // updateParticle keeps the particles hidden.
        isDamage = true;
        commonBreakArmament();
    }

    /// <summary>
    /// 毁灭武器
    /// </summary>
    public void commonBreakArmament()
    {
        if (shine != null)
        {
            shine.dishappen();
        }
        shootAllTime = 0f;
        if (trailRender != null)
            trailRender.enabled = false;
        if (weaponParticleSys != null)
        {
            weaponParticleSys.Stop();
            weaponParticleSys.Clear();
        }
        // The whole hierarchy is deactivated, then the model is moved up to this object's parent,
        // which detaches it from the projectile. The next commonBuildArmament parents a model
        // again.
        gameObject.SetActiveRecursively(false);
        if (armamentModel != null)
            armamentModel.transform.parent = transform.parent;
    }


    /// <summary>
    /// 射击
    /// </summary>
    /// <param name="vel">速度</param>
    /// <param name="startPosition">当前位置</param>
    /// <param name="ct_Weapon">武器数据类</param>
    /// <param name="isAiShotAI">是否AI射击AI</param>
    public virtual void shoot(Vector3 vel, Vector3 startPosition, Base_AI baseAI, SO_Weapon ct_Weapon, bool isAiShotAI) { }

    /// <summary>
    /// 射击
    /// </summary>
    /// <param name="vel">速度</param>
    /// <param name="startPosition">当前位置</param>
    /// <param name="dirVel">偏差方向的速度</param>
    /// <param name="ct_Weapon">武器数据类</param>
    /// <param name="isAiShotAI">是否AI射击AI</param>
    public virtual void shoot(Vector3 vel, Vector3 startPosition, Vector3 dirVel, Base_AI baseAI, SO_Weapon ct_Weapon, bool isAiShotAI) { }

    /// <summary>
    /// 射击
    /// </summary>
    /// <param name="vel">速度</param>
    /// <param name="startPosition">当前位置</param>
    /// <param name="endPosition">结束位置</param>
    /// <param name="isShootGoal">是否向目标射击</param>
    /// <param name="ct_Weapon">武器数据类</param>
    /// <param name="isAiShotAI">是否AI射击AI</param>
    public virtual void shoot(Vector3 vel, Vector3 startPosition, Vector3 endPosition,
        bool isShootGoal, Base_AI baseAI, SO_Weapon ct_Weapon, bool isAiShotAI) { }

    /// <summary>
    /// 射击  --拥有AIBlend的射击方式
    /// </summary>
    /// <param name="vel">速度</param>
    /// <param name="startPosition">当前位置</param>
    /// <param name="endPosition">结束位置</param>
    /// <param name="isShootGoal">是否向目标射击</param>
    /// <param name="ct_Weapon">武器数据类</param>
    /// <param name="isAiShotAI">是否AI射击AI</param>
    public virtual void shoot(Vector3 vel, Vector3 startPosition, Vector3 endPosition,
        bool isShootGoal, Base_AI baseAI, SO_Weapon ct_Weapon, bool isAiShotAI, bool isAIBlend) { }

    /// <summary>
    /// 射击
    /// </summary>
    /// <param name="vel">速度</param>
    /// <param name="startPosition">当前位置</param>
    /// <param name="endPosition">结束位置</param>
    /// <param name="dirVel">偏差方向的速度</param>
    /// <param name="ct_Weapon">武器数据类</param>
    /// <param name="isAiShotAI">是否AI射击AI</param>
    public virtual void shoot(Vector3 vel, Vector3 startPosition, Vector3 endPosition, Vector3 dirVel,
        Base_AI baseAI, SO_Weapon ct_Weapon, bool isAiShotAI, bool isLeftShot, int count) { }

    /// <summary>
    /// 射击      --导弹专用
    /// </summary>
    /// <param name="vel">速度</param>
    /// <param name="startPosition">当前位置</param>
    /// <param name="endPosition">结束位置</param>
    /// <param name="diff">偏差向量</param>
    /// <param name="target">射击目标</param>
    /// <param name="isShootGoal">是否向目标射击</param>
    /// <param name="isShootGround">是否对地射击</param>
    /// <param name="ct_Weapon">武器数据类</param>
    /// <param name="isAiShotAI">是否AI射击AI</param>
    public virtual void shoot(Vector3 vel, Vector3 startPosition, Vector3 endPosition,
        Vector3 diff, GameObject target, bool isShootGoal, bool isShootGround, Base_AI baseAI, SO_Weapon ct_Weapon, bool isAiShotAI) { }

    /// <summary>
    /// 开启拖尾
    /// </summary>
    public void trailSetTrue()
    {
        // Runs from Invoke, and does nothing once the projectile has been reset.
        if (!isDamage && trailRender != null)
        {
            trailRender.enabled = true;
        }
    }

    /// <summary>
    /// 更新粒子系统
    /// </summary>
    public void updateParticle()
    {
        if (weaponParticleSys != null)
        {
            if (!isDamage)
            {
                // Particles show only while undamaged and within 300 units of the player's plane.
                // The distance used is armamentDistancePlane as last set by updateTrailShine.
                if (armamentDistancePlane > 300)
                {
                    weaponParticleSys.gameObject.active = false;
                }
                else
                {
                    weaponParticleSys.gameObject.active = true;
                }
            }
            if (isDamage)
            {
                weaponParticleSys.gameObject.active = false;
            }
        }
    }

    /// <summary>
    /// 更新闪动面板
    /// </summary>
    public void updateShinePanel()
    {
        if (SO_MobileLayer.checkShineBackPanelHave())
        {
            Vector3 vel = rigidbody.position;
            Vector3 hitPoint = Vector3.zero;
            Vector3 hitNormal = Vector3.zero;
            // Ground glow: a downward ray of length 1000 with mask 1 is cast from where the body
            // will be after one physics step.
            if (All_Powerful_Func.checkRay(rigidbody.position + rigidbody.velocity * Time.fixedDeltaTime, Vector3.down, ref hitPoint, ref hitNormal, 1000, 1))
            {
                // vel holds the current position, and its height above the ground hit is measured
                // here. Within 100 units, a pooled panel is fetched once and shown at the hit
                // point with that height; higher up, or with no ground hit, any existing panel is
                // hidden.
                if (vel.y - hitPoint.y <= 100f)
                {
                    if (shine == null)
                    {
                        shine = controler.pool.getPanelShine((baseAI != null));
                    }
                    shine.happen(hitPoint, hitNormal, vel.y - hitPoint.y);
                }
                else
                {
                    if (shine != null)
                    {
                        shine.dishappen();
                    }
                }
            }
            else
            {
                if (shine != null)
                {
                    shine.dishappen();
                }
            }
        }
    }

    /// <summary>
    /// 更新状态
    /// </summary>
    public void updateState()
    {
        if (armamentType == TYPE.rocket && selfDejectileObj != null)
        {
            // Rotates the "self" child 20 degrees about its forward axis on every call, so the
            // spin rate depends on how often this is called.
            selfDejectileObj.transform.Rotate(Vector3.forward, 20);
        }
    }

    /// <summary>
    /// 更新尾气面板
    /// </summary>
    public void updateTrailShine()
    {
        // The pulse is a triangle wave with a period of 2 × lifeTime = 0.8 s. tempPercent becomes
        // the elapsed time modulo 0.8, and percent falls from 1 to 0 over the first 0.4 s, then
        // rises back.
        if (!SO_MobileLayer.checkSelfWeaponPanelShineNotUpdate() && dejectilyTrailShinePanel != null)
        {
            if (armamentType == TYPE.missile)
            {
                armamentDistancePlane = Vector3.Distance(transform.position, controler.so_plane.planeSelf.transform.position);
                float tempPercent = (Time.time - shootStartTime);
                tempPercent = tempPercent / (2 * lifeTime);
                // Example: 1.0 s after launch, 1.0 / 0.8 = 1.25, whose fraction 0.25 × 0.8 = 0.2,
                // so percent = 1 − 0.2 / 0.4 = 0.5.
                tempPercent = (tempPercent - (int)tempPercent) * 2 * lifeTime;
                if (tempPercent < lifeTime)
                {
                    percent = 1 - tempPercent / lifeTime;
                }
                else
                {
                    percent =  (tempPercent - lifeTime) / lifeTime;
                }
                // The x and z scale grow with distance and pulse between 30% and 100%. At 200
                // units with base 3: (200 × 0.005 + 3) × (0.5 × 0.7 + 0.3) = 4 × 0.65 = 2.6. The y
                // scale stays 1.
                dejectilyTrailShinePanel.transform.localScale = new Vector3((armamentDistancePlane * 0.005f + orgTrailShinePanelScale) * (percent * 0.7f + 0.3f), 1f, (armamentDistancePlane * 0.005f + orgTrailShinePanelScale) * (percent * 0.7f + 0.3f));//World
            }
            else if (baseAI == null)
            {
                armamentDistancePlane = Vector3.Distance(transform.position, controler.so_plane.planeSelf.transform.position);
                float tempPercent = (Time.time - shootStartTime);
                tempPercent = tempPercent / (2 * lifeTime);
                tempPercent = (tempPercent - (int)tempPercent) * 2 * lifeTime;
                if (tempPercent < lifeTime)
                {
                    percent = 1 - tempPercent / lifeTime;
                }
                else
                {
                    percent = (tempPercent - lifeTime) / lifeTime;
                }
                // Player heavy projectiles first ramp from 20% to 100% of base over 0.3 s,
                // continuing from the 20% size set at build. At 0.15 s with base 13 the scale is
                // 13 × 0.6 = 7.8.
                if (Time.time - shootStartTime < 0.3f)
                {
                    dejectilyTrailShinePanel.transform.localScale = new Vector3(orgTrailShinePanelScale * (0.2f +(0.8f * (Time.time - shootStartTime) / 0.3f)), 1f, orgTrailShinePanelScale * (0.2f + (0.8f * (Time.time - shootStartTime) / 0.3f)));//World
                }
                else
                {
                    dejectilyTrailShinePanel.transform.localScale = new Vector3((armamentDistancePlane * 0.005f + orgTrailShinePanelScale) * (percent * 0.7f + 0.3f), 1f, (armamentDistancePlane * 0.005f + orgTrailShinePanelScale) * (percent * 0.7f + 0.3f));//World
                }
            }
        }
    }
}
