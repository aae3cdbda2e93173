using UnityEngine;
using System;
using System.Xml.Serialization;
using UnityEngine.Serialization;//use the [FormerlySerializedAs]
/// <summary>
/// Drives the in-game tutorial as a state machine: each step pauses play, raises its widgets above
/// a shared dark background, and a tap ends the step. Only one instance is expected, reached
/// through the static instance field.
/// </summary>
public class SO_Teach : MonoBehaviour
{
    /// <summary>
    /// Order matters: setTargetMissileFalse compares states with "&lt;", so steps before
    /// targetMissileShotAim must stay declared before it.
    /// </summary>
    public enum STATE
    {
        wait,
        gravity,
        gravityToAim,
        moveDir,
        moveDirToDelayGravity,
        delayGravity,
        missionOne,
        missionOneToDelayRadiu,
        delayRadiu,
        radiu,
        radiuToLookAtTarget,
        lootAtTarget,
        lookAtTargetToTargetInCircle,
        aimTarget,
        freeShot,
        targetMissileShotAim,
        over,
        radiuOver,
    }

    //the parent game object of the teach contemt
    [FormerlySerializedAs("teachParent")]
    public GameObject teachParentGo;
    //the backgound of the teach
    [FormerlySerializedAs("teachBackground")]
    public GameObject teachBackgroundGo;
    //the parent game object of move dir teach content
    [FormerlySerializedAs("teachMoveDir")]
    public GameObject teachMoveDirGo;
    //backgroud of move dir teach
    [FormerlySerializedAs("moveBackground")]
    public UISprite moveBackgroundSpr;
    //the falling sprite of move dir teach
    [FormerlySerializedAs("moveDrag")]
    public UISprite moveDragSpr;
    //the parent game object of gravity teach content
    [FormerlySerializedAs("teachGravity")]
    public GameObject teachGravityGo;
    //the parent game object of mission teach content
    [FormerlySerializedAs("teachMission")]
    public GameObject teachTaskGo;
    //the mission target of mission teach content
    [FormerlySerializedAs("missionLabel")]
    public UILabel taskLabel;
    //mission backgorund of mission teach content
    [FormerlySerializedAs("missionLabel1")]
    public UILabel taskLabel1;
    //sprite of backgroud of mission teach content 
    [FormerlySerializedAs("missionBackground")]
    public UISprite taskBackground;
    //the parent game object of radasr teach content
    [FormerlySerializedAs("teachRadar")]
    public GameObject teachRadarGo;
    //the camera of radar teach content
    public Camera radarCamera;
    //the parent game object of arrow teach content
    [FormerlySerializedAs("teachArrow")]
    public GameObject teachArrowGo;
    //the target AI of lookat target teach content
    [FormerlySerializedAs("targetAI")]
    public Base_AI aimAI;
    //the parent game object of lookat ai teach content
    [FormerlySerializedAs("teachLookAtTarget")]
    public GameObject teachLookAtAim;
    /// <summary>
    /// The gravity hint shown while the player turns toward the aim AI.
    /// </summary>
    [FormerlySerializedAs("teachLookATTargetGravity")]
    public GameObject teachLookAtAimGravity;
    //if look at target teach display, if dispaly ,you need to wait until lookat this ai
    [FormerlySerializedAs("isLookAtTarget")]
    public bool isLookAtAim;
    //the default target in aim teach content
    public GameObject teachAimTarget;
    //the backgound sprite of aim target teach content
    [FormerlySerializedAs("shotBackground")]
    public UISprite shotBackgroundSpr;
    //the backgound bottom2 sprite of aim target teach content
    [FormerlySerializedAs("shotBackground3")]
    public UISprite shotBackgroundSpr3;
    //the backgound bottom3 sprite label of aim target teach content
    [FormerlySerializedAs("shotBackground4")]
    public UILabel shotBackgroundSpr4;
    //the backgound bottom sprite of aim target teach content
    [FormerlySerializedAs("shotBackground5")]
    public UISprite shotBackgroundSpr5;
    //if the target shot teach has dispaly
    [FormerlySerializedAs("isTargetDisplay")]
    public bool isTargetShow;
    //the target in aim shot teach content
    [FormerlySerializedAs("teachAimTargetMissile")]
    public GameObject teachAimTargetDejectile;
    //the backgound sprite of aim missile target teach content
    [FormerlySerializedAs("shotBackground_target")]
    public UISprite shotBackground_targetSpr;
    //the backgound sprite of aim missile target teach content
    [FormerlySerializedAs("shotBackground3_target")]
    public UISprite shotBackground3_targetSpr;
    //the backgound bottom label of aim missile target teach content
    [FormerlySerializedAs("shotBackground4_target")]
    public UILabel shotBackground4_targetSpr;
    //the backgound sprite of aim missile target teach content
    [FormerlySerializedAs("shotBackground5_target")]
    public UISprite shotBackground5_targetSpr;
    //the parent game object of Resume Health teach content
    [FormerlySerializedAs("teachResumeHealthObj")]
    public GameObject teachResumeHealthGo;
    //the background sprite of Resume Health teach
    [FormerlySerializedAs("resumeHealthBackground1Sprite")]
    public UISprite resumeHealthBackground1Spr;
    //the background button label of Resume Health teach
    [FormerlySerializedAs("resumeHealthSpriteLabel")]
    public UILabel resumeHealthSpriteLab;
    //the root panel of nguirootpanel
    public UIPanel rootPanel;
    //the parent game object of Resume Weapon teach content
    [FormerlySerializedAs("teachResumeWeaponObj")]
    public GameObject teachResumeWeaponGo;
    //the background sprtie of Resume Weapon teach
    [FormerlySerializedAs("resumeWeaponBackground1Sprite")]
    public UISprite resumeWeaponBackground1Spr;
    //the background button label of Resume Weapon teach
    [FormerlySerializedAs("resumeWeaponSpriteLabel")]
    public UILabel resumeWeaponSpriteLab;
    //the parent game object of Weapon upgrade power teach content
    [FormerlySerializedAs("teachPowerObj")]
    public GameObject teachPowerGo;
    //the background sprtie of Weapon upgrade power teach
    [FormerlySerializedAs("teachPowerBackground")]
    public UISprite teachPowerBackgroundSpr;
    //the progress sprtie of Weapon upgrade power teach
    [FormerlySerializedAs("teachPowerProgress")]
    public UISprite teachPowerProgressSpr;
    //the background button sprite of Weapon upgrade power teach
    [FormerlySerializedAs("teachPowerAlpha")]
    public UISprite teachPowerAlphaSpr;
    //the background button sprite of Weapon upgrade power teach
    [FormerlySerializedAs("teachPowerCollider")]
    public UISprite teachPowerColliderSpr;
    //the parent game object of Progress task teach content
    [FormerlySerializedAs("teachProgressMissionObj")]
    public GameObject teachProgressTaskGo;
    //the up sprtie of Progress task teach
    [FormerlySerializedAs("progressUp")]
    public UISprite progressUpSpr;
    //the down button sprite of Progress task teach
    [FormerlySerializedAs("progressDown")]
    public UISprite progressDownSpr;
    //the parent game object of upgrade teach content
    [FormerlySerializedAs("teachUpgradeObj")]
    public GameObject teachUpgradeGo;
    //the sprite of upgrade end display content
    [FormerlySerializedAs("endUpgradeObj")]
    public UISprite endUpgradeGo;

