/*
 * Runs a two-step boss challenge screen: the player first picks one of three boss types, then one
 * of eight difficulties. bossTypeDisplay leads into invokeBossTypeShow, which calls startInit to
 * load the prefab and wire the buttons. Button sign values route each tap through commonTapButton
 * to chooseBossType or chooseBossDiff. A type whose bossChanLeftTimes entry is -1 is closed and
 * shows a countdown built from server time; Update ticks it once a second, and at zero setBossData
 * resyncs. A playable difficulty sets GunshipGameData.level and hands off to the mission screen.
 */
using System;

using UnityEngine;
using RenderHeads.Media.AVProVideo;

public class BossOfEnemyUI : UI_BaseLogic
{
    /// <summary>
    /// Seconds in a day (86400), used to take the time of day by modulo.
    /// </summary>
    private const int ONE_DAY = 60*60*24;

    /// <summary>
    /// back() reads this to choose between leaving the boss screen and returning to the type list.
    /// </summary>
    public enum BOSS_STATE
    {
        SELECT_TYPE,
        SELECT_DIFF,
    }
    public Transform bossLoadParent;
    public BossOfEnemyUnit bossUnit;
    public BOSS_STATE bossState;

    public bool isBoss;
    public int bossTypeIndex;
    public int bossDiffIndex;

    /// <summary>
    /// Entry i gates difficulty button i + 1, so difficulty 0 never needs stars.
    /// </summary>
    public bool[] isBossDiffCanPlay = new bool[7];
    /// <summary>
    /// Per boss type, whether a countdown could be computed; false when server time is unknown, and
    /// Update then shows "--:--:--".
    /// </summary>
    bool[] bossIsCalulateTime = new bool[3];

    /// <summary>
    /// Base level number; boss levels sit in blocks of 8 per type after it.
    /// </summary>
    int bossStartLevelIndex = GlobalDefineData.BOSS_START_LEVEL;

    /// <summary>
    /// Remaining tries for the current type, refreshed in bossDiffDisplay and checked before any
    /// difficulty starts.
    /// </summary>
    int bossLastTimes;

    UI_BaseButton[] nguiBossDiffButton = new UI_BaseButton[8];
    UI_BaseButton[] nguiBossTypeButton = new UI_BaseButton[3];

    /// <summary>
    /// Set by the first Awake only; later copies leave it unchanged.
    /// </summary>
    public static BossOfEnemyUI instance;

    /// <summary>
    /// Total stars needed for difficulties 1 to 7; with 50 stars, 30 and 48 pass, so difficulties 1
    /// and 2 unlock.
    /// </summary>
    public static int[] bossLockStar = { 30, 48, 65, 80, 95, 110, 120 };

    /// <summary>
    /// Countdown length in seconds, measured from the matching targetBossStartTime entry.
    /// </summary>
    int[] targetBossDisplay = new int[3];
    float[] targetBossStartTime = new float[3];

    /// <summary>
    /// Time of the last resync, used by setBossData to allow at most one every 15 seconds.
    /// </summary>
    float setBossDataTime;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Last Update refresh; invokeBossTypeShow sets it 3 seconds back so the next frame refreshes
    /// at once.
    /// </summary>
    float startTime;

    /// <summary>
    /// Local Time.time at which storageTime was cached, used to extrapolate server time.
    /// </summary>
    float storageStartTime;

    /// <summary>
    /// Last serverBossTime seen, used to tell whether the server value has changed.
    /// </summary>
    long storageTime;
    public void back()
    {
        if (bossState == BOSS_STATE.SELECT_TYPE)
        {
            isBoss = false;
            bossUnDisplay();
            UI_Main.instance.show();
            UI_Main.instance.playAni(true, false);
        } else {
            bossTypeDisplay();
        }


    }

