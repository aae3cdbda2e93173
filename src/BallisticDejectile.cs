/*
 * Flies a pooled projectile in a straight line. init tags it and deactivates it, and shoot sets
 * the velocity, start point and flight time. FixedUpdate places it at startPosition plus elapsed
 * time times velocity, and it explodes through ballisticShootGoal when the collider test hits. If
 * nothing is hit, it is broken without damage one second after its planned flight time.
 */
using UnityEngine;

/// <summary>
/// 导弹类
/// </summary>
public class BallisticDejectile : Armament
{
    public BallisticDejectile() : base() { }

    public void correctMissile()
    {
        commonCorrectArmamentRotatioin(armamentVel);
    }

    public void ballisticShootGoal()
    {
        // Set first, so FixedUpdate stops handling this projectile once it has exploded.
        isDamage = true;

        // Shots with no baseAI split the weapon's damage across freCount; AI shots use the boss's
        // per-weapon values or the AI's flat attack and range.
        if (baseAI == null)
        {
            controler.pool.startBallisticEffect(true, endExplositionPosition, shootTarget.transform.parent, shootNormal, this);
            explosion(so_Armament.weaponProperty.damage / so_Armament.weaponProperty.freCount, so_Armament.weaponProperty.explosionRange);
        }
        else
        {
            controler.pool.startBallisticEffect(false, endExplositionPosition, shootTarget.transform.parent, shootNormal, this);
            if (baseAI.AIData.isBoss)
                explosion(baseAI.AIData.attackCount[baseAI.AIData.detailWeaponIndex], baseAI.AIData.weaponDetail[baseAI.AIData.detailWeaponIndex].attackRange);
            else
                explosion(baseAI.AIData.attack, baseAI.AIData.attackRange);
        }

        commonBreakArmament();
    }


    void FixedUpdate()
    {
        if (!isDamage)
        {
            if ((Time.time - shootStartTime) >= shootAllTime + 1)
            {
                commonBreakArmament();
                isDamage = true;
            }
            else
            {
                correctMissile();
            }
            transform.position = startPosition + (Time.time - shootStartTime) * armamentVel;

            // AI shots test for collisions only in the last 12 steps before planned arrival, while
            // the other shots test on every step. Example: 100 units at speed 50 give shootAllTime
            // 2, so with a 0.02 step testing starts at 1.76 s and the timeout comes at 3 s.
            if (baseAI != null && Time.time - shootStartTime >= shootAllTime - 12 * Time.deltaTime)
            {

                if (checkIsCrossCollider(armamentVel))
                {
                    ballisticShootGoal();
                }
            }
            else if (baseAI == null)
            {
                if (checkIsCrossCollider(armamentVel))
                {
                    ballisticShootGoal();
                }
            }
            updateTrailShine();
            updateParticle();
        }
    }

    public override void init(SO_Controler controler)
    {
        armamentType = Armament.TYPE.ballisticMissile;
        this.controler = controler;
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// 发射此导弹
    /// </summary>
    public override void shoot(Vector3 vel, Vector3 startPosition, Vector3 endPosition, bool isShootSth, Base_AI baseAI, SO_Weapon ct_Weapon,
    bool isAiShotAI)
    {
        this.isAiShotAI = isAiShotAI;

        this.baseAI = baseAI;
        so_Armament = ct_Weapon;
        this.isShootSth = isShootSth;
        commonBuildArmament();
        armamentVel = vel;
        this.startPosition = startPosition;
        transform.position = startPosition;
        Vector3 dDisPV = endPosition - startPosition;
        shootAllTime = dDisPV.magnitude / vel.magnitude;
        shootStartTime = Time.time;
        isDamage = false;
        correctMissile();
    }
}
