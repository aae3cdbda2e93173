/*
 * Each frame during a started, unpaused, unfinished game, picks the nearest hostile AI whose
 * camera-view position lies inside the warplane's track-missile bounds, keeps its attack centre as
 * the target and moves the aim circle over it. On a shot, seekTarget copies that target into
 * targetObjArray and, for a two-missile volley, adds the nearest other enemy in bounds, and then
 * one track missile is launched per volley entry. In the teaching mode the scan waits until
 * SO_Teach has set isTargetShow.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.Serialization;//use the [FormerlySerializedAs]
public class SO_TrackDejectile : SO_Weapon
{
    public bool isShow;
    public bool isOldShow;
    /// <summary>
    /// One slot per missile in a volley: seekTarget writes slot 0, and slot 1 only when freCount is
    /// not 1.
    /// </summary>
    public GameObject[] targetObjArray = new GameObject[2];
    public void checkEnemyIsInCircle()
    {
        // Outside the teaching mode the scan always runs; inside it, the scan runs only after
        // setTargetMissileTrue has marked the target content as shown.
        if (GunshipGameData.isTeach == false || SO_Teach.instance.isTargetShow == true)
        {
            bool innerBools = false;
            target = null;
            // Starts far above any real distance so the first enemy in bounds is taken; with the
            // <= test, a tie goes to the later list entry.
            float minDisToplane = 10000000.0f;
            isShow = false;
            for (int i = 0; i < controler.hostileAI.baseAIList.Count; i++)
            {
                // Only living, active, visible, non-friendly enemies of a health-showing type and
                // within the display distance take part.
                if (AI_Style.checkCanShowHealth(controler.hostileAI.baseAIList[i].type) && controler.hostileAI.baseAIList[i].gameObject.active == true && controler.hostileAI.baseAIList[i].isDied == false && controler.hostileAI.baseAIList[i].grounp_AI.isFriend == false && controler.hostileAI.baseAIList[i].isCanSee == true && controler.hostileAI.baseAIList[i].distanceToPlane < GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE * 1.0f)
                {
                    Vector3 AiPos = controler.hostileAI.baseAIList[i].cameraView;
                    if (controler.warplane.isInTrackMissileShotBounds(AiPos) == true)
                    {
                        if (controler.hostileAI.baseAIList[i].distanceToPlane <= minDisToplane)
                        {
                            minDisToplane = controler.hostileAI.baseAIList[i].distanceToPlane;
                            target = controler.hostileAI.baseAIList[i].underAttackCenter;
                            // Maps viewport 0..1 onto NGUI coordinates centred on zero, e.g. a
                            // scale x of 1000 and AiPos.x 0.75 give 750 - 500 = 250.
                            controler.so_aim.orbitalDejectileAimCircle.transform.localPosition = new Vector3(AiPos.x * GunshipGameData.ngui_scale_vec.x - GunshipGameData.ngui_scale_vec.x / 2f,
                                AiPos.y * GunshipGameData.ngui_scale_vec.y - GunshipGameData.ngui_scale_vec.y / 2f, 0.0f);
                            isShow = true;
                        }
                        innerBools = true;
                    }
                    else
                    {
                        // Once any enemy has been found in bounds, a later enemy outside the
                        // bounds does not clear the target.
                        if (innerBools == false)
                        {
                            target = null;
                        }

                    }
                }
            }
            // The aim circle is switched only when visibility changes, not every frame.
            if (this.isShow != this.isOldShow)
            {
                if (isShow == true)
                {
                    NGUITools.SetActive(controler.so_aim.orbitalDejectileAimCircle, true);
                }
                else
                {
                    NGUITools.SetActive(controler.so_aim.orbitalDejectileAimCircle, false);
                }
            }
            isOldShow = isShow;
        }
    }

    void Update()
    {
        if ((GunshipGameData.isGameEnd == false) && (GunshipGameData.isGamePause == false) && (GunshipGameData.isGameStart == true))
        {
            checkEnemyIsInCircle();
            if (isResume)
            {
                // The elapsed time uses the scaled Time.time, so it does not advance while
                // timeScale is 0.
                countShow(weaponProperty.resumeAllTime, Time.time - resumeStartTime);
            }
        }
    }

    public override void nguiClickShotWeapon(float x, float y)
    {

        if (checkCanWeaponShoot() == true)
        {
            seekTarget();
            for (int i = 0; i < weaponProperty.freCount; i++)
            {
                // shotCount++ passes the current count and then raises it, so each missile gets
                // its own number.
                controler.warplane.shootTrackMissile(this, targetObjArray[i], 1, shotCount++);
            }
            uiClickShotSetData();
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_TARGET_SHOT);
        }
        else
        {
            // A blocked shot plays the no-clip sound only when the clip is empty; other blocked
            // shots stay silent.
            if (this.isWeaponHaveNoClip() == true)
            {
                SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_MISSION_NO_CLIP);
            }
        }
    }

    public void seekTarget()
    {
        if (weaponProperty.freCount == 1)
        {
            this.targetObjArray[0] = this.target;
        }
        else
        {
            this.targetObjArray[0] = this.target;
            // Defaults to the first target, so with no second enemy in bounds both missiles share
            // one target.
            GameObject otherTarget = this.target;
            float minDisToplane = 10000000.0f;
            for (int i = 0; i < controler.hostileAI.baseAIList.Count; i++)
            {
                // Unlike the per-frame scan, this filter does not require isCanSee.
                if (AI_Style.checkCanShowHealth(controler.hostileAI.baseAIList[i].type) && controler.hostileAI.baseAIList[i].gameObject.active == true && controler.hostileAI.baseAIList[i].isDied == false && controler.hostileAI.baseAIList[i].grounp_AI.isFriend == false && controler.hostileAI.baseAIList[i].distanceToPlane < GlobalDefineData.AI_DISPLAY_DOUBLE_DISTANCE * 1.0f)
                {
                    Vector3 AiPos = controler.hostileAI.baseAIList[i].cameraView;
                    if (controler.warplane.isInTrackMissileShotBounds(AiPos) == true)
                    {
                        if (controler.hostileAI.baseAIList[i].underAttackCenter != target && (controler.hostileAI.baseAIList[i].distanceToPlane <= minDisToplane))
                        {
                            minDisToplane = controler.hostileAI.baseAIList[i].distanceToPlane;
                            otherTarget = controler.hostileAI.baseAIList[i].underAttackCenter;
                        }
                    }
                }
            }
            this.targetObjArray[1] = otherTarget;
        }
    }
}