    //チャレンジ　ボス　難易度を選択するポップアップ
    public void bossDiffDisplay()
    {
        // Switches to the difficulty panel and fills chances, unlock state, per-level stars and
        // the how-to-get hint for bossTypeIndex.
        bossState = BOSS_STATE.SELECT_DIFF;
        NGUITools.SetActive(bossUnit.bossTypeParent, false);
        NGUITools.SetActive(bossUnit.bossDifficultyParent, true);
        NGUITools.SetActive(bossUnit.bossBackgroundParent, true);

        UI_Main.instance.myState = UI_Main.STATE.boss;
        UI_OneItem.instance.show(UI_Main.instance.myState);

        bossLastTimes = DocFileData.getBossLevelTypeCount(bossTypeIndex);

        bossUnit.bossDifficultyLastTimes.text = "Available chance:[FFFF00]" + bossLastTimes + "[-]";
        {
            int tmp_AllStar = DocFileData.getAllStarCount();
            // Recomputes unlock flags from the current total each time the panel opens.
            for (int i = 0; i < bossLockStar.Length; i++)
            {
                if (tmp_AllStar >= bossLockStar[i])
                {
                    isBossDiffCanPlay[i] = true;
                    NGUITools.SetActive(bossUnit.bossDiffLock[i], false);
                }
                else
                {
                    isBossDiffCanPlay[i] = false;
                }
            }
            bossUnit.bossAllStarCount.text = tmp_AllStar + "";
        }

        for (int i = 0; i < 8; i++)
        {
            // Star lookup uses start + type*8 + i - 1, one below the level chooseBossDiff assigns
            // for the same button; for type 1 and button 2 it reads start+9 while playing
            // start+10.
            int tmp_index = bossStartLevelIndex + bossTypeIndex * 8 + i - 1;
            int tmp_count = DocFileData.getLevelStarCount(tmp_index);

            // Hides all three slots first, then shows tmp_count of them; the count must stay
            // within 0 to 3 or it reaches the next level's stars.
            NGUITools.SetActive(bossUnit.bossStar[i * 3], false);
            NGUITools.SetActive(bossUnit.bossStar[i * 3 + 1], false);
            NGUITools.SetActive(bossUnit.bossStar[i * 3 + 2], false);

            for (int j = 0; j < tmp_count; j++)
            {
                NGUITools.SetActive(bossUnit.bossStar[i * 3 + j], true);
            }
        }

        // The hint appears only when a target difficulty is set and it belongs to the type now
        // shown.
        if (GunshipGameData.howToGetBossDiff == -1 || GunshipGameData.howToGetBossType != bossTypeIndex)
        {
            NGUITools.SetActive(bossUnit.bossDiffArrow, false);
            NGUITools.SetActive(bossUnit.bossDiffHowToGet, false);
        }
        else
        {
            Vector3 pos = bossUnit.bossDiffButton[GunshipGameData.howToGetBossDiff].transform.localPosition;

            if (bossUnit.bossDiffButton[GunshipGameData.howToGetBossDiff].GetComponent<UIAnchor>().enabled)
            {
                // Anchored buttons get their x scaled against a 1280-wide layout; with a scale x
                // of 1920, an x of 100 becomes 150.
                pos = new Vector3(GunshipGameData.ngui_scale_vec.x / 1280f * (pos.x), pos.y, pos.z);
            }
            bossUnit.bossDiffArrow.transform.localPosition = pos;
            bossUnit.bossDiffHowToGet.transform.localPosition = pos;
        }

    }

    /// <summary>
    /// On first open, with no prefab and not arriving from how-to-get, this shows a spinner and
    /// delays one second. Invoke finds the method by its string name, so it must match
    /// invokeBossTypeShow.
    /// </summary>
    public void bossTypeDisplay()
    {
        if (bossUnit == null && !UI_Upgrade.instance.isFromHowToGet)
        {
            UI_NotAllowToClick.instance.startLoadingCircle();
            Invoke("invokeBossTypeShow", 1);
        } else {
            invokeBossTypeShow();
            if (UI_Upgrade.instance.isFromHowToGet) {
                UI_Upgrade.instance.isFromHowToGet = false;
            }
        }
    }

    /// <summary>
    /// Hides the three panels; bossLoadParent stays active.
    /// </summary>
    public void bossUnDisplay()
    {
        NGUITools.SetActive(bossUnit.bossBackgroundParent, false);
        NGUITools.SetActive(bossUnit.bossDifficultyParent, false);
        NGUITools.SetActive(bossUnit.bossTypeParent, false);

    }

