/*
 * Runs the game's start screen: a loading bar advanced once per frame, then the start menu, its
 * quit-confirm panel and its settings, bounds and lift sub-panels. The expected order is init()
 * (data, other UIs, bar), after which Update calls updateProgress each frame until nowProgress
 * reaches 100 and start() runs. start() clears one GunshipGameData routing flag to enter a level,
 * the next level, the upgrade screen or this menu, and then enables taps. Taps arrive in
 * commonTapButton as sign codes assigned in show(). The isSetting, isBounds and isLift flags
 * record which sub-panel is open, and setOtherUI closes the others when one opens.
 */
using UnityEngine;

public class UI_Started : UI_BaseLogic
{
	/// <summary>
	/// normal and quit decide what back() and closeScreenView do: in quit they close the quit
	/// panel, in normal they handle lift, screen view or opening the quit panel.
	/// </summary>
	public enum STATE
	{
		normal,
		quit,
	}
	
    [UnityEngine.Serialization.FormerlySerializedAs("background")]
	public GameObject backgroundGo;
    [UnityEngine.Serialization.FormerlySerializedAs("guiBackground")]
	public GameObject guiBackgroundGo;
    [UnityEngine.Serialization.FormerlySerializedAs("progressSprite")]
	public UISprite progressSpr;
	
	/// <summary>
	/// Frames elapsed on the loading curve; it is divided by allCount to get the curve's input.
	/// </summary>
	public int count=0;
	public float allCount=100;
	[UnityEngine.Serialization.FormerlySerializedAs("progressInit")]
	public int oldProgress=0;
	public int nowProgress=0;
	
	public AnimationCurve curveOne;
	public AnimationCurve curveTwo;
	public AnimationCurve curveThree;
	/// <summary>
	/// Filled from the three public curves in initProgress; randomCurveIndex picks one with
	/// Random.Range(0,3), which yields 0, 1 or 2.
	/// </summary>
	private AnimationCurve[] progressCurve=new AnimationCurve[3];
	public int randomCurveIndex=0;
	
	[UnityEngine.Serialization.FormerlySerializedAs("sceneParent")]
	public GameObject sceneParentGo;
	
	public Transform upestUIParent;
	
	[UnityEngine.Serialization.FormerlySerializedAs("startParentObj")]
	public GameObject startParentGo;
	
	[UnityEngine.Serialization.FormerlySerializedAs("startButton")]
	public GameObject startBtn;
	[UnityEngine.Serialization.FormerlySerializedAs("settingButton")]
	public GameObject settingBtn;
	[UnityEngine.Serialization.FormerlySerializedAs("liftButton")]
	public GameObject liftBtn;
	public bool isAutoToBounds=false;
	public bool isDisplayBounds=false;
	public GameObject limitButton;
	
	
	/// <summary>
	/// Gates updateProgress in Update; cleared once the bar reaches 100 so start() runs once.
	/// </summary>
	private bool isProgressDisplay=true;
	
	/// <summary>
	/// show() only runs its button setup while this is null; it is passed by ref to initButton for
	/// the four lift purchase buttons.
	/// </summary>
	private UI_BaseButton nguiMoreGameButton;
	/// <summary>
	/// False for 0.15 s after the quit panel opens; quitGame and quitGameEnd do nothing until then.
	/// </summary>
	public bool isQuitCanClick=false;
	
	public GameObject quitGameParentNoView;
	//quitgame yes
	public GameObject quitGameYesNoView;
	private UI_BaseButton nguiQuitGameYesHaveView;
	private UI_BaseButton nguiQuitGameYesNoView;
	//quitgame no
	public GameObject quitGameNoNoView;
	private UI_BaseButton nguiQuitGameNoHaveView;
	private UI_BaseButton nguiQuitGameNoNoView;
	//quitgame more
	private UI_BaseButton nguiQuitGameMoreHaveView;
	private UI_BaseButton nguiQuitGameMoreNoView;
	
	private UI_BaseButton nguiStartButton;
	
	public STATE startState=STATE.normal;
	
	/// <summary>
	/// Set at the end of start(); until then commonTapButton ignores every tap.
	/// </summary>
	public bool canTouchCount=false;
	
