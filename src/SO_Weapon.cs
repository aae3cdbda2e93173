/*
 * Drives the player's weapon set and each weapon's ammunition. On the manager object, init() reads
 * the chosen plane's loadout string and clones weaponControler once for each allowed id. It adds
 * the matching subclass to each clone and binds each new weapon to the UI slot at the same list
 * index. Each weapon's init(property, controler) fills its counters. uiClickShotSetData() then
 * spends a round and, when the magazine empties and total ammo remains, schedules
 * addWeaponCanUseCount through Invoke to refill after a delay. The start* methods pass projectiles
 * to controler.pool with velocity scaled by weaponProperty.speed, and reAffordWeapon adds ammo
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

public class SO_Weapon : MonoBehaviour
{
    public SO_Controler controler;
    
    /// <summary>
    /// Template object cloned once for each loadout entry in init(); the clone receives the weapon
    /// subclass component.
    /// </summary>
    public GameObject weaponControler;

    [FormerlySerializedAs("superWeapon")]
    public SO_Weapon so_Weapon;

    [FormerlySerializedAs("ctWeaponList")]
    public List<SO_Weapon> soWeaponList = new List<SO_Weapon>();
    
    public ArmamentPropertyCvsReader.ArmamentProperty weaponProperty = new ArmamentPropertyCvsReader.ArmamentProperty();

    /// <summary>
    /// Total rounds granted: starts at nowClip and grows with reAffordWeapon. -1 marks unlimited
    /// ammo, which hides the clip counter. Rounds left overall are allCapcity - useCount.
    /// </summary>
    public int allCapcity;

    /// <summary>
    /// Rounds spent since init. It starts at 0 and only increases, so it never equals the -1
    /// unlimited marker.
    /// </summary>
    public int useCount;

    /// <summary>
    /// Full magazine size copied from capacityCount; it is the denominator for the circle fill in
    /// spriteInit and reAffordWeapon.
    /// </summary>
    public int allUseCount;

    /// <summary>
    /// Rounds left in the current magazine. Shooting is blocked at 0 until a refill sets it again.
    /// </summary>
    public int canUseCount;

    /// <summary>
    /// True while a refill is pending after the magazine emptied; addWeaponCanUseCount clears it.
    /// </summary>
    public bool isResume;

    public float resumeStartTime;

    /// <summary>
    /// Time.time of the last shot, compared with intervalTime in checkCanWeaponShoot.
    /// </summary>
    public float shootTime;

    public UISprite weaponTypeSprite;

    public UISprite weaponCircleSprite;

    public UILabel weaponClipLabel;

    // 对应游戏中背景板
    public GameObject weaponClipCountBackground;

    private string baseWeaponTypeSpriteStr = "weaponType";

    private string normalStr = "caozuojiemian_wuqidicen1";

    private string resumeStr = "caozuojiemian_wuqidicen1_h";
	
	public int shotCount;
	
	public GameObject target;
    public UIPanel weaponShotPanel;
    
	/// <summary>
	/// Set by the first SO_Weapon to run Awake. Weapons added later with AddComponent leave it
	/// unchanged.
	/// </summary>
	public static SO_Weapon instance;
    /// <summary>
    /// Refill callback scheduled by uiClickShotSetData; it acts only on an empty magazine. The
    /// magazine is refilled in full if enough total ammo remains or ammo is unlimited, otherwise
    /// with the remainder. Example: capacity 10, allCapcity 25 and useCount 20 give canUseCount 5
    /// and a half-filled circle.
    /// </summary>
    public void addWeaponCanUseCount()
    {
        if (this.canUseCount == 0)
        {
            this.weaponCircleSprite.spriteName = this.normalStr;
            this.isResume = false;
            if (this.allCapcity - this.useCount >= this.weaponProperty.capacityCount || this.allCapcity == -1)
            {
                this.canUseCount = this.weaponProperty.capacityCount;
                this.weaponCircleSprite.fillAmount = 1f;
            }
            else
            {
                this.canUseCount = this.allCapcity - this.useCount;
                this.countShow(this.weaponProperty.capacityCount, this.allCapcity - this.useCount);
            }
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// A shot needs at least one round and strictly more than intervalTime since the last shot.
    /// With intervalTime 0.5 and a shot at 10.0, the next shot is allowed only after 10.5.
    /// </summary>
    public bool checkCanWeaponShoot()
    {
        return this.canUseCount > 0 && Time.time - this.shootTime > this.weaponProperty.intervalTime;
    }

    /// <summary>
    /// Casts before dividing, so 5 of 10 gives 0.5 rather than integer 0.
    /// </summary>
    public void countShow(int all, int now)
    {
        this.weaponCircleSprite.fillAmount = (float)now / (float)all;
    }

    public void countShow(float allTime, float nowTime)
    {
        this.weaponCircleSprite.fillAmount = nowTime / allTime;
    }

    /// <summary>
    /// Formats the count as text; the type does not affect the result.
    /// </summary>
    public string getRightClipNum(int count, Armament.TYPE type)
    {
        return count + string.Empty;
    }

    /// <summary>
    /// Writes the aim point's offset from the aim parent on each axis as a fraction of the
    /// warplane's bullet spread distances.
    /// </summary>
    public virtual void getShotPercent(ref float x, ref float y)
    {
        Vector3 aimOffset = this.controler.warplane.targetAimPosition - this.controler.so_aim.aimParentGo.transform.position;
        x = aimOffset.x / this.controler.warplane.bulletDiffDistanceX;
        y = aimOffset.y / this.controler.warplane.bulletDiffDistanceY;
    }

    /// <summary>
    /// Manager entry point. It splits the saved loadout of the chosen plane and skips empty
    /// entries. A weapon is created only if the lock check passes, the level is the
    /// tracking-missile gift level, or teaching mode is on. In teaching mode the teaching loadout
    /// replaces the saved one. After the UI slots are set up, each weapon is bound to the slot at
    /// its list index, so skipped ids leave no gap.
    /// </summary>
    public virtual void init()
    {
		string text = DocFileData.planeLoadWeaponStr[DocFileData.choosePlaneIndex];
        if (GunshipGameData.isTeach)
        {
            text = "101|201||404||";
        }
        string[] weaponIdArr = text.Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
        for (int i = 0; i < weaponIdArr.Length; i++)
        {
            SO_Weapon weapon = null;
            if (!weaponIdArr[i].Equals(string.Empty))
            {
                ArmamentPropertyCvsReader.ArmamentProperty weaponProperty = ArmamentPropertyCvsReader.instance.getWeaponProperty(All_Powerful_Func.parseStrToInt(weaponIdArr[i]));
                if (DocFileData.checkThisWeaponIsLocked(weaponProperty.arrayIndex) || GunshipGameData.level == GlobalDefineData.GIVE_PLANE_TRACKING_MISSILE || GunshipGameData.isTeach)
                {
                    GameObject gameObject = UnityEngine.Object.Instantiate(this.weaponControler) as GameObject;
                    switch (weaponProperty.type)
                    {
                        case Armament.TYPE.bullet:
                            gameObject.name = "ct_bullet_clone";
                            weapon = gameObject.AddComponent<SO_Pill>();
                            break;
                        case Armament.TYPE.missile:
                            gameObject.name = "ct_missile_clone";
                            weapon = gameObject.AddComponent<SO_Dejectile>();
                            break;
                        case Armament.TYPE.ballisticMissile:
                            gameObject.name = "ct_ballistic_clone";
                            weapon = gameObject.AddComponent<SO_GunshotDejectile>();
                            break;
                        case Armament.TYPE.targetMissile:
                            gameObject.name = "ct_targetMissile_clone";
                            weapon = gameObject.AddComponent<SO_TrackDejectile>();
                            break;
                        case Armament.TYPE.rocket:
                            gameObject.name = "ct_rocket_clone";
                            weapon = gameObject.AddComponent<SO_Rocket>();
                            break;
                    }
                    // Each clone gets its own counters from the property row read for its id.
                    weapon.init(weaponProperty, this.controler);
                    this.soWeaponList.Add(weapon);
                }
            }
        }
        // The slots must exist before the binding loop reads weaponShootGoArr.
        this.controler.uiWeaponShoot.setWeaponShootNGUI();
        for (int j = 0; j < this.soWeaponList.Count; j++)
        {
            if (this.soWeaponList[j] != null)
            {
                this.soWeaponList[j].spriteInit(this.controler.uiWeaponShoot.weaponShootGoArr[j]);
                // Unlimited weapons show no clip number and hide its background; the others show
                // the total rounds granted.
                if (this.soWeaponList[j].allCapcity == -1)
                {
                    this.soWeaponList[j].weaponClipLabel.text = string.Empty;
                    NGUITools.SetActive(this.soWeaponList[j].weaponClipCountBackground, false);
                }
                else
                {
                    this.soWeaponList[j].weaponClipLabel.text = this.getRightClipNum(this.soWeaponList[j].allCapcity, this.soWeaponList[j].weaponProperty.type) + string.Empty;
                    NGUITools.SetActive(this.soWeaponList[j].weaponClipCountBackground, true);
                }
                // The type icon's sprite name is the base prefix plus the enum's integer value.
                this.soWeaponList[j].weaponTypeSprite.spriteName = this.baseWeaponTypeSpriteStr + (int)this.soWeaponList[j].weaponProperty.type;
            }
        }
    }

    /// <summary>
    /// Per-weapon setup. On the gift level or in teaching, a tracking missile with 32 or fewer
    /// rounds is restocked: 32 when the lock check fails, or 8 in teaching, which wins because it
    /// is set last. If clip or nowClip is -1, the weapon is unlimited. Total ammo caps the first
    /// magazine: capacity 10 with nowClip 4 gives canUseCount 4, while allUseCount stays 10.
    /// </summary>
    public virtual void init(ArmamentPropertyCvsReader.ArmamentProperty perperty, SO_Controler controler)
    {
        this.controler = controler;
        if (perperty.nowClip <= 32 && perperty.type == Armament.TYPE.targetMissile)
        {
            if (GunshipGameData.level == GlobalDefineData.GIVE_PLANE_TRACKING_MISSILE || GunshipGameData.isTeach)
            {
                if (!DocFileData.checkThisWeaponIsLocked(perperty.arrayIndex))
                {
                    perperty.nowClip = 32;
                }
                if (GunshipGameData.isTeach)
                {
                    perperty.nowClip = 8;
                }
            }
        }
        this.weaponProperty = perperty;
        // Starting at 0 keeps allCapcity - useCount equal to the rounds still available.
        this.useCount = 0;
        if (perperty.clip == -1 || perperty.nowClip == -1)
        {
            this.allCapcity = -1;
        }
        else
        {
            this.allCapcity = perperty.nowClip;
        }
        this.canUseCount = (this.allUseCount = perperty.capacityCount);
        if (this.canUseCount > this.allCapcity && this.allCapcity != -1)
        {
            this.canUseCount = this.allCapcity;
        }
    }

    /// <summary>
    /// True when the magazine is empty, whether or not a refill is pending.
    /// </summary>
    public bool isWeaponHaveNoClip()
    {
        return this.canUseCount <= 0;
    }

    /// <summary>
    /// Called on each shot. shootTime always updates, but rounds are spent only when the camera is
    /// not switched or the weapon is neither bullet nor missile. When the magazine reaches 0 and
    /// reduceClip reports ammo left, a refill is scheduled. A partial remainder shortens the wait
    /// in proportion: resumeAllTime 6, 5 rounds left and capacity 10 give 3 seconds.
    /// </summary>
    public virtual void uiClickShotSetData()
    {
        if (GunshipGameData.isTeach)
        {
            SO_Teach.instance.teachTouchScreen();
        }
        this.shootTime = Time.time;
        if (!SO_CameraShotFarAndNear.instance.isSwitched || (this.weaponProperty.type != Armament.TYPE.bullet && this.weaponProperty.type != Armament.TYPE.missile))
        {
            this.canUseCount--;
            this.useCount++;
            this.countShow(this.weaponProperty.capacityCount, this.canUseCount);
            // The label shows rounds left overall, not rounds left in the magazine.
            if (this.allCapcity != -1)
            {
                this.weaponClipLabel.text = this.getRightClipNum(this.allCapcity - this.useCount, this.weaponProperty.type) + string.Empty;
            }
            if (this.canUseCount <= 0 && this.reduceClip())
            {
                this.weaponCircleSprite.spriteName = this.resumeStr;
                this.isResume = true;
                this.resumeStartTime = Time.time;
                if (this.allCapcity - this.useCount >= this.weaponProperty.capacityCount || this.allCapcity == -1)
                {
                    Invoke("addWeaponCanUseCount", (float)this.weaponProperty.resumeAllTime);
                }
                else
                {
                    Invoke("addWeaponCanUseCount", (float)(this.weaponProperty.resumeAllTime * (this.allCapcity - this.useCount) / this.weaponProperty.capacityCount));
                }
            }
        }
    }

    public virtual void nguiClickShotWeapon(float percentX, float percentY)
    {
    }

    /// <summary>
    /// Returns false once every granted round is spent, which stops the refill. In that case, if
    /// checkHaveResumeWeapon is false and the lock check passes, it also switches the play state
    /// and starts the resume-weapon teaching flow.
    /// </summary>
    public bool reduceClip()
    {
        if (this.allCapcity == this.useCount && !DocFileData.checkHaveResumeWeapon() && DocFileData.checkThisWeaponIsLocked(this.weaponProperty.arrayIndex))
        {
            UI_OneItem.instance.playState = UI_Play.STATE.resumeWeaponTeach;
            SO_Teach.instance.teachResumeWeaponStart();
        }
        if (this.allCapcity == this.useCount)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Subtracts the rounds spent from nowClip and, when the lock check passes, stores the same
    /// negative change through DocFileData. Unlimited weapons are left unchanged. Each call
    /// subtracts the full useCount again.
    /// </summary>
    public void reduceWeaponNowClip()
    {
        if (this.weaponProperty.nowClip != -1)
        {
            this.weaponProperty.nowClip -= this.useCount;
            if (DocFileData.checkThisWeaponIsLocked(this.weaponProperty.arrayIndex))
            {
                DocFileData.setWeaponAddClip(this.weaponProperty.arrayIndex, -this.useCount);
            }
        }
    }

    /// <summary>
    /// Destroys every weapon object at once and empties the list.
    /// </summary>
    public void reset()
    {
        SO_Weapon[] weaponArr = soWeaponList.ToArray();
        for (int i = 0; i < weaponArr.Length; i++)
        {
            UnityEngine.Object.DestroyImmediate(weaponArr[i].gameObject);
        }
        this.soWeaponList.Clear();
    }

    /// <summary>
    /// Restores per-weapon UI state: hides the clip background of unlimited weapons again and
    /// clears isOldShow on tracking missiles.
    /// </summary>
    public void resumePlay()
    {
        for (int i = 0; i < this.soWeaponList.Count; i++)
        {
            if (this.soWeaponList[i] != null)
            {
                if (this.soWeaponList[i].allCapcity == -1)
                {
                    NGUITools.SetActive(this.soWeaponList[i].weaponClipCountBackground, false);
                }
                if (this.soWeaponList[i].weaponProperty.type == Armament.TYPE.targetMissile)
                {
                    this.soWeaponList[i].GetComponent<SO_TrackDejectile>().isOldShow = false;
                }
            }
        }
    }

    /// <summary>
    /// Adds one full magazine's worth of rounds.
    /// </summary>
    public void reAffordWeapon()
    {
        this.reAffordWeapon(this.weaponProperty.capacityCount);
    }

    /// <summary>
    /// Adds count rounds to both allCapcity and the property's nowClip, saves the change when the
    /// lock check passes, and updates the label. An empty magazine is set directly to count, so
    /// count 10 with allUseCount 10 shows a full circle. Unlimited weapons ignore the call.
    /// </summary>
    public void reAffordWeapon(int count)
    {
        if (this.allCapcity != -1)
        {
            this.allCapcity += count;
            this.weaponProperty.nowClip += count;
            if (DocFileData.checkThisWeaponIsLocked(this.weaponProperty.arrayIndex))
            {
                DocFileData.setWeaponAddClip(this.weaponProperty.arrayIndex, count);
            }
            this.weaponClipLabel.text = this.getRightClipNum(this.allCapcity - this.useCount, this.weaponProperty.type) + string.Empty;
            if (this.canUseCount == 0)
            {
                this.canUseCount = count;
                this.weaponCircleSprite.fillAmount = (float)this.canUseCount / (float)this.allUseCount;
            }
        }
    }

    /// <summary>
    /// Gives each limited weapon the count for its type. List entry i records its count in slot i-1
    /// of addCountArr. Slots with no matching weapon stay -1, and all four slots are passed to
    /// addClipAnimation.
    /// </summary>
    public void reAffordWeapon(int missileCount, int lineMissileCount, int targetMissileCount, int rocketMissileCount)
    {
        int[] addCountArr = new int[]
        {
            -1,
            -1,
            -1,
            -1
        };
        for (int i = 0; i < this.soWeaponList.Count; i++)
        {
            if (this.soWeaponList[i].weaponProperty.type == Armament.TYPE.missile && this.soWeaponList[i].weaponProperty.nowClip != -1)
            {
                this.soWeaponList[i].reAffordWeapon(missileCount);
                addCountArr[i - 1] = missileCount;
            }
            else if (this.soWeaponList[i].weaponProperty.type == Armament.TYPE.ballisticMissile && this.soWeaponList[i].weaponProperty.nowClip != -1)
            {
                this.soWeaponList[i].reAffordWeapon(lineMissileCount);
                addCountArr[i - 1] = lineMissileCount;
            }
            else if (this.soWeaponList[i].weaponProperty.type == Armament.TYPE.targetMissile && this.soWeaponList[i].weaponProperty.nowClip != -1)
            {
                this.soWeaponList[i].reAffordWeapon(targetMissileCount);
                addCountArr[i - 1] = targetMissileCount;
            }
            else if (this.soWeaponList[i].weaponProperty.type == Armament.TYPE.rocket && this.soWeaponList[i].weaponProperty.nowClip != -1)
            {
                this.soWeaponList[i].reAffordWeapon(rocketMissileCount);
                addCountArr[i - 1] = rocketMissileCount;
            }
        }
        this.controler.uiWeaponShoot.addClipAnimation(addCountArr[0], addCountArr[1], addCountArr[2], addCountArr[3]);
    }

    /// <summary>
    /// Finds the slot's sibling objects by lowercase name substring: the fill circle, the clip
    /// label and the clip background. A later match replaces an earlier one. canUseCount and
    /// allUseCount must be set first, because the fill is computed here.
    /// </summary>
    public void spriteInit(GameObject obj)
    {
        for (int childIndex = 0; childIndex < obj.transform.parent.childCount; childIndex++)
        {
            if (obj.transform.parent.GetChild(childIndex).name.ToLower().Contains("weaponcount"))
            {
                this.weaponCircleSprite = obj.transform.parent.GetChild(childIndex).gameObject.GetComponent<UISprite>();
                this.weaponCircleSprite.fillAmount = (float)this.canUseCount / (float)this.allUseCount;
                this.weaponCircleSprite.spriteName = this.normalStr;
            }
            if (obj.transform.parent.GetChild(childIndex).name.ToLower().Contains("weaponclipcount"))
            {
                this.weaponClipLabel = obj.transform.parent.GetChild(childIndex).gameObject.GetComponent<UILabel>();
            }
            if (obj.transform.parent.GetChild(childIndex).name.ToLower().Contains("countbounds"))
            {
                this.weaponClipCountBackground = obj.transform.parent.GetChild(childIndex).gameObject;
            }
        }
        this.weaponTypeSprite = obj.GetComponent<UISprite>();
    }
	
	/// <summary>
	/// Projectile velocity is the direction times the weapon speed plus the plane's velocity.
	/// </summary>
	public void startShootMissile(Vector3 bulletVelDir, Vector3 startPosition, Vector3 endPosition, Vector3 planeSpeed, bool isShootSth)
    {
        this.controler.pool.startShootMissile(bulletVelDir * weaponProperty.speed + planeSpeed, startPosition, endPosition, isShootSth, null, this, false, false);
    }

    public void startShootTrackMissile(Vector3 bulletVelDir, Vector3 startPosition, Vector3 endPosition, GameObject target, Vector3 planeSpeed, bool isShootAI, bool isShootSth)
    {
        this.controler.pool.startShootTrackMissile(bulletVelDir * weaponProperty.speed + planeSpeed, startPosition, endPosition, Vector3.zero, target, isShootAI, isShootSth, null, this, false);
    }

    /// <summary>
    /// Ballistic shots normalize the direction and ignore plane speed.
    /// </summary>
    public void startShotBallisticMissile(Vector3 dir, Vector3 startPosition, Vector3 endPosition, bool isShootSth)
    {
        this.controler.pool.startBallisticShoot(dir.normalized * weaponProperty.speed, startPosition, endPosition, isShootSth, null, this, false);
    }

    public void startShotBullet(Vector3 bulletVelDir, Vector3 startPosition, Vector3 endPosition, bool isShotSth, Vector3 planeSpeed)
    {
        this.controler.pool.startShootBullet(bulletVelDir * weaponProperty.speed + planeSpeed, startPosition, endPosition, isShotSth, null, this, false);
    }

    /// <summary>
    /// The rocket direction is normalized. Plane speed goes to the pool separately, along with the
    /// side and the count.
    /// </summary>
    public void startShotRocket(Vector3 bulletVelDir, Vector3 startPosition, Vector3 endPosition, Vector3 planeSpeed, bool isLeft, int count)
    {
        this.controler.pool.startRockShoot(bulletVelDir.normalized * weaponProperty.speed, startPosition, endPosition, planeSpeed, null, this, false, isLeft, count);
    }

    /// <summary>
    /// Empty hook for subclasses to override.
    /// </summary>
    public virtual void stopShootWeapon()
    {
    }
}