    //难易度
    public void chooseBossDiff(int index)
    {
        // Checks run in order: chances first, then the star lock, which the editor skips and
        // difficulty 0 always passes.
        if (bossLastTimes <= 0)
        {
            UI_OneItem.instance.showEasyTipsItem("Run out chances,come back tomorrow.");
        } 
        else if (!GunshipGameData.isEditor && index >= 1 && !isBossDiffCanPlay[index - 1])
        {
            UI_OneItem.instance.showEasyTipsItem(bossLockStar[index-1] + " stars are required to unlock!");
        }else
        {
            bossDiffIndex = index;
            // For type 2 and difficulty 3, the level is start + 19.
            GunshipGameData.level = bossStartLevelIndex + bossTypeIndex * 8 + bossDiffIndex;

            UI_Main.instance.myState = UI_Main.STATE.battle;
            UI_Task2.instance.show(UI_Task2.STATE.missionDestribe);
            bossUnDisplay();
        }
    }

    //ボスの種類
    public void chooseBossType(int index)
    {
        // -1 marks a closed type, and the message is chosen by its index.
        if (DocFileData.bossChanLeftTimes[index] == -1)
        {
            if (index == 0)
            {
                UI_OneItem.instance.showEasyTipsItem("Closed, the BOSS will appear on Mon,Thur,Sun.");
            }
            else if (index == 1)
            {
                UI_OneItem.instance.showEasyTipsItem("Closed, the BOSS will appear on Tues,Fri,Sun.");
            }
            else
            {
                UI_OneItem.instance.showEasyTipsItem("Closed, the BOSS will appear on Wed,Sat,Sun.");
            }
        }
        else
        {
            bossTypeIndex = index;
            bossDiffDisplay();
        }
    }

