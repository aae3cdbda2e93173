/*
 * Runs the super-weapon power meter and the camera pull-back zoom that goes with it. The saved
 * charge lives in DocFileData.powerCount, and 500 counts as full. Tapping a full meter calls
 * haveSwitch, which starts the far zoom and drains the meter over switchstayTime. When the meter
 * reaches zero, the camera eases back near. Pickups call supplyPercent, which animates the meter
 * over 0.4 s, or defers the pickup while the switch is active. Update drives every timed
 * interpolation, but only while the game has started and is neither paused nor ended.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class SO_CameraShotFarAndNear : UI_BaseLogic
{
    /// <summary>
    /// 45 is the resting field of view. The same value appears as a literal throughout this class.
    /// </summary>
    private const float cameraViewMax = 45f;
    [FormerlySerializedAs("nowZ")]
    public float zCurrent;
    [FormerlySerializedAs("initCircirY")]
    public float circirY;
    [FormerlySerializedAs("havePercent")]
    public float percentCurrent;
    [FormerlySerializedAs("aimParentInterval")]
    public float aimParentInterValue = 0.0036f;
    [FormerlySerializedAs("circleInterval")]
    public float circleInterValue = 1.85f;
    [FormerlySerializedAs("isSwithch")]
    public bool isSwitched;
    [FormerlySerializedAs("switchParent")]
    public GameObject switchParentGo;
    [FormerlySerializedAs("startSwitchButton")]
    public GameObject startSwitchBtn;
    [FormerlySerializedAs("buttonTweenScale")]
    public GameObject tweenScaleBtn;
    [FormerlySerializedAs("progressSprite")]
    public UISprite progressSpr;
    public UIPanel uipanel;
    public float startPercent;
    public float endPercent;
    [FormerlySerializedAs("isSupply")]
    public bool isSupplyed;
    [FormerlySerializedAs("supplyStartTime")]
    public float supplyToStartTime;
    [FormerlySerializedAs("supplyStayTime")]
    public float supplyToStayTime;
    [FormerlySerializedAs("isEndSupply")]
    public bool isEndSupplyed;
    [FormerlySerializedAs("endSupplyPercent")]
    public float endSupplingPercent;
    public bool isStartPower;
    public bool isTriggerPower;
    /// <summary>
    /// Seconds for a full minZ to maxZ move. A partial move takes a proportional share of it.
    /// </summary>
    private float allTime = 0.5f;
    /// <summary>
    /// startFar copies these two values into maxZ and cameraViewMin, which replaces their initial
    /// 15 and 37.
    /// </summary>
    private float bulletSingleZ = 24f;
    private float bulletView = 37f;
    private float cameraViewMin = 37f;
    private float cameraViewNow = 45f;
    private float cameraViewStart;
    private bool isFar;
    private bool isNear;
    private float maxZ = 15f;
    private float minZ;
    private UI_BaseButton nguiStartSwitchButton;
    private float startTime;
    private float startZ;
    private float stayTime;
    private float switchStartTime;
    /// <summary>
    /// Seconds a full meter takes to drain once switched on.
    /// </summary>
    private float switchstayTime = 20f;
    private float switchUpdateTime;
    public static SO_CameraShotFarAndNear instance;
    private Armament.TYPE type;

    private void Awake()
    {
        instance = this;
    }

    public override void commonTapButton(UI_BaseButton obj)
    {
        // Fires when the meter is full and neither a switch nor a supply animation is running. It
        // also fires whenever the saved power-started flag is 0, at any charge.
        if (((this.percentCurrent >= 1f) && (!this.isSwitched && !this.isSupplyed)) || (DocFileData.isStartPower == 0))
        {
            this.haveSwitch();
        }
    }

    public void die()
    {
        this.over();
    }

    public void display()
    {
        // A charge from 0.01 to 0.06 is drawn as 0.06 so that a small nonzero charge stays
        // visible. Values below 0.01 are drawn as they are.
        if ((this.percentCurrent >= 0.01f) && (this.percentCurrent <= 0.06f))
        {
            this.progressSpr.fillAmount = 0.06f;
        }
        else
        {
            this.progressSpr.fillAmount = this.percentCurrent;
        }
        // Until power has been started in the save, the bar is always drawn full.
        if (DocFileData.isStartPower == 0)
        {
            this.progressSpr.fillAmount = 1f;
        }
    }

    public void glusPercent(float percent)
    {
        if (this.isStartPower)
        {
            this.percentCurrent -= percent;
            if (this.percentCurrent <= 0f)
            {
                // Reloads the meter from the saved count, which haveSwitch zeroed and which holds
                // only pickups gathered since, then ends full state and starts the ease back to
                // near.
                this.init();
                this.isSwitched = false;
                GunshipGameData.isFullState = false;
                this.startNear();
                this.toNear();
                // Pickups taken during the switch were already added to powerCount and summed in
                // endSupplingPercent. Here they are taken back out and replayed through
                // supplyPercent, now in the non-switched branch, so the bar animates up from zero.
                // For example, 0.2 picked up gives powerCount 100, then 0, then 100 again, and the
                // bar animates 0 to 0.2.
                if (this.isEndSupplyed)
                {
                    DocFileData.powerCount -= (int) Mathf.Round(this.endSupplingPercent * 500f);
                    this.percentCurrent = DocFileData.powerCount / 500f;
                    this.supplyPercent(this.endSupplingPercent);
                }
            }
            this.display();
        }
    }

    public void haveSwitch()
    {
        PlatformCenter.openAim(GunshipGameData.level);
        this.startFar();
        this.isSwitched = true;
        GunshipGameData.isFullState = true;
        // Both times start equal, so the first drain step in Update measures from this moment.
        this.switchUpdateTime = this.switchStartTime = Time.time;
        NGUITools.SetActive(this.tweenScaleBtn, false);
        // Only the saved count is zeroed. percentCurrent keeps its value so that Update can drain
        // the displayed bar gradually.
        DocFileData.powerCount = 0;
        DocFileData.setPowerCount();
        DocFileData.startPower();
        SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.USE_SUPER_WEAPON);
        this.isTriggerPower = false;
        // Using the weapon during the power tutorial ends the tutorial and returns to normal play.
        if (UI_OneItem.instance.playState == UI_Play.STATE.powerTeach)
        {
            UI_OneItem.instance.playState = UI_Play.STATE.play;
            SO_Teach.instance.teachPowerEnd();
        }
    }

    public void init()
    {
        // Converts the saved count to a fraction, for example 250 / 500 = 0.5.
        this.percentCurrent = DocFileData.powerCount / 500f;
        this.display();
        this.initUI();
    }

    public void initUI()
    {
        // The power feature is enabled once it has been started in the save, or once levelPass
        // reaches POWER_START_LEVEL.
        if ((DocFileData.isStartPower == 0) && (DocFileData.levelPass < GlobalDefineData.POWER_START_LEVEL))
        {
            this.isStartPower = false;
        }
        else
        {
            this.isStartPower = true;
        }
        // At exactly the start level, with power not yet started, the meter is filled to 500 and
        // the tutorial is scheduled for 3 s later. Invoke finds the method by name, so the string
        // must match teachPowerStart.
        if ((DocFileData.isStartPower == 0) && (DocFileData.levelPass == GlobalDefineData.POWER_START_LEVEL))
        {
            this.isTriggerPower = true;
            DocFileData.powerCount = 500;
            DocFileData.setPowerCount();
            this.display();
            base.Invoke("teachPowerStart", 3f);
        }
        // Recomputed after any grant above, so the button check below sees the full charge.
        this.percentCurrent = DocFileData.powerCount / 500f;
        // If disabled, the whole switch UI is hidden. Otherwise the tap button is shown only at
        // full charge.
        if (!this.isStartPower)
        {
            NGUITools.SetActive(this.switchParentGo, false);
        }
        else if (this.percentCurrent < 1f)
        {
            NGUITools.SetActive(this.tweenScaleBtn, false);
        }
        else if (!NGUITools.GetActive(this.tweenScaleBtn.gameObject))
        {
            NGUITools.SetActive(this.tweenScaleBtn, true);
        }
    }

    /// <summary>
    /// Unlike startNear, this snaps the camera position, field of view, aim widgets and screw scale
    /// straight back to their near values, with no animation.
    /// </summary>
    public void over()
    {
        this.reset();
        NGUITools.SetActive(this.tweenScaleBtn, false);
        SO_Plane.instance.planeBodyClone.active = false;
        // A gameCompleteTask of -1 hides the whole warplane hierarchy. Any other value shows the
        // swing and body parts.
        if (GunshipGameData.gameCompleteTask == -1)
        {
            SO_Plane.instance.warplane.warplane.SetActiveRecursively(false);
        }
        else
        {
            SO_Plane.instance.warplane.warplaneSwingSelf.active = true;
            SO_Plane.instance.warplane.warplaneBobySelf.active = true;
        }
        base.transform.localPosition = new Vector3(0f, 0f, this.minZ);
        SO_Camera.instance.myCamera.fieldOfView = 45f;
        // circirY is the circle widget's resting height, captured the first time it is needed. A
        // value of 0 means it has not been captured yet.
        if (this.circirY == 0f)
        {
            this.circirY = SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition.y;
        }
        SO_Aim.instance.aimParentGo.transform.position = new Vector3(SO_Aim.instance.aimParentGo.transform.position.x, 0.6f, SO_Aim.instance.aimParentGo.transform.position.z);
        SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition = new Vector3(SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition.x, this.circirY, SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition.z);
        for (int i = 0; i < WarplaneMine.instance.screwHorList.Count; i++)
        {
            for (int j = 0; j < WarplaneMine.instance.screwHorList[i].transform.childCount; j++)
            {
                // Writing to sharedMaterial changes every renderer that uses that material, not
                // only this child.
                WarplaneMine.instance.screwHorList[i].transform.GetChild(j).renderer.sharedMaterial.SetFloat("_Scale", 1f);
            }
        }
    }

    public void reset()
    {
        // Clears the switch and supply state. A pending deferred pickup is dropped, but its count
        // already stays in powerCount.
        this.isSwitched = this.isSupplyed = this.isEndSupplyed = false;
        this.endSupplingPercent = 0f;
        this.percentCurrent = DocFileData.powerCount / 500f;
        this.display();
        this.initUI();
        this.isFar = this.isNear = false;
        // -1 matches neither minZ nor maxZ, so the guards in startFar and startNear do not treat
        // the camera as already in place.
        this.zCurrent = -1f;
    }

    public void setPercent(float percent)
    {
        if (this.isStartPower)
        {
            // Setting the percent directly is ignored when the feature is disabled. It caps at 1
            // and reveals the tap button the first time the meter is full.
            this.percentCurrent = percent;
            if (this.percentCurrent >= 1f)
            {
                this.percentCurrent = 1f;
                if (!NGUITools.GetActive(this.tweenScaleBtn.gameObject))
                {
                    NGUITools.SetActive(this.tweenScaleBtn, true);
                }
            }
            this.display();
        }
    }

    private void Start()
    {
        base.initButton(this.startSwitchBtn, ref this.nguiStartSwitchButton, 4, false);
    }

    public void startFar()
    {
        if (!this.isFar && (this.zCurrent != this.maxZ))
        {
            this.maxZ = this.bulletSingleZ;
            this.cameraViewMin = this.bulletView;
            this.isFar = true;
            this.isNear = false;
            // The duration is proportional to the distance still to travel. With minZ 0, maxZ 24
            // and zCurrent 12, stayTime is 12 / 24 × 0.5 = 0.25 s.
            this.stayTime = ((this.maxZ - this.zCurrent) / (this.maxZ - this.minZ)) * this.allTime;
            this.startZ = this.zCurrent;
            this.startTime = Time.time;
            this.cameraViewStart = this.cameraViewNow;
        }
    }

    public void startNear()
    {
        if (!this.isNear && (this.zCurrent != this.minZ))
        {
            this.isNear = true;
            this.isFar = false;
            // The same proportion in the other direction. Starting from 24 toward 0 takes the full
            // 0.5 s.
            this.stayTime = ((this.minZ - this.zCurrent) / (this.minZ - this.maxZ)) * this.allTime;
            this.startZ = this.zCurrent;
            this.startTime = Time.time;
            this.cameraViewStart = this.cameraViewNow;
        }
    }

    public void supplyPercent(float supplyPercent)
    {
        if (this.isStartPower)
        {
            // The saved count grows immediately, and only the displayed fraction is animated. For
            // example, a supply of 0.1 adds 50.
            DocFileData.powerCount += (int) Mathf.Round(supplyPercent * 500f);
            DocFileData.setPowerCount();
            if (this.isSwitched)
            {
                this.isEndSupplyed = true;
                // During a switch the visible refill is deferred. glusPercent replays it when the
                // meter runs out.
                this.endSupplingPercent += supplyPercent;
            }
            else
            {
                if (this.isSupplyed)
                {
                    // A pickup during a running animation extends the earlier target. For example,
                    // 0.3 going to 0.5 becomes 0.3 going to 0.7, and the animation restarts from
                    // the current value.
                    this.endPercent += supplyPercent;
                }
                else
                {
                    this.endPercent = this.percentCurrent + supplyPercent;
                }
                this.isSupplyed = true;
                this.startPercent = this.percentCurrent;
                // The target is capped at full, but the saved count above is not capped.
                if (this.endPercent >= 1f)
                {
                    this.endPercent = 1f;
                }
                this.supplyToStayTime = 0.4f;
                this.supplyToStartTime = Time.time;
                this.isEndSupplyed = false;
                this.endSupplingPercent = 0f;
            }
        }
    }

    public void teachPowerStart()
    {
        // Checked again because 3 s have passed since the Invoke and the flag may have changed.
        if (DocFileData.isStartPower == 0)
        {
            UI_OneItem.instance.playState = UI_Play.STATE.powerTeach;
            NGUITools.SetActive(this.startSwitchBtn, false);
            SO_Teach.instance.teachPowerStart();
            NGUITools.SetActive(this.startSwitchBtn, true);
        }
    }

    /// <summary>
    /// Called once the far zoom completes, to put the plane into its full state.
    /// </summary>
    public void toFar()
    {
        SO_Plane.instance.getFullStateStart();
    }

    /// <summary>
    /// Called from glusPercent as soon as the meter is empty, at the start of the ease back rather
    /// than at its end.
    /// </summary>
    public void toNear()
    {
        SO_Plane.instance.getFullStateEnd();
    }

    private void Update()
    {
        if ((!GunshipGameData.isGamePause && !GunshipGameData.isGameEnd) && GunshipGameData.isGameStart)
        {
            if (this.isSwitched)
            {
                if ((Time.time - this.switchStartTime) <= this.switchstayTime)
                {
                    // Each frame removes the elapsed share of 20 s, so a full meter lasts about 20
                    // s. A 0.016 s frame removes 0.0008.
                    this.glusPercent((Time.time - this.switchUpdateTime) / this.switchstayTime);
                    this.switchUpdateTime = Time.time;
                }
                else
                {
                    // After the time limit, whatever remains is removed so that the meter reaches
                    // zero and the switch ends.
                    this.glusPercent(this.percentCurrent);
                }
            }
            else if (this.isSupplyed)
            {
                if ((Time.time - this.supplyToStartTime) <= this.supplyToStayTime)
                {
                    // Linear blend from startPercent to endPercent. From 0.3 to 0.5, at 0.2 s of
                    // 0.4 s, this gives 0.4.
                    this.setPercent((((Time.time - this.supplyToStartTime) / this.supplyToStayTime) * (this.endPercent - this.startPercent)) + this.startPercent);
                }
                else
                {
                    this.isSupplyed = false;
                    this.setPercent(this.endPercent);
                }
            }
            // This is a separate if, not an else, so the zoom runs alongside either meter branch.
            if (this.isFar)
            {
                if ((Time.time - this.startTime) <= this.stayTime)
                {
                    // Moves at full-range speed from startZ. Because stayTime is proportional to
                    // the remaining distance, it reaches maxZ just as time runs out. The field of
                    // view falls at (37 − 45) / 0.5 = −16 degrees per second.
                    this.zCurrent = ((((Time.time - this.startTime) * (this.maxZ - this.minZ)) / this.allTime) + this.startZ);
                    this.cameraViewNow = ((((Time.time - this.startTime) * (this.cameraViewMin - 45f)) / this.allTime) + this.cameraViewStart);
                }
                else
                {
                    this.isFar = false;
                    this.zCurrent = this.maxZ;
                    this.cameraViewNow = this.cameraViewMin;
                    // On arrival, the camera snaps exactly to maxZ and the narrow view, then the
                    // plane's full state starts.
                    this.toFar();
                }
                base.transform.localPosition = new Vector3(0f, 0f, this.zCurrent);
                SO_Camera.instance.myCamera.fieldOfView = this.cameraViewNow;
                // The aim rises as the view narrows. At a field of view of 37, the height is 0.6 +
                // 8 × 0.0036 = 0.6288, and the circle below rises by 8 × 1.85 = 14.8.
                SO_Aim.instance.aimParentGo.transform.position = new Vector3(SO_Aim.instance.aimParentGo.transform.position.x, 0.6f + ((45f - this.cameraViewNow) * this.aimParentInterValue), SO_Aim.instance.aimParentGo.transform.position.z);
                if (this.circirY == 0f)
                {
                    this.circirY = SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition.y;
                }
                SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition = new Vector3(SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition.x, this.circirY + ((45f - this.cameraViewNow) * this.circleInterValue), SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition.z);
                for (int i = 0; i < WarplaneMine.instance.screwHorList.Count; i++)
                {
                    for (int j = 0; j < WarplaneMine.instance.screwHorList[i].transform.childCount; j++)
                    {
                        // The scale runs from 1 at minZ to 0 at maxZ. At z = 12 on a 0 to 24
                        // range, it is 0.5.
                        WarplaneMine.instance.screwHorList[i].transform.GetChild(j).renderer.sharedMaterial.SetFloat("_Scale", 1f - ((this.zCurrent - this.minZ) / (this.maxZ - this.minZ)));
                    }
                }
            }
            else if (this.isNear)
            {
                if ((Time.time - this.startTime) <= this.stayTime)
                {
                    this.zCurrent = ((((Time.time - this.startTime) * (this.minZ - this.maxZ)) / this.allTime) + this.startZ);
                    this.cameraViewNow = ((((Time.time - this.startTime) * (45f - this.cameraViewMin)) / this.allTime) + this.cameraViewStart);
                }
                else
                {
                    // On finishing, the camera snaps to minZ and the resting field of view of 45.
                    // No callback follows, unlike the far case.
                    this.zCurrent = this.minZ;
                    this.isNear = false;
                    this.cameraViewNow = 45f;
                }
                base.transform.localPosition = new Vector3(0f, 0f, this.zCurrent);
                SO_Camera.instance.myCamera.fieldOfView = this.cameraViewNow;
                SO_Aim.instance.aimParentGo.transform.position = new Vector3(SO_Aim.instance.aimParentGo.transform.position.x, 0.6f + ((45f - this.cameraViewNow) * this.aimParentInterValue), SO_Aim.instance.aimParentGo.transform.position.z);
                SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition = new Vector3(SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition.x, this.circirY + ((45f - this.cameraViewNow) * this.circleInterValue), SO_Aim.instance.DejectileAimCircleWidget.transform.localPosition.z);
                for (int k = 0; k < WarplaneMine.instance.screwHorList.Count; k++)
                {
                    for (int m = 0; m < WarplaneMine.instance.screwHorList[k].transform.childCount; m++)
                    {
                        WarplaneMine.instance.screwHorList[k].transform.GetChild(m).renderer.sharedMaterial.SetFloat("_Scale", 1f - ((this.zCurrent - this.minZ) / (this.maxZ - this.minZ)));
                    }
                }
            }
        }
    }
}
