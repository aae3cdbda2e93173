/*
 * Runs the loading screen and the pre-game start panel. init fills the curve table and sets
 * isProgressShowed. Update then moves the progress bar along a randomly chosen AnimationCurve and
 * switches other UI panels on at set points. When progress reaches 100 it calls start(). start()
 * either shows the gravity choice, where the player taps to begin, or runs a 3.2 second countdown.
 * Both paths end in gameStart or gameRestart, chosen by mystate. restart() skips the panel and
 * goes straight to gameRestart.
 */
using UnityEngine;

public class UI_Start : UI_BaseLogic {

	/// <summary>
	/// Sizes both reloadingCurve and isAudioCountDownPlay, and bounds the random curveIndex.
	/// </summary>
	public const int CURVE_COUNT = 3;
	public enum STATE
	{
		start,
		restart,
	}


    /// <summary>
    /// Indexed by balance level 0 or 1; gravityButton[i] is wired to sign i + 1 in start().
    /// </summary>
    public GameObject[] gravityChoose = new GameObject[2];
    public GameObject[] gravityUnChoose = new GameObject[2];
    public GameObject[] gravityButton = new GameObject[2];
    
	[UnityEngine.Serialization.FormerlySerializedAs("cameraParent")]
	public GameObject cameraParentGo;
	[UnityEngine.Serialization.FormerlySerializedAs("background")]
	public GameObject backgroundGo;
	[UnityEngine.Serialization.FormerlySerializedAs("guiBackground")]
	public GameObject guiBackgroundGo;
	
	public UISprite progressSprite;
	
	[UnityEngine.Serialization.FormerlySerializedAs("tips")]
	public UILabel tipsLabel;

    /// <summary>
    /// Set by start() and used by commonTapButton to ignore start taps within 0.3 s of the panel
    /// appearing.
    /// </summary>
    public float startTime;


	[UnityEngine.Serialization.FormerlySerializedAs("progressStartTime")]
	public float progressStartTimeValue;
	
	/// <summary>
	/// Frame counter for the progress curve, advanced once per Update while the bar is shown.
	/// </summary>
	public int count;
	
	public int curveIndex;
	public AnimationCurve reloadingOne;
	public AnimationCurve reloadingTwo;
	public AnimationCurve reloadingThree;

	[UnityEngine.Serialization.FormerlySerializedAs("isProgressDisplay")]
	public bool isProgressShowed;
	
	public int initProgress;
	public int nowProgress;
	
	/// <summary>
	/// Divisor that turns count into the curve's time input; init sets it to 30, so the curve
	/// reaches time 1 at count 30.
	/// </summary>
	public float allCount = 100.0f;
	
	private AnimationCurve[] reloadingCurve = new AnimationCurve[CURVE_COUNT];
	
	private bool[] isAudioCountDownPlay = new bool[CURVE_COUNT];
	
	
	
	public STATE mystate;
	
	[UnityEngine.Serialization.FormerlySerializedAs("startParentObj")]
	public GameObject startParentGo;
	
	[UnityEngine.Serialization.FormerlySerializedAs("startTouchStartButton")]
	public GameObject startTouchStartBtn;
	
	[UnityEngine.Serialization.FormerlySerializedAs("gravitySettingObj")]
	public GameObject gravitySettingGo;
	
	[UnityEngine.Serialization.FormerlySerializedAs("caculateParentObj")]
	public GameObject caculateParentGo;

	
	[UnityEngine.Serialization.FormerlySerializedAs("caculateNumber")]
	public UILabel caculateNumLabel;
	
	public bool canTouchCount;
	
	private float caculateStartTime;
	
	
	public static UI_Start instance;
	
	/// <summary>
	/// Publishes this component as the shared instance other UI classes call into.
	/// </summary>
	private void Awake()
	{
		instance = this;
	}

    public override void commonTapButton(UI_BaseButton obj)
    {
        // Sign 0 is the start button; signs 1 and 2 select balance level 0 and 1.
        if (obj.sign == 0)
        {
            if (Time.realtimeSinceStartup - startTime > 0.3f)
            {
                if (mystate == STATE.start)
                {
                    gameStart();
                }
                else if (mystate == STATE.restart)
                {
                    gameRestart();
                }
            }
        }
        else
        {
            // Stores the new level, then makes each slot show only its chosen or unchosen sprite.
            DocFileData.planeBanlanceLevel = obj.sign - 1;
            DocFileData.setWarplaneBalanceLevel();
            for (int i = 0; i < 2; i++)
            {
                if (DocFileData.planeBanlanceLevel == i)
                {
                    NGUITools.SetActive(gravityUnChoose[i], false);
                    NGUITools.SetActive(gravityChoose[i], true);
                }
                else
                {
                    NGUITools.SetActive(gravityChoose[i], false);
                    NGUITools.SetActive(gravityUnChoose[i], true);
                }
            }
        }

    }	

