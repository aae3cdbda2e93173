using UnityEngine;

/// <summary>
/// Overlay shared by every screen: the top bar (coins, diamonds, energy, settings, back), item
/// tips and the purchase panels. A purchase goes to Afford, which calls back show/postUI,
/// adFreePost or extraPurchaseOk once the platform reports it paid.
/// </summary>
public class UI_OneItem : UI_BaseLogic
{
	public enum TIPS_STATE
	{
		other,
		goStore,
	}

	public enum PURCHASE_STATE
	{
		coin,
		diamond,
		lift,
	}

	public class DestribeItem
	{
		public string itemSprite;
		public string itemName;
		public int itemCount;
		public string itemDes;
		public int itemIndex;
		public GlobalDefineData.Prize_TYPE itemType;
	}

	//Afford ids of the extra purchases (more energy, double level coins)
	public const int AFFORD_ENEMY = 12;
	public const int AFFORD_DOUBLE = 13;

	public static UI_OneItem instance;

	//menu state the back button answers to
	public UI_Main.STATE state;
	public UI_Play.STATE playState;
	public TIPS_STATE tipsState;

	//top bar
	public GameObject itemParentGo;
	public UILabel coinLab;
	public UILabel diamondLab;
	public UILabel enemyLab;
	public GameObject addCoinBtn;
	public GameObject addDiamondBtn;
	public GameObject addEnemyBtn;
	public GameObject settingBtn;
	public GameObject backBtn;

	//tips
	public GameObject easyTipsParentGo;
	public UILabel easyTipsLab;
	public GameObject tipsParentGo;
	public UISprite tipsSpr;
	public UILabel tipsNameLab;
	public UILabel tipsCountLab;
	public UILabel tipsDesLab;
	public GameObject tipsOkBtn;
	public GameObject tipsCloseBtn;

	//purchase panels: coin and diamond tabs, the gift pack, the extra purchase popup
	public AffordItemUnit affordItemUnit;
	public AffordCoinUnit affordCoinUnit;
	public PurchaseDiamondUnit purchaseDiamondUnit;
	public AffordLiftUnit affordLiftUnit;
	public AddPurchaseUnit addPurchaseUnit;
	public GameObject[] purchaseCloseBtnArr = new GameObject[2];

	private int extraAffordId;
	private int coinStartCount = -1;
	private int coinAddCount;
	private int diamondStartCount = -1;
	private int diamondAddCount;
	private UI_BaseButton nguiButton;
	private GameObject[] popArr;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
	{
		initButton(addCoinBtn, ref nguiButton, UI_Sign.ITEM_ADD_COIN, false);
		initButton(addDiamondBtn, ref nguiButton, UI_Sign.ITEM_ADD_DIAOND, false);
		initButton(addEnemyBtn, ref nguiButton, UI_Sign.ITEM_ADD_ENEMY, false);
		initButton(settingBtn, ref nguiButton, UI_Sign.ITEM_SETTING, false);
		initButton(backBtn, ref nguiButton, UI_Sign.ITEM_BACK, false);
		initButton(tipsOkBtn, ref nguiButton, UI_Sign.ITEM_TIP_OK, false);
		initButton(tipsCloseBtn, ref nguiButton, UI_Sign.ITEM_TIP_CLOSE, false);
		initButton(affordItemUnit.affordChooseBtnArr[0], ref nguiButton, UI_Sign.ITEM_PURCHASE_COIN, false);
		initButton(affordItemUnit.affordChooseBtnArr[1], ref nguiButton, UI_Sign.ITEM_PURCHASE_DIAMOND, false);
		for (int i = 0; i < 6; i++)
		{
			initButton(affordCoinUnit.coinAffordButton[i], ref nguiButton, UI_Sign.ITEM_PURCHASE_COIN_BASE + i, false);
			initButton(purchaseDiamondUnit.diamondAffordButton[i], ref nguiButton, UI_Sign.ITEM_PURCHASE_DIAMOND_BASE + i, false);
		}
		for (int i = 0; i < 4; i++)
		{
			initButton(affordLiftUnit.liftAffordButton[i], ref nguiButton, UI_Sign.ITEM_PURCHASE_LIFT_BASE + i, false);
		}
		for (int i = 0; i < 2; i++)
		{
			initButton(purchaseCloseBtnArr[i], ref nguiButton, UI_Sign.ITEM_PURCHASE_CLOSE, false);
		}
		initButton(addPurchaseUnit.addPurchaseOKButton, ref nguiButton, UI_Sign.ITEM_EXTRA_PURCHASE_OK, false);
		initButton(addPurchaseUnit.addPurchaseCloseButton, ref nguiButton, UI_Sign.ITEM_EXTRA_PURCHASE_CLOSE, false);
		popArr = new GameObject[] {tipsParentGo, affordItemUnit.gameObject, affordLiftUnit.gameObject, addPurchaseUnit.gameObject};
		for (int i = 0; i < popArr.Length; i++)
		{
			NGUITools.SetActive(popArr[i], false);
		}
		unShowEasyTips();
	}

