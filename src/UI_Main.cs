using UnityEngine;

/// <summary>
/// Hangar main menu of the menu scene. myState names the screen on show, which the top bar's
/// back button and the camera read. Also answers prize lookups for every menu screen.
/// </summary>
public class UI_Main : UI_BaseLogic
{
	public enum STATE
	{
		start,
		main,
		setting,
		mainBorder,
		store,
		upgrade,
		battle,
		boss,
		award,
	}

	public static UI_Main instance;

	public STATE myState;

	public UIAtlas prizeAtlas;

	public GameObject mainParentGo;
	public GameObject awardBtn;
	public GameObject storeBtn;
	public GameObject bossBtn;
	public GameObject battleBtn;
	public GameObject rotateBtn;
	public GameObject liftBtn;
	public GameObject awardDoubleBtn;
	//"can receive" badge of the reward hub button
	public GameObject awardCanReceiveGo;

	//hangar plane models and the poses they take
	public GameObject[] warplaneObj1 = new GameObject[8];
	public GameObject[] warplaneObj2 = new GameObject[8];
	public GameObject[] warplane1 = new GameObject[8];
	public GameObject[] warplane2 = new GameObject[8];

	private UI_BaseButton nguiButton;
	private Vector2 pressPos;
	private Vector2 dragDelta;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void startInit()
	{
		// The menu screens read these tables; each reader parses once per run.
		ArmamentPropertyCvsReader.instance.init();
		WarplaneLoadCvsReader.instance.init();
		OneItemCvsReader.instance.init();
		TaskCvsReader.instance.init();
		AccomplishmentCvsReader.instance.init();
		DailyTaskCvsReader.instance.init();
		SO_SlotCvsReader.instance.init();

		initButton(awardBtn, ref nguiButton, UI_Sign.MAIN_AWARD, false);
		initButton(storeBtn, ref nguiButton, UI_Sign.MAIN_STORE, false);
		initButton(bossBtn, ref nguiButton, UI_Sign.MAIN_BOSS, false);
		initButton(battleBtn, ref nguiButton, UI_Sign.MAIN_BATTLE, false);
		initButton(rotateBtn, ref nguiButton, UI_Sign.MAIN_ROTATE, false);
		initButton(liftBtn, ref nguiButton, UI_Sign.MAIN_LIFT, false);
		initButton(awardDoubleBtn, ref nguiButton, UI_Sign.MAIN_AWARD_DOUBLE, false);
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		if (obj.sign == UI_Sign.MAIN_ROTATE)
		{
			return;
		}
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
		switch (obj.sign)
		{
		case UI_Sign.MAIN_AWARD:
			unShow();
			UI_Prize.instance.show();
			break;
		case UI_Sign.MAIN_STORE:
			shop();
			break;
		case UI_Sign.MAIN_BOSS:
			unShow();
			myState = STATE.boss;
			BossOfEnemyUI.instance.bossTypeDisplay();
			break;
		case UI_Sign.MAIN_BATTLE:
			battle();
			break;
		case UI_Sign.MAIN_LIFT:
			UI_OneItem.instance.showPurchase(UI_OneItem.PURCHASE_STATE.lift);
			break;
		case UI_Sign.MAIN_AWARD_DOUBLE:
			UI_OneItem.instance.showExtraPurchase(UI_OneItem.AFFORD_DOUBLE, "Double the coins of every level?");
			break;
		}
	}

	//pressing and dragging the rotate area turns the hangar camera
	public override void commonPressButton(UI_BaseButton obj)
	{
		if (obj.sign != UI_Sign.MAIN_ROTATE)
		{
			return;
		}
		pressPos = obj.getPressPostion();
		if (obj.isPress)
		{
			dragDelta = Vector2.zero;
			SO_CameraUI.instance.pressCamera();
		}
		else
		{
			SO_CameraUI.instance.leaveSliderCamera(dragDelta);
		}
	}

	public override void commonDragButton(UI_BaseButton obj)
	{
		if (obj.sign != UI_Sign.MAIN_ROTATE)
		{
			return;
		}
		Vector2 tmpPos = obj.getPressPostion();
		dragDelta = tmpPos - pressPos;
		pressPos = tmpPos;
		SO_CameraUI.instance.sliderCamera(dragDelta);
	}

	public void battle()
	{
		unShow();
		UI_Task2.instance.show(UI_Task2.STATE.chooseCommonLevel);
	}

	public void shop()
	{
		unShow();
		myState = STATE.store;
		UI_Shop.instance.show();
	}

	public void upgrade()
	{
		unShow();
		myState = STATE.upgrade;
		UI_Upgrade.instance.display(UI_Upgrade.FROM.main);
	}

	//from the title screen
	public void mainInit()
	{
		initServerTime();
		SO_CameraUI.instance.toMain();
		show();
	}

	public void show()
	{
		myState = STATE.main;
		playAni(true, false);
		UI_OneItem.instance.show(myState);
		postUI();
	}

	public void playAni(bool isEnter, bool isImmediately)
	{
		NGUITools.SetActive(mainParentGo, isEnter);
	}

	public void showAll()
	{
		playAni(true, false);
	}

	public void unShow()
	{
		playAni(false, false);
	}