    public static SO_Teach instance;
    public STATE myState;
    public GameObject teachCamera;
    bool isMoveDisplay = false;
    bool isRadarDisplay = false;
    bool isTeachProgressMission = false;
    bool isTeachStart = false;
    bool isfirstTeachStart = false;
    public float canClickStartTime = 0;
    public UI_WeaponShoot weaponShot;
    /// <summary>
    /// Added to a widget's depth on start and taken off on end so it draws above the background;
    /// each start/end pair must use the same amount or depths drift every time the step repeats.
    /// </summary>
    int depthAdd = 100;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Called each frame from Update while a step is active; the first matching state wins, so the
    /// progress-task step only ends when no state-driven step is showing.
    /// </summary>
    public void teachTouchScreen()
    {
        if (myState == STATE.moveDir)
        {
            moveDirTeachEnd();
        }
        else if (myState == STATE.gravity)
        {
            gravityTeachEnd();
        }
        else if (myState == STATE.missionOne)
        {
            taskTeachEnd();
        }
        else if (myState == STATE.targetMissileShotAim)
        {
            targetMissileShotAimEnd();
        }
        else if (myState == STATE.radiu)
        {
            radarTeachEnd();
        }
        else if (myState == STATE.aimTarget)
        {
            aimTargetEnd();
        }
        else if (isTeachProgressMission == true)
        {
            teachTaskProgressEnd();
        }
    }