	void Update()
	{
		// The phone's back key does what the top bar's back button does.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			back();
		}
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
		// Signs 0 to 11 are the coin and diamond packs, whose Afford ids are the same numbers.
		if (obj.sign < UI_Sign.ITEM_PURCHASE_LIFT_BASE)
		{
			Afford.instance.affordStart(obj.sign, this);
			return;
		}
		if (obj.sign < UI_Sign.ITEM_ADD_COIN)
		{
			unShowPurchase();
			UI_Started.instance.onLiftClick(obj.sign - UI_Sign.ITEM_PURCHASE_LIFT_BASE);
			// The bundle opens the store, which replaces the main menu.
			if (UI_Main.instance.myState == UI_Main.STATE.store)
			{
				UI_Main.instance.unShow();
			}
			return;
		}
		switch (obj.sign)
		{
		case UI_Sign.ITEM_ADD_COIN:
		case UI_Sign.ITEM_PURCHASE_COIN:
			showPurchase(PURCHASE_STATE.coin);
			break;
		case UI_Sign.ITEM_ADD_DIAOND:
		case UI_Sign.ITEM_PURCHASE_DIAMOND:
			showPurchase(PURCHASE_STATE.diamond);
			break;
		case UI_Sign.ITEM_ADD_ENEMY:
			showExtraPurchase(AFFORD_ENEMY, "Get more energy?");
			break;
		case UI_Sign.ITEM_SETTING:
			UI_Started.instance.showSetting();
			break;
		case UI_Sign.ITEM_BACK:
			back();
			break;
		case UI_Sign.ITEM_PURCHASE_CLOSE:
			unShowPurchase();
			break;
		case UI_Sign.ITEM_TIP_OK:
			NGUITools.SetActive(tipsParentGo, false);
			// UI_Shop reads goStore to open on the plane that can be bought, then clears it.
			if (tipsState == TIPS_STATE.goStore)
			{
				UI_Main.instance.shop();
			}
			break;
		case UI_Sign.ITEM_TIP_CLOSE:
			NGUITools.SetActive(tipsParentGo, false);
			tipsState = TIPS_STATE.other;
			break;
		case UI_Sign.ITEM_EXTRA_PURCHASE_OK:
			Afford.instance.affordStart(extraAffordId, this);
			break;
		case UI_Sign.ITEM_EXTRA_PURCHASE_CLOSE:
			NGUITools.SetActive(addPurchaseUnit.gameObject, false);
			break;
		}
	}

	/// <summary>
	/// An open popup closes first; otherwise, once the menu scene is ready, the screen named by
	/// state goes back.
	/// </summary>
	public void back()
	{
		for (int i = 0; i < popArr.Length; i++)
		{
			if (NGUITools.GetActive(popArr[i]))
			{
				NGUITools.SetActive(popArr[i], false);
				return;
			}
		}
		if (Application.loadedLevel != AppLoadWithMessage.UI_SCENE || !UI_Started.instance.canTouchCount)
		{
			return;
		}
		switch (state)
		{
		case UI_Main.STATE.start:
			UI_Started.instance.back();
			break;
		case UI_Main.STATE.main:
			UI_Main.instance.unShow();
			UI_Main.instance.myState = UI_Main.STATE.start;
			UI_Started.instance.show();
			break;
		case UI_Main.STATE.setting:
			UI_Setting.instance.back();
			break;
		case UI_Main.STATE.mainBorder:
			UI_Started.instance.setOtherUI();
			UI_Started.instance.boundsToStart();
			break;
		case UI_Main.STATE.store:
			UI_Shop.instance.back();
			break;
		case UI_Main.STATE.upgrade:
			UI_Upgrade.instance.back();
			break;
		case UI_Main.STATE.battle:
			UI_Task2.instance.back();
			break;
		case UI_Main.STATE.boss:
			BossOfEnemyUI.instance.back();
			break;
		case UI_Main.STATE.award:
			UI_Prize.instance.back();
			break;
		}
	}

	//only refreshes the counters
	public void show()
	{
		coinLab.text = DocFileData.coinCount + string.Empty;
		diamondLab.text = DocFileData.diamondCount + string.Empty;
		updateEnemy();
	}

	public void show(UI_Main.STATE state)
	{
		this.state = state;
		playAni(true);
		// Closing the settings always returns to the title (UI_Started.settingToStart), so they
		// open from the title only.
		NGUITools.SetActive(settingBtn, state == UI_Main.STATE.start);
		show();
	}

	public void show(UI_Play.STATE playState)
	{
		this.playState = playState;
		playAni(true);
		show();
	}

	public void playAni(bool isEnter)
	{
		NGUITools.SetActive(itemParentGo, isEnter);
	}

	public void startShow()
	{
		playAni(true);
	}

	public void startUnshow()
	{
		playAni(false);
	}

	public void updateEnemy()
	{
		enemyLab.text = DocFileData.enemyCount + string.Empty;
	}

	/// <summary>
	/// Shows startCount plus every amount added since the first call with that startCount. A
	/// reward paid out in parts (GetPrizeItemAniUI) passes the same startCount each time; a
	/// purchase passes the balance before it is saved.
	/// </summary>
	public void addCoin(int addCount, int startCount)
	{
		if (coinStartCount != startCount)
		{
			coinStartCount = startCount;
			coinAddCount = 0;
		}
		coinAddCount += addCount;
		coinLab.text = coinStartCount + coinAddCount + string.Empty;
	}

	public void addDiamond(int addCount, int startCount)
	{
		if (diamondStartCount != startCount)
		{
			diamondStartCount = startCount;
			diamondAddCount = 0;
		}
		diamondAddCount += addCount;
		diamondLab.text = diamondStartCount + diamondAddCount + string.Empty;
	}

	public void showEasyTipsItem(string des)
	{
		easyTipsLab.text = des;
		NGUITools.SetActive(easyTipsParentGo, true);
		CancelInvoke("unShowEasyTips");
		Invoke("unShowEasyTips", 2f);
	}

	public void unShowEasyTips()
	{
		NGUITools.SetActive(easyTipsParentGo, false);
	}

	public void showTipsItem(DestribeItem item, TIPS_STATE tipsState)
	{
		showTips(item.itemSprite, item.itemName, item.itemCount + string.Empty, item.itemDes, tipsState);
	}

	public void showTipsItem(WarplaneLoadCvsReader.PlaneDes planeDes, string des, TIPS_STATE tipsState)
	{
		showTips(string.Empty, planeDes.planeName, string.Empty, planeDes.planeDes + des, tipsState);
	}

	//one line per condition, yellow when met and red when not
	public void showTipsItem(string[] des, bool[] isDone, TIPS_STATE tipsState)
	{
		string tmpDes = string.Empty;
		for (int i = 0; i < des.Length; i++)
		{
			tmpDes += (isDone[i] ? GlobalDefineData.YELLOW_LABEL_START : GlobalDefineData.RED_LABEL_START) + des[i] + GlobalDefineData.YELLOW_LABEL_END + GlobalDefineData.NEW_LINE_SPERTATE_STR;
		}
		showTips(string.Empty, string.Empty, string.Empty, tmpDes, tipsState);
	}

	private void showTips(string sprite, string name, string count, string des, TIPS_STATE tipsState)
	{
		this.tipsState = tipsState;
		tipsSpr.spriteName = sprite;
		tipsNameLab.text = name;
		tipsCountLab.text = count;
		tipsDesLab.text = des;
		NGUITools.SetActive(tipsParentGo, true);
	}

	public void showPurchase(PURCHASE_STATE purchaseState)
	{
		bool isLift = purchaseState == PURCHASE_STATE.lift;
		NGUITools.SetActive(affordLiftUnit.gameObject, isLift);
		NGUITools.SetActive(affordItemUnit.gameObject, !isLift);
		if (isLift)
		{
			affordLiftUnit.liftTimeLeftLabel.text = UI_Started.instance.getLiftTime();
			return;
		}
		bool isCoin = purchaseState == PURCHASE_STATE.coin;
		NGUITools.SetActive(affordItemUnit.coinAffordParentObj, isCoin);
		NGUITools.SetActive(affordItemUnit.diamondAffordParentObj, !isCoin);
		for (int i = 0; i < 2; i++)
		{
			NGUITools.SetActive(affordItemUnit.affordChooseObjArr[i], isCoin == (i == 0));
			NGUITools.SetActive(affordItemUnit.affordUnChooseObjArr[i], isCoin != (i == 0));
		}
		for (int i = 0; i < 6; i++)
		{
			affordCoinUnit.coinAffordGetCountLabel[i].text = Afford.instance.addCoin[i] + string.Empty;
			purchaseDiamondUnit.diamondAffordGetCountLabel[i].text = Afford.instance.addDiamond[i] + string.Empty;
		}
		adFreePost();
	}

	public void unShowPurchase()
	{
		NGUITools.SetActive(affordItemUnit.gameObject, false);
		NGUITools.SetActive(affordLiftUnit.gameObject, false);
	}

	public void showExtraPurchase(int affordId, string des)
	{
		extraAffordId = affordId;
		NGUITools.SetActive(addPurchaseUnit.addPurchasePicEnemy, affordId == AFFORD_ENEMY);
		NGUITools.SetActive(addPurchaseUnit.addPurchasePicDoubleCoin, affordId == AFFORD_DOUBLE);
		addPurchaseUnit.addPurchaseDesLabel.text = des;
		NGUITools.SetActive(addPurchaseUnit.gameObject, true);
		addPurchaseUnit.addPurchaseBackAlphaAdaptor.play(true);
		addPurchaseUnit.addPurchaseParentAlphaAdaptor.play(true);
		addPurchaseUnit.addPurchaseParentScaleAdaptor.play(true);
	}

	public void extraPurchaseOk()
	{
		NGUITools.SetActive(addPurchaseUnit.gameObject, false);
	}

	//the "no ads" badges go once any pack beyond the first was bought
	public void adFreePost()
	{
		for (int i = 0; i < 5; i++)
		{
			NGUITools.SetActive(affordCoinUnit.adFree[i], DocFileData.isAdFree != 1);
			NGUITools.SetActive(purchaseDiamondUnit.adFree[i], DocFileData.isAdFree != 1);
		}
	}

	//after a paid purchase: the store redraws which planes can now be bought
	public void postUI()
	{
		if (state == UI_Main.STATE.store)
		{
			UI_Shop.instance.postUI();
		}
	}
}