	public void postUI()
	{
		NGUITools.SetActive(awardCanReceiveGo, AccomplishmentUI.instance.examineAccomCanRecive() || UI_Slot.instance.checkSlotCanReceive());
		//the gift pack is offered while its countdown runs
		NGUITools.SetActive(liftBtn, UI_Started.instance.getLiftTime() != string.Empty);
	}

	public bool checkCanSliderCamera()
	{
		return myState == STATE.main || myState == STATE.start;
	}

	public void warplaneSwingAudio(int index)
	{
		SO_Audio.instance.setPlaneSwingAudio(DocFileData.sound);
	}

	/// <summary>
	/// On a new server day the boss chances of the day are dealt again, once bosses are open.
	/// </summary>
	public void initServerTime()
	{
		if (All_Powerful_Func.checkIsCanRenovateServerTime())
		{
			DocFileData.resetDailyTask();
			if (DocFileData.levelPass > GlobalDefineData.CAN_PLAY_BOSS_PASS_MIN_LEVEL)
			{
				DocFileData.resetBoss(PlatformCenter.weeklyDayIndex);
			}
		}
	}

	/// <summary>
	/// Pays a reward; coins and diamonds then fly to the top bar from the finger's position.
	/// </summary>
	public void setAward(int awardIndex, GlobalDefineData.Prize_TYPE type, int count, bool flag, int fingerId)
	{
		if (type == GlobalDefineData.Prize_TYPE.PIECE)
		{
			DocFileData.addPieceCount(OneItemCvsReader.instance.getItemProperty(awardIndex).arrayIndex, count);
		}
		else
		{
			All_Powerful_Func.prize(type, count);
		}
		if (type == GlobalDefineData.Prize_TYPE.COIN)
		{
			GetPrizeItemAniUI.instance.setCoinAni(count, fingerId);
		}
		else if (type == GlobalDefineData.Prize_TYPE.DIAMOND)
		{
			GetPrizeItemAniUI.instance.setDiaAni(count, fingerId);
		}
		else
		{
			UI_OneItem.instance.show();
		}
	}

	//fixed reward types have their own sprite, table items use the item's icon
	public string getPrizeSpringName(int awardIndex, GlobalDefineData.Prize_TYPE type)
	{
		string tmpStr = All_Powerful_Func.getPrzieSpriteName(type);
		if (tmpStr.Equals(string.Empty))
		{
			return OneItemCvsReader.instance.getItemProperty(awardIndex).iconStr;
		}
		return tmpStr;
	}

	public string getPrizeLightSpringName(int awardIndex, GlobalDefineData.Prize_TYPE type)
	{
		if (All_Powerful_Func.getPrzieSpriteName(type).Equals(string.Empty))
		{
			return OneItemCvsReader.instance.getItemProperty(awardIndex).iconLightStr;
		}
		return string.Empty;
	}

	public string getPrizeName(int awardIndex, GlobalDefineData.Prize_TYPE type)
	{
		switch (type)
		{
		case GlobalDefineData.Prize_TYPE.COIN:
			return "Coins";
		case GlobalDefineData.Prize_TYPE.DIAMOND:
			return "Diamonds";
		case GlobalDefineData.Prize_TYPE.ENEMY:
			return "Energy";
		case GlobalDefineData.Prize_TYPE.RESUME_HEALTH:
			return "HP recovery";
		case GlobalDefineData.Prize_TYPE.RESUME_WEAPON:
			return "Ammunition supply";
		}
		return OneItemCvsReader.instance.getItemProperty(awardIndex).itemName;
	}

	//what the player holds of that reward, not the amount given
	public int getPrizeCount(int awardIndex, GlobalDefineData.Prize_TYPE type)
	{
		switch (type)
		{
		case GlobalDefineData.Prize_TYPE.COIN:
			return DocFileData.coinCount;
		case GlobalDefineData.Prize_TYPE.DIAMOND:
			return DocFileData.diamondCount;
		case GlobalDefineData.Prize_TYPE.ENEMY:
			return DocFileData.enemyCount;
		case GlobalDefineData.Prize_TYPE.RESUME_HEALTH:
			return DocFileData.resumeHealthCount;
		case GlobalDefineData.Prize_TYPE.RESUME_WEAPON:
			return DocFileData.resumeWeaponCount;
		}
		return DocFileData.pieceTypeCount[OneItemCvsReader.instance.getItemProperty(awardIndex).arrayIndex];
	}

	public string getPrizeDes(int awardIndex, GlobalDefineData.Prize_TYPE type)
	{
		switch (type)
		{
		case GlobalDefineData.Prize_TYPE.COIN:
			return "Coins for buying and upgrading.";
		case GlobalDefineData.Prize_TYPE.DIAMOND:
			return "Diamonds for rare planes and spins.";
		case GlobalDefineData.Prize_TYPE.ENEMY:
			return "Energy for playing levels.";
		}
		// Parts are described in the item table, and so are the resume items, whose item ids are
		// their type values.
		return OneItemCvsReader.instance.getItemProperty(type == GlobalDefineData.Prize_TYPE.PIECE ? awardIndex : (int)type).itemDestribe;
	}
}