    /// <summary>
    /// Takes a viewport point (0..1 on each axis). A z of zero or less means the point is behind
    /// the camera and never counts. This box is the middle 60% across and 20%..90% up.
    /// </summary>
    public bool checkTargetIsInView(Vector3 position)
    {
        float minX = 0.2f;
        float maxX = 0.8f;
        float minY = 0.2f;
        float maxY = 0.9f;

        if (position.z <= 0.0f)
            return false;
        return (position.x >= minX && position.x <= maxX && position.y >= minY && position.y <= maxY);
    }

    /// <summary>
    /// A narrow box around viewport (0.5, 0.6), 10% wide and 10% tall, where the crosshair sits.
    /// </summary>
    public bool checkTargetIsInShot(Vector3 position)
    {
        float minX = 0.45f;
        float maxX = 0.55f;
        float minY = 0.55f;
        float maxY = 0.65f; 

        if (position.z <= 0.0f)
            return false;
        return (position.x >= minX && position.x <= maxX && position.y >= minY && position.y <= maxY);
    }

    /// <summary>
    /// Accepts almost the whole screen, leaving a 5% margin on each edge.
    /// </summary>
    public bool checkIsInView(Vector3 position)
    {
        float minX = 0.05f;
        float maxX = 0.95f;
        float minY = 0.05f;
        float maxY = 0.95f;

        if (position.z <= 0.0f)
            return false;
        return (position.x >= minX && position.x <= maxX && position.y >= minY && position.y <= maxY);
    }

