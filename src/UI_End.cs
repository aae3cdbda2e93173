/*
 * Runs the end-of-round screens: plane destroyed (pay diamonds to revive or give up), mission
 * failed, and mission success with coin rewards, star rating, piece drops and an optional rewarded
 * video that adds coins. endStart(STATE) is the entry point; it stores the state, shows the
 * matching panel and persists the save through DocFileData. Button taps arrive through
 * commonTapButton, which plays the exit animation and queues the next step with setDelay. Update
 * then runs that step once real time has passed, so it still fires while the game is paused. The
 * success screen is timed by Invoke calls that starAnimationStar schedules, and it opens its
 * buttons only after successOver sets isSuccessedShowedOver.
 */
using UnityEngine;

public class UI_End : UI_BaseLogic
{
    /// <summary>
    /// Zero-argument callback that setDelay stores and updateDelay invokes once its wait has
    /// elapsed.
    /// </summary>
    public delegate void defer();
    /// <summary>
    /// Which end panel is active; playAni, next and the button handlers branch on the value stored
    /// in myState.
    /// </summary>
    public enum STATE
    {
        nothing,
        Mission_Success,
        Mission_Faild,
        Plane_Die
    }
    /// <summary>
    /// Size of every piece slot array below and of getPieceIndex; setPieceData assumes drop tables
    /// map into at most this many slots.
    /// </summary>
    const int PIECE_COUNT = 4;
    //display piece
    [UnityEngine.Serialization.FormerlySerializedAs("pieceParent")]
    public GameObject pieceParentGo;
    /// <summary>
    /// Scale tweens for the piece slots; setPieceData plays the first randomCount of them.
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAs("tweenScaleAda")]
    public Tool_TweenScaleAdaptor[] tweenScaleAdaArr = new Tool_TweenScaleAdaptor[PIECE_COUNT];
    [UnityEngine.Serialization.FormerlySerializedAs("piece")]
    public UISprite[] pieceArr = new UISprite[PIECE_COUNT];
    [UnityEngine.Serialization.FormerlySerializedAs("pieceLight")]
    public UISprite[] pieceLightArr = new UISprite[PIECE_COUNT];
    [UnityEngine.Serialization.FormerlySerializedAs("pieceCount" )]
    public UILabel[] pieceCountArr = new UILabel[PIECE_COUNT];
    [UnityEngine.Serialization.FormerlySerializedAs("pieceBackground")]
    public GameObject[] pieceBgGoArr = new GameObject[PIECE_COUNT];
    // delay
    [UnityEngine.Serialization.FormerlySerializedAs("delayDelegate")]
    public defer deferDelegate;
    /// <summary>
    /// Single pending deferred call: setDelay fills these fields, and updateDelay clears
    /// isDeferStart before invoking deferDelegate, so a later setDelay replaces any call still
    /// waiting.
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAs("isDelayStart")]
    public bool isDeferStart;
    [UnityEngine.Serialization.FormerlySerializedAs("startDelayTime")]
    public float startDeferTime;
    [UnityEngine.Serialization.FormerlySerializedAs("allDelayTime")]
    public float allDeferTime;
    /// <summary>
    /// Last state passed to endStart(STATE); it stays set after the panel closes so playAni and
    /// next can tell success from failure.
    /// </summary>
    public STATE myState;
    //=========================display plane die
    [UnityEngine.Serialization.FormerlySerializedAs("planeDieParentObj")]
    public GameObject warplaneDiedParentObj;
    [UnityEngine.Serialization.FormerlySerializedAs("buy")]
    public GameObject buyBtn;
    [UnityEngine.Serialization.FormerlySerializedAs("closeButton")]
    public GameObject exitBtn;
    public UILabel coinLabel;
    public UILabel diamondLabel;
    public UILabel enemyLabel;
    public UILabel spendDiamondLabel;
    /// <summary>
    /// Set to Time.time when the die panel opens; nothing else in this class reads it.
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAs("dieTime")]
    public float diedTime;
    //=========================display success
    [UnityEngine.Serialization.FormerlySerializedAs("isSuccess")]
    public bool isSuccessed;
    /// <summary>
    /// Stays false from displaySuccess until successOver; the success-screen buttons ignore taps
    /// while it is false, so the star and coin animations cannot be cut short.
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAs("isSuccessDisplayOver")]
    public bool isSuccessedShowedOver;
    [UnityEngine.Serialization.FormerlySerializedAs("successParentObj")]
    public GameObject successParentGo;
    [UnityEngine.Serialization.FormerlySerializedAs("successNext")]
    public GameObject successNextGo;
    [UnityEngine.Serialization.FormerlySerializedAs("successRetry")]
    public GameObject successRetryGo;
    [UnityEngine.Serialization.FormerlySerializedAs("successNextLevel")]
    public GameObject successNextLevelGo;
    [UnityEngine.Serialization.FormerlySerializedAs("successStarTips")]
    public GameObject successStarTipsGo;
    /// <summary>
    /// Index 0 shows the mission reward and index 1 shows the kill and pickup reward, both without
    /// any doubling.
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAs("successAwardCount")]
    public UILabel[] successedPrizeCount = new UILabel[2];
    [UnityEngine.Serialization.FormerlySerializedAs("successAllAwardCount")]
    public UILabel successedAllPrizeCount;
    [UnityEngine.Serialization.FormerlySerializedAs("successShine")]
    public UISprite successShineSpr;
    public GameObject successShineBack;
    public TweenAlpha successShineAlpha;
    /// <summary>
    /// Total star sequence length in seconds; starAnimationStar computes it and adds
    /// calculateCoinAllTime to decide when successOver runs.
    /// </summary>
    public float allStarAniTime;
    public int allStar;
    public UIPanel rootPanel;
    /// <summary>
    /// Duration and start time of the shine fill that updateSuccessShineFill drives while
    /// isSuccessShineFill is true.
    /// </summary>
    public float successShineFillAllTime;
    public float successShineFillStartTime;
    public bool isSuccessShineFill;
    public GameObject successDoubleCoinParent;
    //=========================display failed
    public GameObject failParentObj;
    public GameObject failNext;
    public GameObject failRetry;
    public GameObject failUpgrade;
    [UnityEngine.Serialization.FormerlySerializedAs("failMissionLabel")]
    public UILabel[] failTaskLabelArr = new UILabel[3];
    [UnityEngine.Serialization.FormerlySerializedAs("failMissionLabelSprite")]
    public UISprite[] failTaskSprteArr = new UISprite[3];
    //piece getting
    int[] getPieceIndex = new int[PIECE_COUNT];
    /// <summary>
    /// Number of piece slots in use; setPieceData resets it before filling slots, so the initial 3
    /// only matters if nothing has run yet.
    /// </summary>
    int randomCount = 3;
    //calculate coin
    [UnityEngine.Serialization.FormerlySerializedAs("caclulateCoinParent" )]
    public GameObject calculateCoinParentGo;
    /// <summary>
    /// Coin count-up window read by updateCoin; the start is a Time.time value that may lie in the
    /// future, which delays counting until then.
    /// </summary>
    public float calculateCoinStartTime;
    public float calculateCoinAllTime;
    public bool isCalculateCoin;
    public UILabel calculateCoinLabel;

    
    public bool isRate;
    public bool isTeachUpgrade;

    public UIAtlas atlas;

    [UnityEngine.Serialization.FormerlySerializedAs("star")]
    public GameObject[] starArr = new GameObject[3];
    [UnityEngine.Serialization.FormerlySerializedAs("starBackScale")]
    public GameObject[] starBackScaleArr = new GameObject[3];
    [UnityEngine.Serialization.FormerlySerializedAs("particleStar")]
    public GameObject[] particleStarArr = new GameObject[3];
    /// <summary>
    /// Undoubled reward values that displaySuccess keeps so WatchSuccess can show them doubled.
    /// </summary>
    int temp_successaward0;
    int temp_successaward1;
    [UnityEngine.Serialization.FormerlySerializedAs("VideoDoubleCoin")]
    public GameObject VideoForDoubleCoinGo;
    /// <summary>
    /// Coins granted this round; displaySuccess already includes the isAwardDouble factor, and
    /// updateCoin counts the label up to this value.
    /// </summary>
    int coinCount;
    /// <summary>
    /// Guards the button wiring in init so repeated init calls register each button only once.
    /// </summary>
    bool haveInit;
    bool isCoinAddAudio;
    int missionCount;
    UI_BaseButton nguiBuy;
    int starCount;
    /// <summary>
    /// Set in Awake; other components reach this screen through it.
    /// </summary>
    public static UI_End instance;

    /// <summary>
    /// For a weapon whose get-way is free and which DocFileData does not report as locked, raises
    /// its level, copies the new level into the cached property and refills its extra clip. A clip
    /// of -1 is passed through unchanged as -1; otherwise the fill is capacityCount × clip, for
    /// example 3 × 20 = 60.
    /// </summary>
    void autoLockArmament(int index)
    {
        ArmamentPropertyCvsReader.ArmamentProperty tempProperty
            = ArmamentPropertyCvsReader.instance.getWeaponProperty(index);

        if (tempProperty.getWay
             == ArmamentPropertyCvsReader.GET_WAY_STATE.free
            )
        {
            if (!DocFileData.checkThisWeaponIsLocked(tempProperty.arrayIndex))
            {
                DocFileData.weaponLevelUp(tempProperty.arrayIndex);
                tempProperty.level = DocFileData.weaponTypeLevel[tempProperty.arrayIndex];
                if (tempProperty.clip == -1)
                {
                    tempProperty.nowClip = -1;
                    DocFileData.setWeaponAddClip(tempProperty.arrayIndex, -1);
                }
                else
                {
                    tempProperty.nowClip = tempProperty.capacityCount * tempProperty.clip;
                    DocFileData.setWeaponAddClip(tempProperty.arrayIndex, tempProperty.capacityCount * tempProperty.clip);

                }
            }
        }
    }

    void Awake()
    {
        instance = this;

    }

    /// <summary>
    /// Builds a '|'-separated list from the first weapon entry of each load slot, saving it for the
    /// plane and auto-handling each listed weapon. For slots [["12","x"],[],["7"]] the stored
    /// string is "12||7|": an empty slot adds just the separator, so slot positions stay aligned.
    /// </summary>
    void buyWarplaneSetLoadArmament(int index)
    {
        
        string allWeaponIndex = string.Empty;
        System.Collections.Generic.List<System.Collections.Generic.List<string>> tempList = WarplaneLoadCvsReader.instance.planeDesList[index].planeLoad;
    
        for (int i = 0; i < tempList.Count; i++)
        {
            if (tempList[i].Count > 0)
            {
                allWeaponIndex += tempList[i][0] + "|";
                // Each first entry is parsed to an int and handed to autoLockArmament, so the
                // saved list and the weapon levels stay in step.
                autoLockArmament(All_Powerful_Func.parseStrToInt(tempList[i][0]));
            }
            else
            {
                allWeaponIndex += "|";
            }
        }
        DocFileData.setWarplaneLoadWeaponBuy(index, allWeaponIndex);
    }

    /// <summary>
    /// Starts the coin count-up that updateCoin drives: counting begins 0.5 s after this call and
    /// lasts 0.6 s. starAnimationStar invokes it 0.05 s into the success sequence.
    /// </summary>
    public  void caclulateCoin()
    {
        isCalculateCoin = true;
        calculateCoinAllTime = 0.6f;
        calculateCoinStartTime = Time.time + 0.5f;
        NGUITools.SetActive(calculateCoinParentGo, true);
        // The double-coin badge follows the saved isAwardDouble flag, which displaySuccess also
        // used when it saved the coins.
        if (DocFileData.isAwardDouble == 1)
        {
            NGUITools.SetActive(successDoubleCoinParent, true);
        }
        else
        {
            NGUITools.SetActive(successDoubleCoinParent, false);
        }
    }

    /// <summary>
    /// Central dispatch for every button wired in init, keyed on the sign given there. Most
    /// handlers close the current panel with playAni(false, myState) and defer the scene change by
    /// ANI_INVOKE_TIME, so the close animation can play first.
    /// </summary>
    public override  void commonTapButton(UI_BaseButton obj)
    {
        switch (obj.sign)
        {
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_SHIPBUY_NO:
                {
                    endBringBackNo();
                    SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_TWO);
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_SHIPBUY:
                {
                    // Revive cost grows by 5 for each earlier revive in this round, for example
                    // the base cost plus 10 after two revives; displayPlaneDie shows the same
                    // formula, so both must change together.
                    int spendCount = GlobalDefineData.DIE_BUY_HEALTH_SPEND_COUNT + WarplaneMine.instance.bringBackCount * 5;
                    if (DocFileData.diamondCount < spendCount)
                    {
                        UI_OneItem.instance.showEasyTipsItem("Lack diamonds");
                    }
                    else
                    {
                        // Reports the spend type and the ordinal of this revive (bringBackCount +
                        // 1) before the diamonds are deducted.
                        PlatformCenter.diamondSpendType(
                            1
                            , WarplaneMine.instance.bringBackCount + 1);
                        PlatformCenter.hideFreatureView();
                        DocFileData.saveDiamond(-spendCount);
                        unDisplayPlaneDie();
                        setDelay(dieToBringBack, GlobalDefineData.ANI_INVOKE_TIME);
                    }
                    SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_SUCCESS_NEXT:
                {
                    // Ignored until successOver has run, so a tap during the star and coin
                    // animation does nothing.
                    if (isSuccessedShowedOver)
                    {
                        PlatformCenter.hideFreatureView();
                        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                        playAni(false, myState);
                        setDelay(next, GlobalDefineData.ANI_INVOKE_TIME);
                    }
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_SUCCESS_RETRY:
                {
                    if (isSuccessedShowedOver)
                    {
                        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                        // Boss levels have a limited number of plays, so the retry is refused with
                        // a tip when checkThisBossLevelCanPlay reports none left.
                        if (DocFileData.checkIsBossLevel(GunshipGameData.level))
                        {
                            if (DocFileData.checkThisBossLevelCanPlay(GunshipGameData.level))
                            {
                                playAni(false, myState);
                                retry();
                                PlatformCenter.hideFreatureView();
                            }
                            else
                            {
                                UI_OneItem.instance.showEasyTipsItem("Run out chances,come back tomorrow.");
                            }
                        }
                        else
                        {
                            playAni(false, myState);
                            retry();
                            PlatformCenter.hideFreatureView();
                        }
                    }

                }
                break;
            // The fail panel's buttons carry no isSuccessedShowedOver guard, since that flag only
            // belongs to the success sequence.
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_FAIL_NEXT:
                {
                    PlatformCenter.hideFreatureView();
                    SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                    playAni(false, myState);
                    setDelay(next, GlobalDefineData.ANI_INVOKE_TIME);
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_FAIL_RETRY:
                {
                    SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                    PlatformCenter.hideFreatureView();
                    playAni(false, myState);
                    retry();
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_FAIL_UPGRADE:
                {
                    PlatformCenter.hideFreatureView();
                    playAni(false, myState);
                    setDelay(upgrade, GlobalDefineData.ANI_INVOKE_TIME);
                    SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);

                    // Closes the health-upgrade tutorial step if it was active when the player
                    // chose Upgrade.
                    if (GunshipGameData.isUpgradeHealth)
                    {
                        SO_Teach.instance.teachHealthEnd();
                    }
                }
                break;
            // Tapping a piece slot shows details for the item stored in that slot of
            // getPieceIndex.
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_CLICK_PIECE1:
                {
                    SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                    displayPiece(0);
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_CLICK_PIECE2:
                {
                    SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                    displayPiece(1);

                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_CLICK_PIECE3:
                {
                    SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                    displayPiece(2);
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_CLICK_PIECE4:
                {
                    SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                    displayPiece(3);
                }
                break;
            // init gives this sign to successNextLevelGo, so despite its name it belongs to the
            // success screen and shares its guard.
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_FAIL_NEXTLEVEL:
                {
                    if (isSuccessedShowedOver)
                    {
                        PlatformCenter.hideFreatureView();
                        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                        playAni(false, myState);
                        setDelay(nextLevel, GlobalDefineData.ANI_INVOKE_TIME);
                    }
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_FAIL_ADDCOIN:
                {
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_STARTIPS:
                {
                    if (isSuccessedShowedOver)
                    {
                        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
                        howToGetStarTips();
                    }
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_RATE:
                {
                    startRate();
                }
                break;
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_RATE_NO:
                {
                    endRate();
                }
                break;

            // Plays a rewarded video; WatchSuccess runs only when the SDK reports the video
            // finished.
            case GlobalDefineData.WEN_TAP_BUTTON_SIGN_VideoForDoubleCoin:
                WatchVideo();
                break;
        }
    }
    /// <summary>
    /// Revive path after paying: restarts play and calls UI_Task.bringBack, which runs after the
    /// die panel's close delay.
    /// </summary>
    public void dieToBringBack()
    {
        UI_Start.instance.restart();
        UI_Task.instance.bringBack();
        UI_OneItem.instance.playState = UI_Play.STATE.play;
    }

    /// <summary>
    /// Give-up path after declining the revive; it re-enters endStart so the normal failure
    /// handling and save run.
    /// </summary>
    public void dieToFail()
    {
        endStart(STATE.Mission_Faild);
    }

    /// <summary>
    /// Hides the die panel, camera shot, bounds and plane, then fills the fail panel with one row
    /// per mission from the level's task list. The label and sprite arrays hold 3 entries, so a
    /// level must define at most 3 missions; rows beyond the mission count are hidden.
    /// </summary>
    public void displayFail()
    {
        NGUITools.SetActive(warplaneDiedParentObj, false);
        SO_CameraShotFarAndNear.instance.over();
        SO_Scene.instance.disappearBounds();
        SO_Plane.instance.planeParent.SetActiveRecursively(false);

        NGUITools.SetActive(failParentObj, true);
        for (int i = 0; i < SO_Task.instance.allTask.missionDes.Count; i++)
        {
            failTaskLabelArr[i].text = UI_Task.instance.taskDesLabelArr[i].text;
            // The row sprite is one of two atlas names, picked by whether that mission reached
            // SUCCESS.
            if (SO_Task.instance.allTask.missionIsComplete[i] == SO_Task.TASK_COMPLETE.SUCCESS)
            {
                failTaskSprteArr[i].spriteName = "yemayuanquan";
            }
            else
            {
                failTaskSprteArr[i].spriteName = "yemayuanquan.";
            }
        }
        for (int i = SO_Task.instance.allTask.missionDes.Count; i < 3; i++)
        {
            NGUITools.SetActive(failTaskLabelArr[i].gameObject, false);
            NGUITools.SetActive(failTaskSprteArr[i].gameObject, false);
        }
        // Weapon clip reduction runs on failure and on success alike.
        reduceClip();

        // Starts the health-upgrade tutorial the first time the player fails, and sets
        // isTeachUpgrade so Update lets Escape close the platform view.
        if (!DocFileData.checkHaveTeachAddHealth())
        {
            SO_Teach.instance.teachHealthStart();
            isTeachUpgrade = true;
        }

        CytarenSdk.Instance.ShowInterstitial();

        
    
    }


    /// <summary>
    /// Opens the item tip for piece slot index. The slot's item index is read from getPieceIndex,
    /// which setPieceData filled, so this must only be reached after pieces were dropped.
    /// </summary>
    public void displayPiece(int index)
    {
        int itemIndex = getPieceIndex[index];
        OneItemCvsReader.ItemProperty item = OneItemCvsReader.instance.getItemProperty(itemIndex);    
        GlobalDefineData.Prize_TYPE returnWhat = GlobalDefineData.Prize_TYPE.PIECE;
        // For entries that are not pieces, the item index itself is cast to Prize_TYPE, so such
        // drop entries depend on their index matching a Prize_TYPE value.
        if (item.myItemType != OneItemCvsReader.ItemType.PIECE)
        {
            returnWhat = (GlobalDefineData.Prize_TYPE)itemIndex;
        }
        UI_OneItem.DestribeItem item1 = new UI_OneItem.DestribeItem();
        item1.itemSprite = getAwardSpringName(itemIndex, returnWhat);
        // The count shown is the player's total holding from getAwardCount, not the amount dropped
        // this round.
        item1.itemName = GlobalDefineData.HAS_COUNT + getAwardName(itemIndex, returnWhat);
        item1.itemCount = getAwardCount(itemIndex, returnWhat);
        item1.itemDes = item.itemDestribe;
        item1.itemIndex = item.itemIndex;
        item1.itemType = GlobalDefineData.Prize_TYPE.PIECE;

        UI_OneItem.instance.showTipsItem(item1, UI_OneItem.TIPS_STATE.other);
    
    }

    /// <summary>
    /// Shows the revive panel with the current coin, diamond and energy totals and the revive
    /// price. The energy row's parent is then hidden, though its label is still filled.
    /// </summary>
    public  void displayPlaneDie()
    {
        NGUITools.SetActive(warplaneDiedParentObj, true);
        playAni(true, myState);
        UI_OneItem.instance.show(UI_Play.STATE.die);
        coinLabel.text = DocFileData.coinCount + GlobalDefineData.NOTHING;
        diamondLabel.text = DocFileData.diamondCount + GlobalDefineData.NOTHING;
        enemyLabel.text = DocFileData.enemyCount + GlobalDefineData.NOTHING;
        diedTime = Time.time;
        // Same cost formula as the buy handler in commonTapButton.
        int spendCount = GlobalDefineData.DIE_BUY_HEALTH_SPEND_COUNT + WarplaneMine.instance.bringBackCount * 5;    
        spendDiamondLabel.text = spendCount + GlobalDefineData.NOTHING;
        enemyLabel.gameObject.transform.parent.gameObject.SetActive(false);
    
    }

    public void displayRate()
    {
    }


    /// <summary>
    /// Success entry: hides the play scene, computes and saves coin rewards, records stars and
    /// progress via passLevel, then lets the scheduled animations reveal the results.
    /// isSuccessedShowedOver is cleared first so the buttons stay inert until successOver.
    /// </summary>
    public void displaySuccess()
    {
        NGUITools.SetActive(warplaneDiedParentObj, false);
        SO_CameraShotFarAndNear.instance.over();
        SO_Scene.instance.disappearBounds();
        SO_Plane.instance.planeParent.SetActiveRecursively(false);
        
        
        
        isSuccessedShowedOver = false;
        // isSuccessed turns true one second in, and successOver clears it again.
        Invoke("setSuccessState", 1.0f);
        NGUITools.SetActive(successParentGo, true);
        //calculate count
        int firstAwardCount = 0;
        int lever = 0;
        // Finds the task row for the current level. If several match, the last one wins; with no
        // match it falls back to row 0.
        for (int i = 0; i < TaskCvsReader.instance.levelList.Count; i++)
        {
            if (TaskCvsReader.instance.levelList[i].levelIndex == GunshipGameData.level)
            {
                lever = i;
            }
        }
        missionCount = TaskCvsReader.instance.levelList[lever].task.Count;
        for (int i = 0; i < missionCount; i++)
        {
            firstAwardCount += TaskCvsReader.instance.levelList[lever].taskAward[i];
        }
        // A level whose stored star value is nonzero counts as replayed, and its mission reward is
        // halved and truncated, for example 301 becomes 150.
        if (DocFileData.levelStar[GunshipGameData.level - 1] != 0)
        {
            firstAwardCount = (int)(0.5f * firstAwardCount);
        }
        successedPrizeCount[0].text = firstAwardCount + GlobalDefineData.NOTHING;
        temp_successaward0 = firstAwardCount;
        int secondAwardCount = 0;
        secondAwardCount += SO_Result.instance.destroyedPrize;
        secondAwardCount += SO_Result.instance.pickUpItemCoinPrize;
        successedPrizeCount[1].text = secondAwardCount + GlobalDefineData.NOTHING;
        temp_successaward1 = secondAwardCount;
        // Coins are saved at once, doubled when isAwardDouble is 1. The per-row labels above keep
        // showing the undoubled numbers.
        coinCount = secondAwardCount + firstAwardCount;
        if (DocFileData.isAwardDouble == 1)
        {
            DocFileData.saveCoin(coinCount * 2);
            coinCount *= 2;
        }
        else
        {
            DocFileData.saveCoin(coinCount);
        }
        // The total label starts at 0 and is counted up by updateCoin through the
        // calculateCoinLabel alias set just below.
        successedAllPrizeCount.text = 0 + GlobalDefineData.NOTHING;

        calculateCoinLabel = successedAllPrizeCount;
        // Must be set before passLevel, because starAnimationStar adds calculateCoinAllTime to the
        // delay before successOver.
        calculateCoinAllTime = 0.6f;

        //save data
        passLevel();

        reduceClip();
        NGUITools.SetActive(pieceParentGo, false);
        NGUITools.SetActive(calculateCoinParentGo, false);
        // Records that level one was passed while the tutorial flag was on.
        if (GunshipGameData.isTeach && GunshipGameData.level == 1)
        {
            DocFileData.passLevelOne();
        }

        //广告
        if (CytarenSdk.IsReady("rewardedVideo")){
            VideoForDoubleCoinGo.SetActive(true);
        }
        else
        {
            VideoForDoubleCoinGo.SetActive(false);
        }
        CytarenSdk.Instance.ShowInterstitial();
    
    }

    /// <summary>
    /// Declining the revive closes the die panel and, after the close delay, turns the round into a
    /// failure through dieToFail.
    /// </summary>
    public void endBringBackNo()
    {
        PlatformCenter.hideFreatureView();

        unDisplayPlaneDie();
        setDelay(dieToFail, GlobalDefineData.ANI_INVOKE_TIME);
    }

    public void WatchVideo()
    {
        CytarenSdk.PlayVideo(WatchSuccess);
    }

    /// <summary>
    /// Shows every reward doubled and saves coinCount once more on top of what displaySuccess
    /// saved. With 150 coins and no isAwardDouble the player ends with 300 from the round; with
    /// isAwardDouble on, coinCount is already 300 and another 300 is added. The button is hidden so
    /// the video cannot be claimed twice.
    /// </summary>
    private void WatchSuccess()
    {
        VideoForDoubleCoinGo.SetActive(false);
        successedPrizeCount[0].text = (temp_successaward0 * 2) + GlobalDefineData.NOTHING;
        successedPrizeCount[1].text =(temp_successaward1 * 2) + GlobalDefineData.NOTHING;
        successedAllPrizeCount.text =(coinCount * 2) + GlobalDefineData.NOTHING;
        DocFileData.saveCoin(coinCount);
    }


    public void endRate()
    {
    }


    /// <summary>
    /// Marks the game as ended and resets the play HUD, health and radius displays, returning
    /// myState to nothing.
    /// </summary>
    public void endStart()
    {
        GunshipGameData.isGameEnd = true;
        NGUITools.SetActive(UI_Play.instance.playParentGo, false);
        UI_Health.instance.reset();
        UI_Radiu.instance.reset();
        myState = STATE.nothing;
       
    }

    /// <summary>
    /// Main entry for ending a round. The parameter shadows the field, so it is stored through
    /// this.myState before any panel code reads it. Failure and success both reset timeScale to 1,
    /// spend energy and report the level result; Plane_Die only opens the revive panel and changes
    /// neither.
    /// </summary>
    public void endStart(STATE myState)
    {   //reset data
        GunshipGameData.isGameEnd = true;
        this.myState = myState;
    

        SO_Audio.instance.stopAll();
        UI_Play.instance.pausePlay();
        //display
        if (myState == STATE.Mission_Faild)
        {
            // The failure-time platform view appears only when the saved isOverDisplayView flag is
            // 1.
            if (DocFileData.isOverDisplayView == 1)
            {
                PlatformCenter.overScreenShowView();
            }
            UI_OneItem.instance.playState = UI_Play.STATE.over;
            displayFail();
            SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_FAIL);
            isCoinAddAudio = false;
            Time.timeScale = 1f;
            // Failure costs MIN_ENERGY_COUNT, and success costs ENERGY_COUNT or BOSS_ENERGY_COUNT
            // depending on the level.
            DocFileData.saveEnemy(-GlobalDefineData.MIN_ENERGY_COUNT, false);
            //平台统计
            PlatformCenter.levelDiff(2, GunshipGameData.level);
        }
        else if (myState == STATE.Mission_Success)
        {
            UI_OneItem.instance.playState = UI_Play.STATE.over;
            displaySuccess();
            
            // Levels from BOSS_START_LEVEL upward are charged the boss energy amount.
            if (GunshipGameData.level < GlobalDefineData.BOSS_START_LEVEL)
            {
                DocFileData.saveEnemy(-GlobalDefineData.ENERGY_COUNT, false);
            }
            else
            {
                DocFileData.saveEnemy(-GlobalDefineData.BOSS_ENERGY_COUNT, false);
            }
        
            SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_SUCC);
            isCoinAddAudio = false;
            Time.timeScale = 1f;
            //平台统计
            PlatformCenter.levelDiff(1, GunshipGameData.level);
        }
        else if (myState == STATE.Plane_Die)
        {
            displayPlaneDie();
        }
      
    
        SO_Plane.instance.speedLineParent.SetActiveRecursively(false);
      
 
        // Persists everything the branch above changed, including coins, stars, energy and
        // progress, in one save.
        DocFileData.save();
    
    }

    /// <summary>
    /// Returns the player's current total for a prize type; any type not listed is treated as a
    /// piece and counted through that item's arrayIndex in pieceTypeCount.
    /// </summary>
    public int getAwardCount(int awardIndex, GlobalDefineData.Prize_TYPE type)
    {
        if (type == GlobalDefineData.Prize_TYPE.COIN)
        {
            return DocFileData.coinCount;
        }
        else if (type == GlobalDefineData.Prize_TYPE.DIAMOND)
        {
            return DocFileData.diamondCount;
        }
        else if (type == GlobalDefineData.Prize_TYPE.ENEMY)
        {
            return DocFileData.enemyCount;
        }
        else if (type == GlobalDefineData.Prize_TYPE.RESUME_HEALTH)
        {
            return DocFileData.resumeHealthCount;
        }
        else if (type == GlobalDefineData.Prize_TYPE.RESUME_WEAPON)
        {
            return DocFileData.resumeWeaponCount;
        }
        else    //piece
        {
            OneItemCvsReader.ItemProperty item = OneItemCvsReader.instance.getItemProperty(awardIndex);
            return DocFileData.pieceTypeCount[item.arrayIndex];
        
        }
    
    }

    /// <summary>
    /// Only item-backed prizes, whose type has no fixed sprite name (NOTHING), get a light icon
    /// from the item table; all other types get an empty string.
    /// </summary>
    public  string getAwardLightSpringName(int awardIndex, GlobalDefineData.Prize_TYPE type)
    {
        if (All_Powerful_Func.getPrzieSpriteName(type).Equals(GlobalDefineData.NOTHING))
        {
            return OneItemCvsReader.instance.getItemProperty(awardIndex).iconLightStr;
        }
        else
        {
            return string.Empty;
        }
    
    }

    /// <summary>
    /// Display name for a prize type; pieces fall back to the item table's name for awardIndex.
    /// </summary>
    public string getAwardName(int awardIndex, GlobalDefineData.Prize_TYPE type)
    {
        if (type == GlobalDefineData.Prize_TYPE.COIN)
        {
            return "Coins";
        }
        else if (type == GlobalDefineData.Prize_TYPE.DIAMOND)
        {
            return "Diamonds";        
        }
        else if (type == GlobalDefineData.Prize_TYPE.ENEMY)
        {
            return "ENEMY";
        
        }
        else if (type == GlobalDefineData.Prize_TYPE.RESUME_HEALTH)
        {
            return "HP recovery";
        }
        else if (type == GlobalDefineData.Prize_TYPE.RESUME_WEAPON)
        {
            return "Ammunition supply";
        }
        else    //piece
        {
            return OneItemCvsReader.instance.getItemProperty(awardIndex).itemName;
        }
    }

    /// <summary>
    /// Uses the fixed sprite for the prize type when All_Powerful_Func has one, otherwise the item
    /// table's icon for awardIndex.
    /// </summary>
    public string getAwardSpringName(int awardIndex, GlobalDefineData.Prize_TYPE type)
    {
        string tempStr = All_Powerful_Func.getPrzieSpriteName(type);
        if (tempStr.Equals(GlobalDefineData.NOTHING))
        {
            return OneItemCvsReader.instance.getItemProperty(awardIndex).iconStr;
        }
        else
        {
            return tempStr;
        }
    
    }

    /// <summary>
    /// Shows the three star conditions with the same tests passLevel uses: completion always
    /// counts, no revive used, and no ground enemies left in grounpAIList.
    /// </summary>
    public void howToGetStarTips()
    {
        string[] des =
        {
        "1.Mission completed",
        "2.No death",
        "3.Kill all enemies",
        };
        bool[] statue = new bool[3];
        statue[0] = true;
        if (WarplaneMine.instance.bringBackCount == 0)
        {
            statue[1] = true;
        }
        if (Hostile_AI.instance.grounpAIList.Count == 0)
        {
            statue[2] = true;
        }
        UI_OneItem.instance.showTipsItem(des, statue, UI_OneItem.TIPS_STATE.other);
    }
    /// <summary>
    /// Resets the state and coin total and hides all three panels. Button wiring happens only on
    /// the first call; the same nguiBuy reference is passed by ref to every initButton call.
    /// </summary>
    public void init()
    {
        myState = STATE.nothing;
        coinCount = 0;

        //init button
        if (!haveInit)
        {
            haveInit = true;
            initButton(exitBtn, ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_SHIPBUY_NO, false);
            initButton(buyBtn, ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_SHIPBUY, false);
            initButton(successNextGo, ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_SUCCESS_NEXT, false);
            initButton(successNextLevelGo, ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_FAIL_NEXTLEVEL, false);
            initButton(successStarTipsGo, ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_STARTIPS, false);
            initButton(successRetryGo, ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_SUCCESS_RETRY, false);
            initButton(pieceBgGoArr[0], ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_CLICK_PIECE1, false);
            initButton(pieceBgGoArr[1], ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_CLICK_PIECE2, false);
            initButton(pieceBgGoArr[2], ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_CLICK_PIECE3, false);
            initButton(pieceBgGoArr[3], ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_CLICK_PIECE4, false);
            initButton(failNext, ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_FAIL_NEXT, false);
            initButton(failRetry, ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_FAIL_RETRY, false);
            initButton(failUpgrade, ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_FAIL_UPGRADE, false);
            initButton(VideoForDoubleCoinGo, ref nguiBuy, GlobalDefineData.WEN_TAP_BUTTON_SIGN_VideoForDoubleCoin, false);
        }
        NGUITools.SetActive(warplaneDiedParentObj, false);
        NGUITools.SetActive(successParentGo, false);
        NGUITools.SetActive(failParentObj, false);
    }
    /// <summary>
    /// Leaves the end screen for the main menu on a first-time load, otherwise for the level
    /// select. The plane is reset with true only when the round was a success.
    /// </summary>
    public void next()
    {
        if (GunshipGameData.isFirstTimeLoadGame)
        {
            GunshipGameData.jumpToMain();
        }
        else
        {
            GunshipGameData.jumpToLevel();
        }
        UI_OneItem.instance.playState = UI_Play.STATE.loading;
        UI_Play.instance.resumePlay();
        UI_Start.instance.load();
        if (myState == STATE.Mission_Success)
        {
            controler.so_game.resetPlane(true);
        }
        else
        {
            controler.so_game.resetPlane(false);
        }
        AppLoadWithMessage.load(1);
    }

    /// <summary>
    /// Moves to the following level, except at level 13, where it goes to the level select instead;
    /// a first-time load goes to the main menu.
    /// </summary>
    public void nextLevel()
    {
        if (!GunshipGameData.isFirstTimeLoadGame)
        {
            if (13 != GunshipGameData.level)
            {
                GunshipGameData.jumpToNextLevel();
            }
            else
            {
                GunshipGameData.jumpToLevel();
            }
        }
        else
        {
            GunshipGameData.jumpToMain();
        }
        UI_OneItem.instance.playState = UI_Play.STATE.loading;
        UI_Play.instance.resumePlay();
        UI_Start.instance.load();
        controler.so_game.resetPlane(true);
        AppLoadWithMessage.load(1);
    }

    /// <summary>
    /// Records the result of a won level. starCount is built as a bit mask: 1 for completion, 2 for
    /// no revive, 4 for no ground enemies left. It is converted by DocFileData.getStarCount and
    /// drives the star animation. It then advances progress, unlocks reachable planes and bosses,
    /// updates daily tasks and achievements, and hides the success buttons until successOver.
    /// </summary>
    void passLevel()
    {
        int oldStarcount = DocFileData.getAllStarCount();
        int tempLevelIndex = GunshipGameData.level - 1;
        if (DocFileData.checkIsBossLevel(GunshipGameData.level))
        {
            starCount = 0;
            int oldStarPass = DocFileData.levelStar[tempLevelIndex];
            starCount |= 1;
            DocFileData.setLevelStar(tempLevelIndex, 0);
            if (WarplaneMine.instance.bringBackCount == 0)
            {
                starCount |= 2;
                DocFileData.setLevelStar(tempLevelIndex, 1);
            }
            if (Hostile_AI.instance.grounpAIList.Count == 0)
            {
                starCount |= 4;
                DocFileData.setLevelStar(tempLevelIndex, 2);
            }

            starCount = DocFileData.getStarCount(starCount);
            starAnimationStar(starCount);

            // Maps the boss pass counter p to the boss level expected next as BOSS_START_LEVEL +
            // (p−1)/3 + ((p−1)%3)·8. For p = 1, 2, 3, 4 that is offsets 0, 8, 16, 1, so the
            // counter only advances when the player clears that exact level.
            int BossLevelIndex = GlobalDefineData.BOSS_START_LEVEL + (DocFileData.BosslevelPass_xt - 1) / 3 + (DocFileData.BosslevelPass_xt - 1) % 3 * 8;
            if (BossLevelIndex == GunshipGameData.level)
            {
                DocFileData.BosslevelPass_xt++;
                DocFileData.setBossLevelPass();
                // Each time the counter passes a multiple of three, the next big map unlocks and
                // the map achievement is checked.
                if ((DocFileData.BosslevelPass_xt - 1) % 3 == 0)
                {
                    DocFileData.haveLockBigMap((DocFileData.BosslevelPass_xt - 1) / 3);
                    SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.PASS_MAP);
                }
            }
        }
        else
        {
            starCount = 0;
            int oldStarPass = DocFileData.levelStar[tempLevelIndex];
            starCount |= 1;
            DocFileData.setLevelStar(tempLevelIndex, 0);
            if (WarplaneMine.instance.bringBackCount == 0)
            {
                starCount |= 2;
                DocFileData.setLevelStar(tempLevelIndex, 1);
            }
            if (Hostile_AI.instance.grounpAIList.Count == 0)
            {
                starCount |= 4;
                DocFileData.setLevelStar(tempLevelIndex, 2);
            }

            // Progress only advances when the won level is the furthest unlocked one; replays
            // leave levelPass unchanged.
            if (DocFileData.levelPass == GunshipGameData.level)
            {
                DocFileData.levelPass++;
                DocFileData.setLevelPass();
            }

            // Marks at most one plane as buyable: the first unbought plane in list order whose
            // unlock level is reached and whose price fits the player's current coins or diamonds.
            // The break stops after that first match.
            for (int i = 0; i < WarplaneLoadCvsReader.instance.planeDesList.Count; i++)
            {
                if (!DocFileData.checkThisWarplaneBuy(i))
                {
                    if (WarplaneLoadCvsReader.instance.planeDesList[i].planeBuyLevel <= DocFileData.levelPass)
                    {
                        if (WarplaneLoadCvsReader.instance.planeDesList[i].planeBuyType == GlobalDefineData.Prize_TYPE.COIN)
                        {
                            if (WarplaneLoadCvsReader.instance.planeDesList[i].planeBuyCount <= DocFileData.coinCount)
                            {
                                DocFileData.haveCanBuyWarplane(i);
                                break;
                            }
                        }
                        else
                        {
                            if (WarplaneLoadCvsReader.instance.planeDesList[i].planeBuyCount <= DocFileData.diamondCount)
                            {
                                DocFileData.haveCanBuyWarplane(i);
                                break;
                            }
                        }
                    }
                }
            }

            starCount = DocFileData.getStarCount(starCount);
            starAnimationStar(starCount);
        }

        // Compares total stars before and after this result and reports only the first boss star
        // threshold crossed by this level.
        int newStarcount = DocFileData.getAllStarCount();
        for (int i = 0; i < BossOfEnemyUI.bossLockStar.Length; i++)
        {
            if ((oldStarcount < BossOfEnemyUI.bossLockStar[i]) && (newStarcount >= BossOfEnemyUI.bossLockStar[i]))
            {
                PlatformCenter.bossLock(i + 1);
                break;
            }
        }

        //任务
        if (GunshipGameData.level >= GlobalDefineData.BOSS_START_LEVEL)
        {
            SO_DailyTask.instance.checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.CHALLENGE_IN_BOSS);
            SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_BOSS);
            SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.PLAY_GAME_DAY);
        }
        else
        {
            SO_DailyTask.instance.checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.SUCCESS_IN_MISSION);
        }


        if ((DocFileData.isPlayBoss  == 1) && (DocFileData.checkIsBossLevel(GunshipGameData.level)))
        {
            DocFileData.setBossData(GunshipGameData.level);
        }


        // Once progress passes the minimum boss level and no boss is active, the boss schedule is
        // reset from the server's weekday, or from the phone's day when serverTime is 0.
        if (DocFileData.levelPass > GlobalDefineData.CAN_PLAY_BOSS_PASS_MIN_LEVEL && DocFileData.isPlayBoss == 0)
        {
            if (PlatformCenter.serverTime!= 0)
            {
                DocFileData.resetBoss(PlatformCenter.weeklyDayIndex);
            }
            else
            {
                DocFileData.resetBoss(PlatformCenter.getNowPhoneDay());
            }
        }



        NGUITools.SetActive(successNextGo, false);
        NGUITools.SetActive(successRetryGo, false);
        NGUITools.SetActive(successNextLevelGo, false);
        NGUITools.SetActive(successStarTipsGo, false);
        
    }

    /// <summary>
    /// Shows the piece panel, rolls and grants this round's drops, and plays the pickup sound.
    /// </summary>
    public void pieceDisplay()
    {
        NGUITools.SetActive(pieceParentGo, true);
        setPieceData();
        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.PIECE_GET);
    }


    /// <summary>
    /// Shows or hides the panel that belongs to state. Plane_Die does nothing here because its
    /// panel is toggled directly, and nothing falls through to the success panel.
    /// </summary>
    public void playAni(bool isEnter, STATE state)
    {
        switch (state)
        {
            case STATE.Plane_Die:
                break;
            case STATE.Mission_Faild:
                NGUITools.SetActive(failParentObj, isEnter);
                break;
            default:
                NGUITools.SetActive(successParentGo, isEnter);
                break;
        }
    
    }

    /// <summary>
    /// Weighted pick over the drop table, skipping entries whose index is 0. Example: indexes
    /// {5,0,7,9} with rates {10,50,30,60} give a total of 100. A roll of 25 passes entry 0 (running
    /// sum 10), skips entry 1, and returns 2 at running sum 40. If every weight is zero the roll is
    /// 0 and the method falls back to 0.
    /// </summary>
    public int randomPiece(int[] dropIndex, int[] dropRate)
    {
        int totalRate = 0;
        for (int i = 0; i < dropIndex.Length; i++)
        {
            if (dropIndex[i] != 0)
            {
                totalRate += dropRate[i];
            }
        }
        int tempRandom = Random.Range(0, totalRate);
        int tempTotalRate = 0;
        for (int i = 0; i < dropIndex.Length; i++)
        {
            if (dropIndex[i] == 0)
            {
                continue;
            }
            tempTotalRate += dropRate[i];
            if (tempRandom < tempTotalRate)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Calls reduceWeaponNowClip on every weapon in SO_Weapon's list; both end paths run it.
    /// </summary>
    public void reduceClip()
    {
        for (int i = 0; i < SO_Weapon.instance.soWeaponList.Count; i++)
        {
            SO_Weapon.instance.soWeaponList[i].reduceWeaponNowClip();
        }
    
    }


    /// <summary>
    /// Restarts the same level in place. startLoadingTime is back-dated by 3 s so the loading timer
    /// already reads 3 seconds. A first-time load has no level to restart and goes through next()
    /// instead.
    /// </summary>
    public void retry()
    {
        if (!GunshipGameData.isFirstTimeLoadGame)
        {
            UI_OneItem.instance.playState = UI_Play.STATE.loading;
            UI_Play.instance.resumePlay();
            GunshipGameData.startLoadingTime = Time.realtimeSinceStartup - 3f;
            controler.so_game.reset();
        }
        else
        {
            next();
        }
    
    }

    /// <summary>
    /// Queues delayFunc to run once after allTime seconds of real time. Real time is used so the
    /// call still fires when timeScale is 0. Calling it again before the first fires replaces the
    /// pending call.
    /// </summary>
    public void setDelay(defer delayFunc, float allTime)
    {
        deferDelegate = delayFunc;
        isDeferStart = true;
        startDeferTime = Time.realtimeSinceStartup;
        allDeferTime = allTime;
    }

    /// <summary>
    /// Rolls this level's drops, groups them into slots, grants them to the save and fills the
    /// piece slots.
    /// </summary>
    public void setPieceData()
    {
        //get piece
        int lever = 0;
        for (int i = 0; i < TaskCvsReader.instance.levelList.Count; i++)
        {
            if (TaskCvsReader.instance.levelList[i].levelIndex == GunshipGameData.level)
            {
                lever = i;
            }
        }
        // Random.Range with ints excludes the upper bound, hence the +1 so dropCountMax itself can
        // be rolled.
        int dropCount= Random.Range(TaskCvsReader.instance.levelList[lever].dropCountMin, TaskCvsReader.instance.levelList[lever].dropCountMax + 1);
        randomCount = 0;
        int[] randomPieceCount = new int[PIECE_COUNT];
        int[] randomPieceIndex = new int[PIECE_COUNT];
        // Every roll increments the count for one drop-table position. The table therefore must
        // have at most PIECE_COUNT entries, or the index would overrun randomPieceCount.
        for (int j = 0; j < dropCount;j++){
            int index = randomPiece(TaskCvsReader.instance.levelList[lever].dropIndex, TaskCvsReader.instance.levelList[lever].dropRate);
            randomPieceCount[index]++;
        }
        // Packs nonzero counts into consecutive slots in table order. For counts {2,0,1,0} slot 0
        // gets table entry 0 with count 2 and slot 1 gets table entry 2 with count 1, so
        // randomCount is 2.
        for (int j = 0; j < randomPieceCount.Length; j++)
        {
            if (randomPieceCount[j] != 0)
            {
                getPieceIndex[randomCount] = TaskCvsReader.instance.levelList[lever].dropIndex[j];
                randomPieceIndex[randomCount] = randomPieceCount[j];
                randomCount++;
            }
        }
        for (int i = 0; i < randomCount; i++)
        {
            OneItemCvsReader.ItemProperty item = OneItemCvsReader.instance.getItemProperty(getPieceIndex[i]);
            GlobalDefineData.Prize_TYPE returnWhat = GlobalDefineData.Prize_TYPE.PIECE;
            if (item.myItemType != OneItemCvsReader.ItemType.PIECE)
            {
                returnWhat = (GlobalDefineData.Prize_TYPE)getPieceIndex[i];
            }
            pieceArr[i].spriteName = getAwardSpringName(getPieceIndex[i],returnWhat);
            ExchangePixelUnit tempExchangePixelUnit = pieceArr[i].gameObject.GetComponent<ExchangePixelUnit>();
            if (tempExchangePixelUnit == null)
            {
                tempExchangePixelUnit = pieceArr[i].gameObject.AddComponent<ExchangePixelUnit>();
            }
            tempExchangePixelUnit.change(atlas, 35f, ref pieceLightArr[i], getPieceIndex[i], returnWhat);
            pieceCountArr[i].text = randomPieceIndex[i] + GlobalDefineData.NOTHING;
            // Pieces, health refills and ammunition refills are saved here. Other prize types are
            // only shown, and no save call is made for them in this switch.
            switch (returnWhat)
            {
                case GlobalDefineData.Prize_TYPE.PIECE:
                    DocFileData.addPieceCount(OneItemCvsReader.instance.getItemProperty(getPieceIndex[i]).arrayIndex, randomPieceIndex[i]);
                    break;
                case GlobalDefineData.Prize_TYPE.RESUME_HEALTH:
                    DocFileData.saveResumeHealth(randomPieceIndex[i]);
                    break;
                case GlobalDefineData.Prize_TYPE.RESUME_WEAPON:
                    DocFileData.saveResumeWeapon(randomPieceIndex[i]);
                    break;
            }
        }

        for (int i = 0; i < randomCount; i++)
        {
            tweenScaleAdaArr[i].play(true);
        }
      

        // Slots beyond randomCount are hidden, including their backgrounds, so taps cannot reach
        // stale getPieceIndex entries.
        for (int i = randomCount; i < PIECE_COUNT; i++)
        {
            NGUITools.SetActive(pieceArr[i].gameObject, false);
            NGUITools.SetActive(pieceLightArr[i].gameObject, false);
            NGUITools.SetActive(pieceCountArr[i].gameObject, false);
            NGUITools.SetActive(pieceBgGoArr[i].gameObject, false);
        }
    }

    public void setSuccessState()
    {
        isSuccessed = true;
    }

    /// <summary>
    /// Schedules the whole success reveal with Invoke, so it runs on scaled time. Per star i, with
    /// interval 0.35 s, the star appears at 0.35i + 0.3 and its back scale at 0.35(i+1) + 0.25. For
    /// 3 stars that gives 0.3/0.6, 0.65/0.95 and 1.0/1.3; the fill lasts 1.0 s, the star sequence
    /// 1.2 s, and successOver runs at 1.2 + 0.6 = 1.8 s.
    /// </summary>
    public void starAnimationStar(int starCount)
    {
        NGUITools.SetActive(successShineSpr.gameObject, false);
        NGUITools.SetActive(successShineBack, false);
        NGUITools.SetActive(successDoubleCoinParent, false);

        float jianjuTime = 0.05f;
        float starAniTime = 0.3f + jianjuTime;
        float fengmangTime = 0.25f;
        successShineFillAllTime = (starCount - 1) * starAniTime + jianjuTime + fengmangTime;
        allStarAniTime = successShineFillAllTime + 0.2f;
        // Coin counting starts 0.05 s in, with its own 0.5 s lead, and successOver waits for both
        // the stars and the count-up before enabling buttons.
        Invoke("successOver", allStarAniTime + calculateCoinAllTime);
        Invoke("caclulateCoin", 0.05f);
        for (int i = 0; i < 3; i++)
        {
            NGUITools.SetActive(starArr[i].gameObject, false);
            NGUITools.SetActive(starBackScaleArr[i].gameObject, false);
            NGUITools.SetActive(particleStarArr[i].gameObject, false);

        }
        // Cases 0 and 1 have their own callbacks, and any later index uses the third star's.
        // Invoke needs method names, so each star has separate parameterless methods.
        for (int i = 0; i < starCount; i++)
        {
            switch (i)
            {
                case 0:
                    {
                        Invoke("starOneAni", i * starAniTime + jianjuTime + fengmangTime);
                        Invoke("starOneBackScaleAni", (i + 1) * starAniTime + fengmangTime);
                    }
                    break;
                case 1:
                    {
                        Invoke("starTwoAni", i * starAniTime + jianjuTime + fengmangTime);
                        Invoke("starTwoBackScaleAni", (i + 1) * starAniTime + fengmangTime);
                    }
                    break;
                default:
                    {
                        Invoke("starThreeAni", i * starAniTime + jianjuTime + fengmangTime);
                        Invoke("starThreeBackScaleAni", (i + 1) * starAniTime + fengmangTime);
                    }
                    break;
            }
        
        }
        
        // The shine starts when the first star's back scale plays and fades after the fill
        // completes; for 3 stars that is 0.6 s and 1.45 s.
        Invoke("successShineStart", starAniTime + fengmangTime);
        Invoke("successShineAni", starAniTime + successShineFillAllTime + 0.1f);
    
    }

    /// <summary>
    /// Invoke targets by name: each reveals one star, plays its animation clip and the star sound.
    /// </summary>
    public void starOneAni()
    {
        NGUITools.SetActive(starArr[0].gameObject, true);
        starArr[0].animation.Play("overStar");
        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_STAR);
    }

    /// <summary>
    /// Shows the star's particles and back-scale object together with its scale animation.
    /// </summary>
    public void starOneBackScaleAni()
    {
        NGUITools.SetActive(particleStarArr[0].gameObject, true);
        NGUITools.SetActive(starBackScaleArr[0].gameObject, true);
        starBackScaleArr[0].animation.Play("overStarBackScale");
    }


    public void starThreeAni()
    {
        NGUITools.SetActive(starArr[2].gameObject, true);
        starArr[2].animation.Play("overStar");
        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_STAR);

    }

    public void starThreeBackScaleAni()
    {
        NGUITools.SetActive(particleStarArr[2].gameObject, true);
        NGUITools.SetActive(starBackScaleArr[2].gameObject, true);
        starBackScaleArr[2].animation.Play("overStarBackScale");
    }

    public void startRate()
    {
    }


    public void starTwoAni()
    {
        NGUITools.SetActive(starArr[1].gameObject, true);
        starArr[1].animation.Play("overStar");
        SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_STAR);
    }

    public void starTwoBackScaleAni()
    {
        NGUITools.SetActive(particleStarArr[1].gameObject, true);
        NGUITools.SetActive(starBackScaleArr[1].gameObject, true);
        starBackScaleArr[1].animation.Play("overStarBackScale");
    }

    /// <summary>
    /// End of the success sequence: accepts button taps and shows next, retry and next level. The
    /// star-tips button hidden in passLevel is not re-shown here.
    /// </summary>
    public void successOver()
    {
        isSuccessedShowedOver = true;
        isSuccessed = false;
        NGUITools.SetActive(successNextGo, true);
        NGUITools.SetActive(successRetryGo, true);
        NGUITools.SetActive(successNextLevelGo, true);
    
    }

    /// <summary>
    /// Restarts the shine's alpha tween from the beginning, after successShineStart disabled it.
    /// </summary>
    public void successShineAni()
    {
        successShineAlpha.enabled = true;
        successShineAlpha.ResetToBeginning();
    }

    /// <summary>
    /// Begins the fill that updateSuccessShineFill advances each frame from 0, and plays the back
    /// animation. The panel's draw calls are rebuilt after the sprite is enabled and its fill
    /// reset.
    /// </summary>
    public void successShineStart()
    {
        successShineFillStartTime = Time.time;
        isSuccessShineFill = true;
        NGUITools.SetActive(successShineBack, true);
        NGUITools.SetActive(successShineSpr.gameObject, true);
        successShineSpr.fillAmount = 0;
        successShineBack.animation.Play("overShineBack");
        rootPanel.RebuildAllDrawCalls();
        successShineAlpha.enabled = false;
    
    }

    /// <summary>
    /// Hides the die panel, then closes whatever panel belongs to myState.
    /// </summary>
    public void unDisplayPlaneDie()
    {
        NGUITools.SetActive(warplaneDiedParentObj, false);
        playAni(false, myState);
    }

    /// <summary>
    /// Drives the deferred call, the coin count-up and the shine fill every frame. While the
    /// upgrade tutorial is active, Escape closes an open platform screen view.
    /// </summary>
    void Update()
    {
        updateDelay();
        if (isCalculateCoin)
        {
            updateCoin();
        }
        if (isSuccessShineFill)
        {
            updateSuccessShineFill();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isTeachUpgrade)
            {
                if (PlatformCenter.checkScreenViewIsShowing())
                {
                    PlatformCenter.closeScreenView();
                }
            }
        }
    }

    /// <summary>
    /// Counts the total label up linearly over calculateCoinAllTime once the start time is reached.
    /// Example: 200 coins and 0.3 s of a 0.6 s window show 100. After the window it shows the exact
    /// value, stops the sound and ends. The sound starts only on the first tick, guarded by
    /// isCoinAddAudio.
    /// </summary>
    public void updateCoin()
    {

        if (Time.time - calculateCoinStartTime >= 0f)
        {
            if (Time.time - calculateCoinStartTime <= calculateCoinAllTime)
            {
                calculateCoinLabel.text = (int)((Time.time - calculateCoinStartTime) / calculateCoinAllTime * coinCount) + GlobalDefineData.NOTHING;
                if (!isCoinAddAudio)
                {
                    isCoinAddAudio = true;
                    SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.NUMBER_CHANGE);
                }
            }
            else
            {
                SO_Audio.instance.stop(SO_Audio.AUDIO_TYPE.NUMBER_CHANGE);
                calculateCoinLabel.text = coinCount + GlobalDefineData.NOTHING;
                isCalculateCoin = false;
            }
        }
    }

    /// <summary>
    /// Runs the stored call once when its real-time wait has passed; the flag is cleared before the
    /// call so a setDelay inside it can queue the next one.
    /// </summary>
    public void updateDelay()
    {
        if (isDeferStart && (Time.realtimeSinceStartup - startDeferTime >= allDeferTime))
        {
            isDeferStart = false;
            deferDelegate();
        }
    }

    /// <summary>
    /// Fills the shine linearly, for example 0.5 s into a 1.0 s fill gives 0.5, and then clamps to
    /// exactly 1 and stops updating.
    /// </summary>
    public void updateSuccessShineFill()
    {
        if (Time.time - successShineFillStartTime <= successShineFillAllTime)
        {
            successShineSpr.fillAmount = (Time.time - successShineFillStartTime) / successShineFillAllTime;
        }
        else
        {
            isSuccessShineFill = false;
            successShineSpr.fillAmount = 1;
        }
    
    }

    /// <summary>
    /// Leaves for the upgrade screen, resetting the plane with false as on a failed round.
    /// </summary>
    public void upgrade()
    {
        GunshipGameData.jumpToUpgrade();
        UI_OneItem.instance.playState = UI_Play.STATE.loading;
        UI_Play.instance.resumePlay();
        UI_Start.instance.load();
        controler.so_game.resetPlane(false);
        AppLoadWithMessage.load(1);
    }
}