	/// <summary>
	/// Puts the planes, weapons and controls back to their starting state and resumes play without
	/// calling playStart.
	/// </summary>
	public void gameRestart()
	{
		// no caculate
		NGUITools.SetActive(startParentGo,false);
		
		
		// restart the data of scene
		
		controler.so_plane.bringBack();
		controler.warplane.bringBack();
		
		UI_Play.instance.resmueWeapon();
		
		controler.uiWeaponShoot.reset();
		controler.uiPlaneMove.reset();
		
		UI_Play.instance.resumePlay();
		
		
		
	}
	
	public void gameStart()
	{
		NGUITools.SetActive(startParentGo,false);
		
		UI_Play.instance.playStart();
		
		if(controler.so_game.isBuyWarplaneWeaponLevel)
		{
			UI_Play.instance.buyWarplaneWeaponStart();
		}
		// The help tutorial shows once at level 2, marked so it is not shown again, or whenever
		// teach mode is on.
		if(!DocFileData.checkTeachAskHelp() && GunshipGameData.level == 2)
		{
			DocFileData.haveTeachAskHelp();
			UI_Pause.instance.helpTeach();
		}
		else if(GunshipGameData.isTeach)
		{
			UI_Pause.instance.helpTeach();
		}
		canTouchCount = true;
		
	}
	
	
	public void init ()
	{
		SO_Teach.instance.teachCamera.active = true;
		
		NGUITools.SetActive ( cameraParentGo,true);
		
		
		reloadingCurve[0] = reloadingOne;
		reloadingCurve[1] = reloadingTwo;
		reloadingCurve[2] = reloadingThree;
		
		count = 0;
		// Random.Range with int bounds excludes the max, giving 0, 1 or 2.
		curveIndex = Random.Range(0,CURVE_COUNT);
		
		// The bar resumes from the stored progress, and the curve only covers the remaining 100 -
		// initProgress.
		initProgress = GunshipGameData.progress;
		nowProgress = 0;
		
		NGUITools.SetActive(backgroundGo,true);
		guiBackgroundGo.SetActiveRecursively(true);

		progressStartTimeValue = Time.time;
		
		isProgressShowed = true;
		
		progressSprite.width = (int)((GunshipGameData.progress/ 100.0f ) * UI_Middle.maxSpriteWidth);

		allCount = 30;

        // Levels 3 and below show the gravity choice in start(); later levels use the countdown.
        if (GunshipGameData.level <= 3)
        {
            isShowGravity = true;
        }
        else
        {
            isShowGravity = false;
        }

        NGUITools.SetActive(UI_Pause.instance.helpObj_upest, false);
		
		
	}

	/// <summary>
	/// Resets the stored progress so the bar starts from 0.
	/// </summary>
	public void init (bool isInScene)
	{
		GunshipGameData.progress = 0;
		init();
	}
	
	/// <summary>
	/// Shows the loading visuals with an almost empty bar but does not set isProgressShowed, so
	/// Update will not advance it.
	/// </summary>
	public void load ()
	{
		SO_Teach.instance.teachCamera.active = true;
		
		NGUITools.SetActive ( cameraParentGo,true);
		NGUITools.SetActive(backgroundGo,true);
		guiBackgroundGo.SetActiveRecursively(true);
		
		progressSprite.width = 2;
		
		GunshipGameData.progress = 0;
		nowProgress = 0;

        NGUITools.SetActive(UI_Pause.instance.helpObj_upest, false);
		
	}
	
	bool isShowGravity;

	private UI_BaseButton nguiStartTouchStartButton;
	