    /// <summary>
    /// Signs 1 to 3 map to types 0 to 2, and signs 5 to 12 map to difficulties 0 to 7, as set in
    /// startInit.
    /// </summary>
    public override void commonTapButton(UI_BaseButton obj)
    {
        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
        if (obj.sign >= 1 + 4)
        {
            chooseBossDiff(obj.sign - 5);
        }
        else
        {
            chooseBossType(obj.sign - 1);
        }
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds, and zero-pads each under 10. Hours are not
    /// capped, so 90061 gives "25:01:01".
    /// </summary>
    public string getLeftTime(int left)
    {
        int Hour = left / 3600;
        int miniute = (left % 3600) / 60;
        int second = (left % 3600) % 60;

        if (Hour < 10 && miniute < 10 && second < 10)
        {
            return "0" + Hour + ":0" + miniute + ":0" + second;
        }
        else if (Hour < 10 && miniute < 10 && second >= 10)
        {
            return "0" + Hour + ":0" + miniute + ":" + second;
        }
        else if (Hour < 10 && miniute >= 10 && second < 10)
        {
            return "0" + Hour + ":" + miniute + ":0" + second;
        }
        else if (Hour < 10 && miniute >= 10 && second >= 10)
        {
            return "0" + Hour + ":" + miniute + ":" + second;
        }
        else if (Hour >= 10 && miniute < 10 && second < 10)
        {
            return "" + Hour + ":0" + miniute + ":0" + second;
        }
        else if (Hour >= 10 && miniute < 10 && second >= 10)
        {
            return "" + Hour + ":0" + miniute + ":" + second;
        }
        else if (Hour >= 10 && miniute >= 10 && second < 10)
        {
            return "" + Hour + ":" + miniute + ":0" + second;
        }
        else if (Hour >= 10 && miniute >= 10 && second >= 10)
        {
            return "" + Hour + ":" + miniute + ":" + second;
        }

        return "00:00:00";
    }

    public void invokeBossTypeShow()
    {
        // startInit must run first so that bossUnit and the buttons exist before they are used
        // below.
        startInit();
        isBoss = true;
        bossState = BOSS_STATE.SELECT_TYPE;
        UI_OneItem.instance.show(UI_Main.instance.myState);


        NGUITools.SetActive(bossLoadParent.gameObject, true);
        NGUITools.SetActive(bossUnit.bossTypeParent, true);
        NGUITools.SetActive(bossUnit.bossDifficultyParent, false);


        // Current server boss time in seconds. If serverBossTime changed since the last call, it
        // is taken as is and the local clock restarts; otherwise the elapsed game time is added.
        // It stays 0 while serverTime is 0.
        long tmp_IntervalTime = 0;
        if (PlatformCenter.serverTime != 0)
        {
            if (storageTime != PlatformCenter.serverBossTime)
            {
                storageTime = PlatformCenter.serverBossTime;
                storageStartTime = Time.time;
                tmp_IntervalTime = storageTime;
            }
            else
            {
                tmp_IntervalTime = PlatformCenter.serverBossTime + (long)(Time.time- storageStartTime);
            } 
        }

        for (int i = 0; i < 3; i++)
        {
            if (DocFileData.bossChanLeftTimes[i] != -1)
            {
                NGUITools.SetActive(bossUnit.lockBossTypeObj[i], false);
                NGUITools.SetActive(bossUnit.bossTypeTimeBackground[i], false);
                bossUnit.bossTypeLastTime[i].text = "Available chance:[FFFF00]" + DocFileData.getBossLevelTypeCount(i) + "[-]";
            }
            else
            {
                NGUITools.SetActive(bossUnit.bossTypeLastTime[i].gameObject, false);
                // Makes the next Update refresh the countdown without waiting a second.
                startTime = Time.time - 3;

                if (i == 0)
                {
                    if (PlatformCenter.serverTime != 0)
                    {
                        if (PlatformCenter.weeklyDayIndex == (int)DayOfWeek.Tuesday || PlatformCenter.weeklyDayIndex == (int)DayOfWeek.Friday)
                        {
                            // Seconds past midnight; ONE_DAY minus this is the time to the next
                            // day. On these weekdays a second day is added, matching the open days
                            // in chooseBossType's message. At 23:00 (82800) that gives 3600, or
                            // 90000 on Tuesday or Friday.
                            int tmp_CurDayLeftTime = (int)(tmp_IntervalTime % (long)(ONE_DAY));

							targetBossDisplay[i] = ONE_DAY - tmp_CurDayLeftTime + ONE_DAY ;
                        }
                        else
                        {
                            int tmp_CurDayLeftTime = (int)(tmp_IntervalTime % (long)(ONE_DAY));

                            targetBossDisplay[i] = ONE_DAY - tmp_CurDayLeftTime;
                        }

                        // Countdown origin; Update subtracts the time elapsed since here.
                        targetBossStartTime[i] = Time.time;
                        bossIsCalulateTime[i] = true;
                    }
                    else
                    {
                        bossIsCalulateTime[i] = false;
                    }
                    
                }else if(i == 1)
                {
                    if (PlatformCenter.serverTime != 0)
                    {
                        // For type 1, only Wednesday adds a second day.
                        if (PlatformCenter.weeklyDayIndex == (int)DayOfWeek.Wednesday)
                        {
                            int tmp_CurDayLeftTime = (int)(tmp_IntervalTime % (long)(ONE_DAY));
							targetBossDisplay[i] = ONE_DAY - tmp_CurDayLeftTime + ONE_DAY ;
                        }
                        else
                        {
                            int tmp_CurDayLeftTime = (int)(tmp_IntervalTime % (long)(ONE_DAY));

                            targetBossDisplay[i] = ONE_DAY - tmp_CurDayLeftTime;
                        }

                        targetBossStartTime[i] = Time.time;
                        bossIsCalulateTime[i] = true;
                    }
                    else
                    {
                        bossIsCalulateTime[i] = false;
                    }
                }else
                {
                    if (PlatformCenter.serverTime != 0)
                    {
                        // For type 2, Monday and Thursday add a second day.
                        if (PlatformCenter.weeklyDayIndex == (int)DayOfWeek.Monday || PlatformCenter.weeklyDayIndex == (int)DayOfWeek.Thursday)
                        {
                            int tmp_CurDayLeftTime = (int)(tmp_IntervalTime % (long)(ONE_DAY));

							targetBossDisplay[i] = ONE_DAY - tmp_CurDayLeftTime + ONE_DAY;
                        }
                        else
                        {
                            int tmp_CurDayLeftTime = (int)(tmp_IntervalTime % (long)(ONE_DAY));

                            targetBossDisplay[i] = ONE_DAY - tmp_CurDayLeftTime;
                        }


                        targetBossStartTime[i] = Time.time;
                        bossIsCalulateTime[i] = true;
                    }
                    else
                    {
                        bossIsCalulateTime[i] = false;
                    }
                }
            }
        }

        // The arrow and hint are moved under the target type button's parent and placed at its
        // local position.
        if (GunshipGameData.howToGetBossType == -1)
        {
            NGUITools.SetActive(bossUnit.bossTypeArrow, false);
            NGUITools.SetActive(bossUnit.bossTypeHowToGet, false);
        }
        else
        {
            NGUITools.SetActive(bossUnit.bossTypeArrow, true);
            bossUnit.bossTypeArrow.transform.parent = bossUnit.bossTypeButton[GunshipGameData.howToGetBossType].transform.parent;
            bossUnit.bossTypeHowToGet.transform.parent = bossUnit.bossTypeButton[GunshipGameData.howToGetBossType].transform.parent;
            bossUnit.bossTypeArrow.transform.localPosition = bossUnit.bossTypeButton[GunshipGameData.howToGetBossType].transform.localPosition;
            bossUnit.bossTypeHowToGet.transform.localPosition = bossUnit.bossTypeButton[GunshipGameData.howToGetBossType].transform.localPosition;
        }

    }

    /// <summary>
    /// Refetches server time and rebuilds the type screen at most once every 15 seconds, so
    /// repeated zero ticks in Update don't flood it.
    /// </summary>
    public void setBossData()
    {
        if (Time.time - setBossDataTime > 15f)
        {
            UI_Main.instance.initServerTime();
            setBossDataTime = Time.time;
            invokeBossTypeShow();
        }
    }

    /// <summary>
    /// Loads and parents the prefab once. The buttons are wired once, guarded by the first type
    /// button, with signs 1 to 3 for types and 5 to 12 for difficulties.
    /// </summary>
    public void startInit()
    {
        if (bossUnit == null)
        {
            GameObject tmp_Obj = Resources.Load("ngui/logic/boss") as GameObject;
            tmp_Obj = Instantiate((UnityEngine.Object)tmp_Obj) as GameObject;
            bossUnit = tmp_Obj.GetComponent<BossOfEnemyUnit>();
            All_Powerful_Func.setUILoadCommon(bossLoadParent, tmp_Obj);
        }

        if (nguiBossTypeButton[0] == null)
        {
            for (int i = 0; i < 3; i++)
            {
                initButton(bossUnit.bossTypeButton[i], ref nguiBossTypeButton[i], 1 + i, false);
            }

            for (int i = 0; i < 8; i++)
            {
                initButton(bossUnit.bossDiffButton[i], ref nguiBossDiffButton[i], 1 + 4 + i, false);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes at most once a second, and only while the type list is showing.
        if (Time.time - startTime > 1f)
        {
            startTime = Time.time;
            if (bossUnit != null && bossState == BOSS_STATE.SELECT_TYPE)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (DocFileData.bossChanLeftTimes[i] == -1)
                    {
                        if (bossIsCalulateTime[i])
                        {
                            float tmp_Time = Time.time - targetBossStartTime[i];
                            // Remaining time is the target length minus whole seconds elapsed
                            // since targetBossStartTime.
                            int tmp_LeftTime = targetBossDisplay[i] - (int)tmp_Time;
                            if (tmp_LeftTime > 0)
                            {
                                bossUnit.bossTypeTimeLeft[i].text = getLeftTime(tmp_LeftTime);
                            }
                            else
                            {

                                bossUnit.bossTypeTimeLeft[i].text = "00:00:00";
                                // At zero this asks for a resync, which rebuilds the targets once
                                // the throttle allows it.
                                setBossData();
                            }

                        }
                        else
                        {
                            bossUnit.bossTypeTimeLeft[i].text = "--:--:--";
                        }
                    }

                }
            }
        }

    }

}