	public bool isSetting=false;
	
	public bool isBounds=false;
	
	public bool isLift=false;
	
	/// <summary>
	/// Each entry gets sign 14+i in show(), so taps reach onLiftClick with index 0 to 3.
	/// </summary>
	public GameObject[] liftPurchaseButton=new GameObject[4];
	public GameObject liftParentObj;
	public UILabel liftTimeLeftLabel;
	public GameObject liftCloseButton;
	public UILabel liftTimeLabel;
	
	public static UI_Started instance;
	
	/// <summary>
	/// The first instance to wake keeps the static slot; later copies never replace it.
	/// </summary>
	private void Awake()
	{
		if(instance==null)
		{
			instance=this;
		}
	}
	
	/// <summary>
	/// Checks in order: quit state closes the quit panel; otherwise an open lift panel closes;
	/// otherwise an open platform screen view closes and any deferred bounds panel opens; otherwise
	/// the quit panel opens.
	/// </summary>
	public void back()
	{
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_TWO);
		if(startState==STATE.normal)
		{
			if(isLift)
			{
				isLift=false;
				NGUITools.SetActive(liftParentObj,false);
			}
			else if(PlatformCenter.checkScreenViewIsShowing())
			{
				PlatformCenter.closeScreenView();
				boundsStartToCheck();
			}
			else{
				quitGameStart();
			}
		}
		else if(startState==STATE.quit)
		{
			quitGameEnd();
		}
	}
	
	/// <summary>
	/// myState is set to start before UI_Border shows, then both UI_OneItem.state and myState
	/// become mainBorder once the other panels are closed.
	/// </summary>
	public void bounds()
	{
		isBounds=true;
		UI_Main.instance.myState=UI_Main.STATE.start;
		UI_Border.instance.show();
		setOtherUI(false,true,false,false);
		UI_OneItem.instance.state=UI_Main.instance.myState=UI_Main.STATE.mainBorder;
	}
	
	/// <summary>
	/// Blocks clicks for 1.8 s and opens bounds 0.6 s later; Invoke finds it by its name string, so
	/// renaming bounds breaks this without a compile error.
	/// </summary>
	public void setBoundsStart()
	{
		UI_NotAllowToClick.instance.addNotAllow(1.8f);
		Invoke("bounds",0.6f);
		isDisplayBounds=false;
	}
	
	public void boundsStartToCheck()
	{
		// isDisplayBounds is set in show() when a screen view was covering the screen, so the
		// panel waits until that view is closed.
		if(isDisplayBounds)
		{
			setBoundsStart();
		}
	}
		
	public void boundsToStart()
	{
		isBounds=false;
		UI_Main.instance.myState=UI_Main.STATE.start;
		UI_OneItem.instance.show(UI_Main.instance.myState);
	}
	
	public void closeScreenView()
	{
		if(startState==STATE.quit)
		{
			quitGameEnd();
		}
		else{
			boundsStartToCheck();
		}
	}
	
	/// <summary>
	/// Sign codes: 1 start, 2 or 4 quit yes, 3 or 5 quit no, 8 limit, 9 settings, 10 bounds, 14 and
	/// up lift buttons, anything else (such as 11, the lift close button) returns to the start
	/// menu.
	/// </summary>
	public override void commonTapButton (UI_BaseButton obj)
	{
		// Taps are dropped before start() finishes and while UI_Border reports its bounds already
		// invoked.
		if(canTouchCount&&!UI_Border.instance.isBoundsHasInvoked)
		{
			if(obj.sign==1)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
				// A player who has never touched start is forced onto the first-time path: level
				// 1, this screen's load() view, then AppLoadWithMessage.load(2).
				if(!DocFileData.checkIsTouchStart())
				{
					GunshipGameData.isFirstTimeLoadGame=true;
				}
				if(GunshipGameData.isFirstTimeLoadGame)//first time in game
				{
					GunshipGameData.level=1;
					instance.load();
					AppLoadWithMessage.load(2);
				}
				else{
					unShow();
					UI_Main.instance.mainInit();
					WarplaneFly.instance.init();
				}
				setOtherUI();
			}
			else if(obj.sign==2||obj.sign==4)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
				quitGame();
				setOtherUI();
			}
			else if(obj.sign==3||obj.sign==5)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_TWO);
				quitGameEnd();
				setOtherUI();
			}
			else if(obj.sign==9)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
				showSetting();
			}
			else if(obj.sign==10)
			{
				// A serverTime of 0 is taken as no network, so the bounds panel opens only after a
				// server time is known.
				if(PlatformCenter.serverTime!=0)
				{
					bounds();
				}
				else{
					UI_OneItem.instance.showEasyTipsItem("Connect network to receive awards!");
				}
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
			}
			else if(obj.sign==8)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
				limit();
			}
			else if(obj.sign>=14)
			{
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
				onLiftClick(obj.sign-14);
			}
			else{
				liftToStart();
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
			}
		}
	}
	
	public void dataInit()
	{
		DocFileData.init();
		GunshipGameData.init();
	}
	
	public void show()
	{
		SO_Audio.instance.setPlaneSwingAudio(0);
		startState=STATE.normal;
		UI_OneItem.instance.show(UI_Main.instance.myState);
		UI_OneItem.instance.updateEnemy();
		NGUITools.SetActive(startParentGo,true);
		guiBackgroundGo.SetActiveRecursively(true);
		NGUITools.SetActive(quitGameParentNoView,false);
		
		if(nguiMoreGameButton==null)
		{
			// settingBtn, liftBtn, limitButton and liftCloseButton are all given the
			// nguiStartButton ref; only their sign numbers tell them apart in commonTapButton.
			initButton(startBtn,ref nguiStartButton,1,false);
			
			initButton(settingBtn,ref nguiStartButton,9,false);
			initButton(liftBtn,ref nguiStartButton,10,false);
			initButton(limitButton,ref nguiStartButton,8,false);
			
			initButton(liftCloseButton,ref nguiStartButton,11,false);
			initButton(quitGameYesNoView,ref nguiQuitGameYesNoView,4,false);
			initButton(quitGameNoNoView,ref nguiQuitGameNoNoView,5,false);

			for(int i=0;i<4;i++)
			{
				initButton(liftPurchaseButton[i],ref nguiMoreGameButton,(14+i),false);
			}
			
		}
		
		PlatformCenter.setNotification(1,0,0,"Gunship Strike",PlatformCenter.notification[1]);
		PlatformCenter.setNotification(2,0,259200000L,"Gunship Strike",PlatformCenter.notification[2]);
				
		// Runs at most once per object because isAutoToBounds stays true; it also needs
		// getBoundsDay() not -1, and defers the panel while a screen view shows.
		if(!DocFileData.checkIsFirstMoreGame()&&!isAutoToBounds)
		{
			isAutoToBounds=true;
			if(UI_Border.instance.getBoundsDay()!=-1)
			{
				if(PlatformCenter.checkScreenViewIsShowing())
				{
					isDisplayBounds=true;
				}
				else{
					setBoundsStart();
				}
			}
		}
		liftInit();
	}
	
    /// <summary>
    /// Counts down from now to DocFileData.firstLoadTime, which DateTime.Parse must be able to read
    /// or it throws. Empty when that time is past or the lift is over or already taken. Days fold
    /// into hours, so 1 day 2 h 3 min 4 s gives "26:03:04"; each part is padded to two digits but
    /// hours may run longer.
    /// </summary>
    public string getLiftTime()
	{
		System.DateTime dtOne=System.DateTime.Now;
		System.DateTime dtTwo=System.DateTime.Parse(DocFileData.firstLoadTime);
		
		if(System.DateTime.Compare(dtTwo,dtOne)<0||DocFileData.liftTimeOver==1||DocFileData.isGetLift==1)
		{
			return string.Empty;
		}
		System.TimeSpan dtSpace=dtTwo-dtOne;
		int day=dtSpace.Days;
		int hour=dtSpace.Hours+day*24;
		int minute=dtSpace.Minutes;
		int second=dtSpace.Seconds;
		string hourStr=string.Empty;
		if(hour>=10)
		{
			hourStr=hour+(string.Empty);	
		}
		else{
			hourStr="0"+hour;
		}
		string minuteStr=string.Empty;
		if(minute>=10)
		{
			minuteStr=minute+(string.Empty);	
		}
		else{
			minuteStr="0"+minute;
		}
		string secondStr=string.Empty;
		if(second>=10)
		{
			secondStr=second+(string.Empty);	
		}
		else{
			secondStr="0"+second;
		}
		return hourStr+":"+minuteStr+":"+secondStr;
	}
	
	public void hideLoading()
	{
		PlatformCenter.hideFakeLoading();
	}
	
	public void init()
	{
		// Data loads before the other UIs set up, and both before the bar is drawn.
		dataInit();
		UIInit();
		initProgress();
	}
	
	/// <summary>
	/// Index 0 shows planeDesList[3]; 1 and 2 show tips for item properties 5 (weapon) and 4
	/// (health); 3 is the 300-diamond purchase.
	/// </summary>
	public void onLiftClick(int index)
	{
		if(index==0)
		{
			UI_OneItem.instance.showTipsItem(WarplaneLoadCvsReader.instance.planeDesList[3],string.Empty,UI_OneItem.TIPS_STATE.other);
		}
		else if(index==1)
		{
			UI_OneItem.DestribeItem itemDes=new UI_OneItem.DestribeItem();
			OneItemCvsReader.ItemProperty itemPro=OneItemCvsReader.instance.getItemProperty(5);
			itemDes.itemSprite=UI_Main.instance.getPrizeSpringName(itemPro.itemIndex,GlobalDefineData.Prize_TYPE.RESUME_WEAPON);
			itemDes.itemName=string.Empty+UI_Main.instance.getPrizeName(itemPro.itemIndex,GlobalDefineData.Prize_TYPE.RESUME_WEAPON);
			itemDes.itemCount=UI_Main.instance.getPrizeCount(itemPro.itemIndex,GlobalDefineData.Prize_TYPE.RESUME_WEAPON);
			itemDes.itemDes=itemPro.itemDestribe;
			itemDes.itemIndex=itemPro.itemIndex;
			itemDes.itemType=GlobalDefineData.Prize_TYPE.RESUME_WEAPON;
			UI_OneItem.instance.showTipsItem(itemDes,UI_OneItem.TIPS_STATE.other);
		}
		else if(index==2)
		{
			UI_OneItem.DestribeItem itemDes=new UI_OneItem.DestribeItem();
			OneItemCvsReader.ItemProperty itemPro=OneItemCvsReader.instance.getItemProperty(4);
			itemDes.itemSprite=UI_Main.instance.getPrizeSpringName(itemPro.itemIndex,GlobalDefineData.Prize_TYPE.RESUME_HEALTH);
			itemDes.itemName=string.Empty+UI_Main.instance.getPrizeName(itemPro.itemIndex,GlobalDefineData.Prize_TYPE.RESUME_HEALTH);
			itemDes.itemCount=UI_Main.instance.getPrizeCount(itemPro.itemIndex,GlobalDefineData.Prize_TYPE.RESUME_HEALTH);
			itemDes.itemDes=itemPro.itemDestribe;
			itemDes.itemIndex=itemPro.itemIndex;
			itemDes.itemType=GlobalDefineData.Prize_TYPE.RESUME_HEALTH;
			UI_OneItem.instance.showTipsItem(itemDes,UI_OneItem.TIPS_STATE.other);
		}
		else if(index==3)
		{
			int price=300;
			// Exactly 300 diamonds is enough. The purchase records the lift, adds 10 health and 10
			// weapon resumes, grants plane 3, checks the plane achievement, closes the lift panel
			// and moves to the store.
			if(DocFileData.diamondCount>=price)
			{
				PlatformCenter.diamondSpendType(6,1);
				int index2=3;
				DocFileData.saveDiamond(-price);
				DocFileData.setBuyLift();
				DocFileData.saveResumeHealth(10);
				DocFileData.saveResumeWeapon(10);
				UI_Shop.instance.buyWarplaneSetLoadArmament(index2);
				DocFileData.buyWarplane(index2);
				WarplaneLoadCvsReader.instance.planeDesList[index2].isHavePlane=true;
				PlatformCenter.buyPlane(index2);
				
				SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.BUY_PLANE);	
				
				NGUITools.SetActive(liftParentObj,false);
				isLift=false;
				unShow();
				WarplaneFly.instance.init();
				SO_CameraUI.instance.toMain();
				UI_OneItem.instance.playAni(true);
				UI_OneItem.instance.show();
				
				UI_Main.instance.myState=UI_Main.STATE.store;
				UI_Shop.instance.show();
			}
			else{
				UI_OneItem.instance.showEasyTipsItem("Lack diamond!");
			}
		}
	}
	
	/// <summary>
	/// Update calls this every frame once taps are enabled, so limitButton is hidden again whatever
	/// shows it.
	/// </summary>
	public void liftInit()
	{
		NGUITools.SetActive(limitButton,false);
	}
	
	public void liftToStart()
	{
		NGUITools.SetActive(liftParentObj,false);
		isLift=false;
		UI_Main.instance.myState=UI_Main.STATE.start;
		UI_OneItem.instance.show(UI_Main.instance.myState);
	}
	
	public void limit()
	{
		//limit precise offer
		isLift=true;
		setOtherUI(false,false,true,false);
		NGUITools.SetActive(liftParentObj,true);
	}
	
	public void load()
	{
		NGUITools.SetActive(startParentGo,false);
		NGUITools.SetActive(backgroundGo,true);
		guiBackgroundGo.SetActiveRecursively(true);
		// Resets the bar to width 1 while the start menu is hidden for a first-time load.
		progressSpr.width=1;
	}
	
	public void moreGame()
	{
	}

	public void initProgress()
	{
		NGUITools.SetActive(backgroundGo,true);
		guiBackgroundGo.SetActiveRecursively(true);
		count=0;
		isProgressDisplay=true;
		// Bar starts at the saved percentage of the full width: progress 40 with maxSpriteWidth
		// 500 gives 200.
		progressSpr.width=(int)(GunshipGameData.progress/100f*UI_Middle.maxSpriteWidth);
		oldProgress=GunshipGameData.progress;
		randomCurveIndex=Random.Range(0,3);
		progressCurve[0]=curveOne;
		progressCurve[1]=curveTwo;
		progressCurve[2]=curveThree;
		
		float loadingTime=Time.realtimeSinceStartup-GunshipGameData.startLoadingTime;
		// The curve runs over 20 frames, so the 30% and 50% hooks in updateProgress fire at count
		// 6 and 10.
		allCount=20;
		if(SO_MobileLayer.checkUIHaveParticle())
		{
			GameObject particle=Resources.Load("NGUI/UIScene/paritcleSystem")as GameObject;
			particle=Instantiate(particle)as GameObject;
		}
	}
	
	public void updateProgress()
	{
		if(nowProgress>=100)
		{
			isProgressDisplay=false;
			start();
		}
		else{
			// count++ is post-increment, so the first frame evaluates the curve at 0. With
			// oldProgress 40 and a curve value of 0.5, (int)(0.5*60)+40 = 70. Loading ends only
			// once this reaches 100.
			nowProgress=(int)(progressCurve[randomCurveIndex].Evaluate((count++)/allCount)*(100-oldProgress))+oldProgress;
			
			progressSpr.width=(int)(nowProgress/100f*UI_Middle.maxSpriteWidth);
		}
		
		// Checked after count has advanced: at count 6 every other UI is shown, and at count 10
		// they are hidden again.
		if(count==(int)(allCount*0.3f))
		{
			UIInitShow();
		}
		else if(count==(int)(allCount*0.5f))
		{
			UIInitComplete();
		}
	}
	
	public void quitCanClick()
	{
		isQuitCanClick=true;
	}
	
	public void quitGame()
	{
		if(isQuitCanClick)
		{
			UnityEngine.Application.Quit();
		}
	}
	
	/// <summary>
	/// Does nothing while isQuitCanClick is false, so a tap in the first 0.15 s after the panel
	/// opens is ignored.
	/// </summary>
	public void quitGameEnd()
	{
		if(isQuitCanClick)
		{
			startState=STATE.normal;
			NGUITools.SetActive(quitGameParentNoView,false);	
			if(PlatformCenter.checkScreenViewIsShowing())
			{
				PlatformCenter.closeScreenView();
			}
		}
	}
	
	public void quitGameStart()
	{
		isQuitCanClick=false;
		// Invoke calls quitCanClick by its name string, re-enabling the quit buttons after 0.15 s.
		Invoke("quitCanClick",0.15f);
		startState=STATE.quit;
		NGUITools.SetActive(quitGameParentNoView,true);
	}
	
	public void reset()
	{
		// Without this, a nowProgress of 100 left from an earlier load would make the next
		// updateProgress call start() at once.
		nowProgress=0;
	}
	
	public void setOtherUI()
	{
		setOtherUI(false,false,false,true);
	}
	/// <summary>
	/// isAllFalse closes every open panel; otherwise each isTo flag closes the other two panels and
	/// leaves its own untouched. The bounds panel is closed through UI_Border.aUnit.upUI.
	/// </summary>
	public void setOtherUI(bool isToSetting,bool isToBounds,bool isToLift,bool isAllFalse)
	{
		if(isAllFalse)
		{
			if(isSetting)
			{
				NGUITools.SetActive(UI_Setting.instance.settingAllParentGo,false);
				isSetting=false;
			}
			if(isBounds)
			{
				NGUITools.SetActive(UI_Border.instance.aUnit.upUI,false);
				isBounds=false;
			}
			if(isLift)
			{
				NGUITools.SetActive(liftParentObj,false);
				isLift=false;
			}
		}
		else{
			
			if(isToSetting)
			{
				if(isBounds)
				{
					NGUITools.SetActive(UI_Border.instance.aUnit.upUI,false);
					isBounds=false;
				}
				if(isLift)
				{
					NGUITools.SetActive(liftParentObj,false);
					isLift=false;
				}
			}
			if(isToBounds)
			{
				if(isSetting)
				{
					NGUITools.SetActive(UI_Setting.instance.settingAllParentGo,false);
					isSetting=false;
				}
				if(isLift)
				{
					NGUITools.SetActive(liftParentObj,false);
					isLift=false;
				}
			}
			if(isToLift)
			{
				if(isSetting)
				{
					NGUITools.SetActive(UI_Setting.instance.settingAllParentGo,false);
					isSetting=false;
				}
				if(isBounds)
				{
					NGUITools.SetActive(UI_Border.instance.aUnit.upUI,false);
					isBounds=false;
				}
			}
		}
	}
	
	public void showSetting()
	{
		isSetting=true;
		UI_Setting.instance.show();
		setOtherUI(true,false,false,false);
	}
	
	public void settingToStart()
	{
		isSetting=false;
		UI_Main.instance.myState=UI_Main.STATE.start;
		UI_OneItem.instance.show(UI_Main.instance.myState);
	}
	
	/// <summary>
	/// Routing flags are checked in the order isToLevel, isToNextLevel, isToUpgrade, then the start
	/// menu; the one taken is cleared so the next load does not repeat it.
	/// </summary>
	public void start()
	{
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.NGUI_BACKGROUND);
		NGUITools.SetActive(backgroundGo,false);
		if(GunshipGameData.isToLevel)
		{
			GunshipGameData.isToLevel=false;
			// The lift panel opens over the start menu only when DocFileData allows it, but
			// isToLift is cleared and the lift teaching recorded either way.
			if(GunshipGameData.isToLift)
			{
				if(DocFileData.checkCanShowLift())
				{
					show();
					limit();
				}
			
				GunshipGameData.isToLift=false;
				DocFileData.haveTeachUseLift();
			}
			else{
				guiBackgroundGo.SetActiveRecursively(false);	
				UI_Main.instance.myState=UI_Main.STATE.battle;
				UI_OneItem.instance.show();
				UI_OneItem.instance.show(UI_Main.instance.myState);
				UI_Task2.instance.show(UI_Task2.STATE.chooseCommonLevel);
				WarplaneFly.instance.init();
				SO_CameraUI.instance.toMain();
			}
		}
		else if(GunshipGameData.isToNextLevel)
		{
			GunshipGameData.isToNextLevel=false;
			guiBackgroundGo.SetActiveRecursively(false);	
			UI_Main.instance.myState=UI_Main.STATE.battle;
			UI_OneItem.instance.show();
			UI_OneItem.instance.show(UI_Main.instance.myState);
			// Ordinary levels advance by one up to 42: level 13 goes to 14. Multiples of 7 enter
			// boss levels, and boss levels follow bossNextlevel.
			if(GunshipGameData.level<GlobalDefineData.BOSS_START_LEVEL&&GunshipGameData.level%7!=0)
			{
				GunshipGameData.level++;
				if(GunshipGameData.level>42)
				{
					GunshipGameData.level=42;
				}
			}
			else if(GunshipGameData.level>=GlobalDefineData.BOSS_START_LEVEL)
			{
				GunshipGameData.level=bossNextlevel(GunshipGameData.level);
			}
			else{
				// A multiple of 7 below 101 maps to the first of its group's three boss levels; the
				// other two follow through bossNextlevel. Example: level 14 gives 101+(2-1) = 102.
				GunshipGameData.level=GlobalDefineData.BOSS_START_LEVEL+(GunshipGameData.level/7-1);
			}	
			
			
			UI_Task2.instance.show(UI_Task2.STATE.missionDestribe);
			WarplaneFly.instance.init();
			SO_CameraUI.instance.toMain();
		}
		else if(GunshipGameData.isToUpgrade)
		{
			GunshipGameData.isToUpgrade=false;
			guiBackgroundGo.SetActiveRecursively(false);	
			UI_Main.instance.myState=UI_Main.STATE.upgrade;
			UI_OneItem.instance.show();
			UI_OneItem.instance.show(UI_Main.instance.myState);
			UI_Upgrade.instance.display(UI_Upgrade.FROM.store);
			WarplaneFly.instance.init();
			SO_CameraUI.instance.toMain();
		}
		else{
			GunshipGameData.isToMain=false;
			show();
		}
		canTouchCount=true;
	}
	/// <summary>
	/// Boss levels step by 8 until they hit 117 to 121, which return to levels 8, 15, 22, 29 and
	/// 36, one past each multiple of 7. From 109, for example, the default adds 8 to give 117,
	/// which maps to 8. Level 122 maps to itself.
	/// </summary>
	private int bossNextlevel(int bossindex)
	{
		switch(bossindex)
		{
		case 117:
			return 8;
		case 118:
			return 15;
		case 119:
			return 22;
		case 120:
			return 29;
		case 121:
			return 36;
		case 122:
			return 122;
		default:
			return bossindex+8;
			
		}
		
	}
	
	public void UIInit()
	{		
		// Called from init() before initProgress, so the other screens are set up before the bar
		// starts moving.
		UI_Main.instance.startInit();
		UI_Upgrade.instance.startInit();
		UI_Task2.instance.startInit();
		EnvironmentUI.instance.init();
		WarplaneFly.instance.planeInit();
	}
	
	
	
	
	/// <summary>
	/// Fired at 50% of the loading frames to hide the screens that UIInitShow opened at 30%.
	/// </summary>
	public void UIInitComplete()
	{
		UI_Setting.instance.unStartDisplay();
		UI_OneItem.instance.startUnshow();
		UI_Shop.instance.startUnShowed();
		UI_Upgrade.instance.startUnShowed();
		UI_Main.instance.unShow();
	}
	
	public void UIInitShow()
	{
		UI_OneItem.instance.startShow();
		UI_Shop.instance.showAll();
		UI_Setting.instance.startShow();
		UI_Upgrade.instance.startShow();
		UI_Main.instance.showAll();
		UI_Main.instance.myState=UI_Main.STATE.start;
	}
	
	public void unShow()
	{
		// Hides the start menu and its background without touching the loading background.
		NGUITools.SetActive(startParentGo,false);
		guiBackgroundGo.SetActiveRecursively(false);
	}
	
	void Update()
	{
		// Drives the loading bar each frame until it completes.
		if(isProgressDisplay)
		{
			updateProgress();
		}
		if(canTouchCount)
		{
			liftInit();
		}
	}
}