    /// <summary>
    /// Returns false while a step that waits for a tap is showing, so pause cannot interrupt it;
    /// outside the tutorial it always returns true.
    /// </summary>
    public bool checkPauseCanClick()
    {
        if (GunshipGameData.isTeach)
        {
            if (myState == STATE.gravity)
            {
                return false;
            }
            else if (myState == STATE.aimTarget)
            {
                return false;
            }
            else if (myState == STATE.moveDir)
            {
                return false;
            }
            else if (myState == STATE.radiu)
            {
                return false;
            }
            else if (myState == STATE.lookAtTargetToTargetInCircle && isLookAtAim == false)
            {
                return false;
            }
            else if (myState == STATE.missionOne)
            {
                return false;
            }
            else if (myState == STATE.targetMissileShotAim)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Hides the missile-target highlights first, then waits 1.2 s of scaled time before the first
    /// step; the delay runs because timeScale is still 1 here.
    /// </summary>
    public void teachStart()
    {
        teachCamera.active = true;
        myState = STATE.wait;
        setTargetMissileFalse();
        Invoke("gravityTeachStart", 1.2f);
    }

    public void gravityTeachStart()
    {
        NGUITools.SetActive(this.teachGravityGo, true);
        myState = STATE.gravity;
        commonTeachStart();
    }

    /// <summary>
    /// Freezes the game with timeScale 0, so waits inside a step must use real time. Every step
    /// gets a 1.5 s real-time guard so an early tap, or a touch still held from play, does not
    /// dismiss it at once.
    /// </summary>
    public void commonTeachStart()
    {
        isTeachStart = true;
        Time.timeScale = 0.0f;
        NGUITools.SetActiveSelf(teachParentGo, true);
        NGUITools.SetActive(teachBackgroundGo, true);
        UI_NotAllowToClick.instance.startNotAllowWithNoTime();

        canClickStartTime = Time.realtimeSinceStartup + 1.5f;
        if (isfirstTeachStart == false)
        {
            isfirstTeachStart = true;
        }

        // Clears any held fire and stops the gun sound so neither carries on through the pause.
        weaponShot.reset();
        SO_Audio.instance.stop(SO_Audio.AUDIO_TYPE.GAMING_BULLET_SHOT_STOP);
    }

    public void gravityTeachEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(this.teachGravityGo, false);
        myState = STATE.gravityToAim;
    }

    /// <summary>
    /// Undoes the pause and click block, but leaves the parent and each step's own widgets to the
    /// caller.
    /// </summary>
    public void commonTeachEnd()
    {
        Time.timeScale = 1.0f;
        NGUITools.SetActive(teachBackgroundGo, false);
        UI_NotAllowToClick.instance.cancel();
    }

    /// <summary>
    /// Runs only once per session; later calls just log.
    /// </summary>
    public void moveDirTeachStart()//move
    {
        if (isMoveDisplay == false)
        {
            isMoveDisplay = true;
            NGUITools.SetActive(this.teachMoveDirGo, true);
            myState = STATE.moveDir;
            commonTeachStart();
            moveDragSpr.depth += depthAdd;
            moveBackgroundSpr.depth += depthAdd;
        }
    }

    /// <summary>
    /// Sets the flag that lets pause be clicked again in lookAtTargetToTargetInCircle and hides the
    /// direction arrow.
    /// </summary>
    public void setLookAtTargetGravityFalse()
    {
        isLookAtAim = true;
        teachArrowGo.SetActiveRecursively(false);
    }

    public void lookAtTargetStart()
    {
        myState = STATE.lookAtTargetToTargetInCircle;
        NGUITools.SetActive(teachLookAtAim, true);
        isLookAtAim = false;
    }

    /// <summary>
    /// The same trigger leads to a different step depending on which stage the player reached.
    /// </summary>
    public void targetInAim()
    {
        if (myState == STATE.gravityToAim)
        {
            aimTargetStart();
        }
        else if (myState == STATE.lookAtTargetToTargetInCircle)
        {
            taskTeachStart();
        }
    }


    public void aimTargetStart()
    {
        myState = STATE.aimTarget;
        teachArrowGo.SetActiveRecursively(false);
        NGUITools.SetActive(teachLookAtAim, false);
        NGUITools.SetActive(teachAimTarget, true);
        commonTeachStart();
        shotBackgroundSpr.depth += depthAdd;
        shotBackgroundSpr3.depth += depthAdd;
        shotBackgroundSpr4.depth += depthAdd;
        shotBackgroundSpr5.depth += depthAdd;
    }

    public void aimTargetEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(this.teachAimTarget, false);
        myState = STATE.freeShot;
        teachCamera.active = false;
        shotBackgroundSpr.depth -= depthAdd;
        shotBackgroundSpr3.depth -= depthAdd;
        shotBackgroundSpr4.depth -= depthAdd;
        shotBackgroundSpr5.depth -= depthAdd;
    }

    public void taskTeachStart()//mission
    {
        NGUITools.SetActive(this.teachTaskGo, true);
        teachArrowGo.SetActiveRecursively(false);
        NGUITools.SetActive(teachLookAtAim,false);
        myState = STATE.missionOne;
        commonTeachStart();
        taskLabel.depth += depthAdd;
        taskLabel1.depth += depthAdd;
        taskBackground.depth += depthAdd;
    }

    public void taskOneComplete()
    {
    }