	/// <summary>
	/// Update calls this with i from 1 to 10, but only 1 and 9 do anything. Index 1 shows the
	/// in-game panels early. Index 9 hides them again, then unloads unused assets and forces a
	/// garbage collection while the loading screen still covers the scene.
	/// </summary>
	public void otherUIInit(int index)
	{	
		if(index == 1)
		{
			NGUITools.SetActiveSelf(UI_Play.instance.playParentGo,true);
			NGUITools.SetActive(UI_Ani_AICoin.instance.tweenAlpha.gameObject,true);
			NGUITools.SetActive(UI_Task.instance.taskLabelParentGo,true);
			NGUITools.SetActive(UI_End.instance.successParentGo,false);
			for(int i = 0; i < 5; ++i)
			{
				NGUITools.SetActive(UI_WeaponShoot.instance.weaponShootParentGo[i],true);
			}
		}
		
		if(index == 9)
		{
			NGUITools.SetActive(UI_Ani_AICoin.instance.tweenAlpha.gameObject,false);
			NGUITools.SetActive(UI_Task.instance.taskLabelParentGo,false);
			NGUITools.SetActive(UI_End.instance.successParentGo,false);
			for(int i = 0; i < 5; ++i)
			{
				NGUITools.SetActive(UI_WeaponShoot.instance.weaponShootParentGo[i],false);
			}
			
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		
	}
	
	public void restart()
	{
		SO_Audio.instance.warplaneStartSwing();
		
		mystate = STATE.restart;
		gameRestart();
	}
	
	/// <summary>
	/// Hides the loading cameras and background and shows the start panel in the start state.
	/// </summary>
	public void start()
	{
		NGUITools.SetActive ( cameraParentGo,false);
		SO_Teach.instance.teachCamera.active = false;
		NGUITools.SetActive(backgroundGo,false);
		guiBackgroundGo.SetActiveRecursively(false);


        // The null check makes button setup run only on the first call.
        if (nguiStartTouchStartButton == null)
            {
                initButton(startTouchStartBtn, ref nguiStartTouchStartButton, 0, false);
                for (int i = 0; i < 2; i++)
                {
                    initButton(gravityButton[i], ref nguiStartTouchStartButton, 1 + i, false);
                }
            }
		
		startTime = Time.realtimeSinceStartup;
		
		NGUITools.SetActiveSelf(startParentGo,true);
		mystate = STATE.start;
		
		
		if(isShowGravity)
		{
            if (GunshipGameData.isTeach)
            {
                tipsLabel.text = "Welcome to Game !";
            }
            else
            {
                tipsLabel.text = "You can adjust gravity in setting !";
            }
                            
            // Each slot has both its chosen and unchosen sprite enabled here, so one of the pair
            // is switched off to match the saved level.
            for (int i = 0; i < 2; i++)
            {
                if (DocFileData.planeBanlanceLevel == i)
                {
                    NGUITools.SetActive(gravityUnChoose[i], false);
                }
                else
                {
                    NGUITools.SetActive(gravityChoose[i], false);
                }
            }

            NGUITools.SetActive(caculateParentGo, false);
		}
		else
		{
			NGUITools.SetActive(gravitySettingGo,false);
			
			isCaculateTime = true;
			caculateStartTime = Time.time;
			
			caculateNumLabel.text = "3";
			
			// Clears the three one-shot sound flags so each countdown tick plays once per
			// countdown.
			isAudioCountDownPlay[2] = isAudioCountDownPlay[1] = isAudioCountDownPlay[0] = false;
		}
		
		
		SO_Audio.instance.warplaneStartSwing();
		
	}
	
	
	private bool isCaculateTime;
	
	// Update is called once per frame
	void Update () {
		if(isProgressShowed)
		{
			// This is checked before recomputing, so start() runs on the frame after the bar
			// reaches 100.
			if(nowProgress>=100)
			{
				start();
				isProgressShowed = false;
			}
			else
			{
				// Example: initProgress 20 and count 15 with allCount 30 evaluate the curve at
				// 0.5. A value of 0.5 gives 40 + 20 = 60. count is post-incremented, so the next
				// check sees 16.
				nowProgress = (int)(reloadingCurve[curveIndex].Evaluate(count++ / allCount)*(100-initProgress)) + GunshipGameData.progress;
				
				
				progressSprite.width = (int)((nowProgress/ 100.0f) * UI_Middle.maxSpriteWidth);
			}
			
			// With allCount 30, the thresholds are counts 3, 6, ... 30. Because count was already
			// incremented, index 1 fires on the third frame.
			for(int i = 1; i<=10; ++i)
			{
				if(count == (int)(allCount*i*0.1f))
				{
					otherUIInit(i);
				}
			}
			
		}
		
		if(isCaculateTime)
		{
			float t = Time.time - caculateStartTime;
			// The extra 0.2 s keeps "1" on screen briefly before the game begins.
			if(t > 3.2f)
			{
				if(mystate == STATE.start)
				{
					gameStart();
				}
				else if(mystate == STATE.restart)
				{
					gameRestart();
				}
				isCaculateTime = false;
			}
			else
			{
				// Int cast truncates toward zero: t 0.5 shows 3, t 1.5 shows 2, and t 2.5 or 3.1
				// shows 1.
				caculateNumLabel.text = "" + ((int)(3-t) + 1);
			}
			
			// A sound plays once at each whole second: 1, 2 and 3.
			if(t >= 1 && !isAudioCountDownPlay[0])
			{
				isAudioCountDownPlay[0] = true;
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_COUNT_DOWN, 1);
			}
			
			if(t >= 2 && !isAudioCountDownPlay[1])
			{
				isAudioCountDownPlay[1] = true;
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_COUNT_DOWN, 2);
			}
			
			if(t >= 3 && !isAudioCountDownPlay[2])
			{
				isAudioCountDownPlay[2] = true;
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.GAMING_COUNT_DOWN, 3);
			}
		}
		
	}
	
}