    public void taskTeachEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(this.teachTaskGo, false);
        myState = STATE.missionOneToDelayRadiu;
        taskLabel.depth -= depthAdd;
        taskLabel1.depth -= depthAdd;
        taskBackground.depth -= depthAdd;
    }

    /// <summary>
    /// Runs only once. The radar camera is raised 4 in depth so it draws over the tutorial
    /// background; radarTeachEnd lowers it by the same 4.
    /// </summary>
    public void radarTeachStart()
    {
        if (isRadarDisplay == false)
        {
            isRadarDisplay = true;
            NGUITools.SetActive(this.teachRadarGo, true);
            radarCamera.depth += 4.0f;
            myState = STATE.radiu;
            commonTeachStart();
        }
    }
    public void radarTeachEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(teachRadarGo, false);
        radarCamera.depth -= 4.0f;
        myState = STATE.radiuOver;
    }

    /// <summary>
    /// Ends the look-at step once the aim AI is anywhere on screen, using the loose 5% margin box.
    /// </summary>
    public void checkAngle()
    {
        Vector3 aimViewPos = SO_Camera.instance.myCamera.WorldToViewportPoint(aimAI.transform.position);
        if (checkIsInView(aimViewPos) == true)
        {
            lookAtTargetEnd();
        }
    }

    public void lookAtTargetEnd()
    {
        isLookAtAim = true;
        NGUITools.SetActive(teachLookAtAim, false);
    }

    public void setTargetMissileTrue()
    {
        isTargetShow = true;
        NGUITools.SetActive(shotBackground_targetSpr.gameObject, true);
        NGUITools.SetActive(shotBackground3_targetSpr.gameObject, true);
        NGUITools.SetActive(shotBackground4_targetSpr.gameObject, true);
        NGUITools.SetActive(shotBackground5_targetSpr.gameObject, true);
    }

    /// <summary>
    /// Hides the missile highlights only before that step is reached, so a later call cannot hide
    /// them while they are in use.
    /// </summary>
    public void setTargetMissileFalse()
    {
        if (myState < STATE.targetMissileShotAim)
        {
            NGUITools.SetActive(shotBackground_targetSpr.gameObject, false);
            NGUITools.SetActive(shotBackground3_targetSpr.gameObject, false);
            NGUITools.SetActive(shotBackground4_targetSpr.gameObject, false);
            NGUITools.SetActive(shotBackground5_targetSpr.gameObject, false);
        }
    }

    public void checkTargetShotUpdate()
    {
        if (checkTargetIsInShot(aimAI.cameraView) == true)
        {
            aimTargetStart();
        }
    }

    public void targetMissileShotAimStart()
    {
        NGUITools.SetActive(teachAimTargetDejectile, true);
        setTargetMissileTrue();
        myState = STATE.targetMissileShotAim;
        commonTeachStart();
        shotBackground_targetSpr.depth += depthAdd;
        shotBackground3_targetSpr.depth += depthAdd;
        shotBackground4_targetSpr.depth += depthAdd;
        shotBackground5_targetSpr.depth += depthAdd;
    }

    public void targetMissileShotAimEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(teachAimTargetDejectile, false);
        myState = STATE.over;
        shotBackground_targetSpr.depth -= depthAdd;
        shotBackground3_targetSpr.depth -= depthAdd;
        shotBackground4_targetSpr.depth -= depthAdd;
        shotBackground5_targetSpr.depth -= depthAdd;
    }

    /// <summary>
    /// Compares squared lengths to skip the square root: within 670 units means a squared distance
    /// below 448900.
    /// </summary>
    public bool checkDistance(Vector3 position)
    {
        Vector3 o = position - SO_Camera.instance.transform.position;
        float distance = o.x * o.x + o.y * o.y + o.z * o.z;
        if (distance < 670.0f * 670.0f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The arrow points at the aim AI in the horizontal plane only; when straight above or below,
    /// the flattened vector is zero and LookRotation cannot be used, so the arrow is reset instead.
    /// </summary>
    public void teachArrowUpdate()
    {
        Vector3 vec = aimAI.gameObject.transform.position - SO_Plane.instance.planeSelf.transform.position;
        vec = new Vector3(vec.x, 0, vec.z);
        if (vec == Vector3.zero)
        {
            teachArrowGo.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        else
        {
            teachArrowGo.transform.localRotation = Quaternion.LookRotation(vec);
        }
        teachArrowGo.transform.position = SO_Plane.instance.planeSelf.transform.position;
        // Hides the arrow once the target is both near enough and inside the central view box.
        if (checkDistance(aimAI.transform.position) == true && checkTargetIsInView(aimAI.cameraView) == true)
        {
            setLookAtTargetGravityFalse();
        }
    }

    public void moveDirTeachEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(teachMoveDirGo,false);
        myState = STATE.moveDirToDelayGravity;
        moveDragSpr.depth -= depthAdd;
        moveBackgroundSpr.depth -= depthAdd;
        // Invoke uses scaled time, and commonTeachEnd has just set timeScale back to 1, so the
        // mission step follows 2 s of play.
        Invoke("taskTeachStart", 2);
    }

    public void teachResumeHealthStart()
    {
        commonTeachStart();
        NGUITools.SetActive(teachResumeHealthGo, true);
        NGUITools.SetActive(resumeHealthBackground1Spr.transform.parent.gameObject, true);
        // Raised by depthAdd + 5 but lowered by depthAdd only, so each start/end pair leaves these
        // widgets 5 higher.
        resumeHealthBackground1Spr.depth += depthAdd + 5;
        resumeHealthSpriteLab.depth += depthAdd + 5;
        teachCamera.active = true;
    }

    public void teachResumeHealthEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(teachResumeHealthGo, false);
        resumeHealthBackground1Spr.depth -= depthAdd;
        resumeHealthSpriteLab.depth -= depthAdd;
        teachCamera.active = false;
    }

    public void teachResumeWeaponStart()
    {
        commonTeachStart();
        NGUITools.SetActive(teachResumeWeaponGo, true);
        NGUITools.SetActive(resumeWeaponBackground1Spr.transform.parent.gameObject, true);
        // Same uneven pair as the health step: each run leaves these widgets 5 higher.
        resumeWeaponBackground1Spr.depth += depthAdd + 5;
        resumeWeaponSpriteLab.depth += depthAdd + 5;
        teachCamera.active = true;
        // Forces the root panel to rebuild so the new depths show while time is stopped.
        rootPanel.Refresh();
    }

    public void teachResumeWeaponEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(teachResumeWeaponGo, false);
        resumeWeaponBackground1Spr.depth -= depthAdd;
        resumeWeaponSpriteLab.depth -= depthAdd;
        teachCamera.active = false;
    }

    public void teachPowerStart()
    {
        commonTeachStart();
        NGUITools.SetActive(teachPowerGo, true);
        teachPowerBackgroundSpr.depth += depthAdd;
        teachPowerProgressSpr.depth += depthAdd;
        teachPowerAlphaSpr.depth += depthAdd;
        // One above the other power widgets so this sprite stays on top and takes the taps.
        teachPowerColliderSpr.depth += depthAdd + 1;
        teachCamera.active = true;
    }

    public void teachPowerEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(teachPowerGo, false);
        teachPowerBackgroundSpr.depth -= depthAdd;
        teachPowerProgressSpr.depth -= depthAdd;
        teachPowerAlphaSpr.depth -= depthAdd;
        teachPowerColliderSpr.depth -= depthAdd + 1;
        teachCamera.active = false;
    }

    public void teachTaskProgressStart()
    {
        commonTeachStart();
        NGUITools.SetActive(teachProgressTaskGo, true);
        progressUpSpr.depth += depthAdd;
        progressDownSpr.depth += depthAdd;
        teachCamera.active = true;
        isTeachProgressMission = true;
    }

    public void teachTaskProgressEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(teachProgressTaskGo, false);
        progressUpSpr.depth -= depthAdd;
        progressDownSpr.depth -= depthAdd;
        teachCamera.active = false;
        isTeachProgressMission = false;
        // Records that the progress-task step has been shown.
        DocFileData.haveTaskProgress();
    }

    public void teachHealthStart()
    {
        commonTeachStart();
        NGUITools.SetActive(teachUpgradeGo, true);
        endUpgradeGo.depth += depthAdd;
        teachCamera.active = true;
        GunshipGameData.isUpgradeHealth = true;
    }

    public void teachHealthEnd()
    {
        commonTeachEnd();
        NGUITools.SetActive(teachUpgradeGo, false);
        endUpgradeGo.depth -= depthAdd;
        teachCamera.active = false;
    }


    void Update()
    {
        // Taps count only after the real-time guard has passed; real time is used because the step
        // has set timeScale to 0.
        if (isTeachStart && Time.realtimeSinceStartup - canClickStartTime >= 0)
        {
            // Holding counts as a tap on every frame, so one long press can end more than one step
            // in a row.
            if (Input.GetMouseButton(0) || Input.touches.Length > 0)
            {
                teachTouchScreen();
            }
        }

        if (myState == STATE.radiuToLookAtTarget || myState == STATE.lookAtTargetToTargetInCircle)
        {
            teachArrowUpdate();
        }
        if (myState == STATE.lookAtTargetToTargetInCircle)
        {
            checkAngle();
        }
    }
}
