/*
 * Runs the plane shop screen. It shows a scrollable row of eight plane cards, the 3D model through
 * UI_Main, and a detail panel with stat bars, weapon icons, a price, and a buy or upgrade button.
 * show computes the bar lengths and calls showRightNow, which registers the buttons once, picks
 * the starting plane, builds the card row and fills the details. Taps come through
 * commonTapButton, which sorts them by sign range, and the scroll-finish callback picks whichever
 * card ended up centred; both paths end in chooseWarplane. Purchases take currency through
 * UI_OneItem and DocFileData, then mark the plane owned in the shared WarplaneLoadCvsReader list
 * so the redraw shows it as owned.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * 
 * 描述：UI_Shop 用于显示商场界面
 *
 * */
public class UI_Shop : UI_BaseLogic
{
    //定义商场的两种状态
    public enum STATE
    {
        buyPlane,       //显示战机的所有详细信息
        lockLevel,      //战机锁住，显示需要达到的关卡解锁
    };

	//三个按钮的头标志
	public const int BUTTON_BACK = 0;
	/// <summary>
	/// Buttons are registered with these values plus 40, so back is sign 40, buy is 41 and upgrade
	/// is 42; BUTTON_COUNT plus 42 and 43 give 45 and 46 for the previous and next arrows.
	/// </summary>
	public const int BUTTON_BUY = 1;
	public const int BUTTON_UPGRADE = 2;
	public const int BUTTON_COUNT = 3;
	
	//商场的父亲对象
	[UnityEngine.Serialization.FormerlySerializedAs("storeParentObj")]
	public GameObject shopParentGo;

	[UnityEngine.Serialization.FormerlySerializedAs("downAniObj")]
	public GameObject downAniGo;

	public Tool_TweenPositionAdaptor tweenPosition;
	public Tool_TweenAlphaAdaptor tweenAlpha;

	//关卡选择的战机
	[UnityEngine.Serialization.FormerlySerializedAs("choosePlaneIndex")]
	public int chooseWarplaneIndex;

	//商场状态
	public UI_Shop.STATE myState;

	//关于战机信息的ScrollView
	public UIScrollView scrollView;

	//购买按钮的对象
	[UnityEngine.Serialization.FormerlySerializedAs("buyButton")]
	public GameObject buybtn;

	//升级按钮的对象
	[UnityEngine.Serialization.FormerlySerializedAs("upgradeButton")]
	public GameObject upgradeBtn;

	//用于一些飞机信息下的背板对象
	[UnityEngine.Serialization.FormerlySerializedAs("planeDesParentWidget")]
	public GameObject warplaneDesParentWidget;

	//用于一些飞机信息下的背板对象
	[UnityEngine.Serialization.FormerlySerializedAs("planeDesParent")]
	public GameObject warplaneDesParent;

	//背板挂载的Sprite
	[UnityEngine.Serialization.FormerlySerializedAs("planeDestribeBackground")]
	public UISprite warplaneDestribeBackground;
	
	//背板挂载的Sprite
	[UnityEngine.Serialization.FormerlySerializedAs("planeDestribeBackground1")]
	public UISprite warplaneDestribeBackground1;
	
	//以下是一些战机的数据
	[UnityEngine.Serialization.FormerlySerializedAs("planeSpeed")]
	public UILabel warplaneSpeed;
	[UnityEngine.Serialization.FormerlySerializedAs("planeHp")]
	public UILabel warplaneHp;
	[UnityEngine.Serialization.FormerlySerializedAs("planeAutoAim")]
	public UILabel warplaneAutoAim;
	[UnityEngine.Serialization.FormerlySerializedAs("planeFix")]
	public UILabel warplaneFix;
	[UnityEngine.Serialization.FormerlySerializedAs("planeName")]
	public UILabel warplaneName;
	public UISprite hpUp;
	public UISprite hpBack;
	public UISprite topSpeedUp;
	public UISprite topSpeedBack;
	public UISprite turnRateUp;
	public UISprite turnRateBack;
	public UISprite autoAimUp;
	public UISprite autoAimBack;




	//战机购买条件信息
	[UnityEngine.Serialization.FormerlySerializedAs("planeLockReason")]
	public UILabel warplaneLockReason;
	[UnityEngine.Serialization.FormerlySerializedAs("planeCostCount")]
	public UILabel warplaneCostCount;
	[UnityEngine.Serialization.FormerlySerializedAs("planeCostTypeCoin")]
	public UISprite warplaneCostTypeCoin;
	[UnityEngine.Serialization.FormerlySerializedAs("planeCostTypeDiamond")]
    public UISprite warplaneCostTypeDiamond;

	//战机背景条目的滚动列表父亲
	[UnityEngine.Serialization.FormerlySerializedAs("planeScrollViewObj")]
	public GameObject warplaneScrollViewObj;

	//战机背景条目的滚动列表的父亲对象
	[UnityEngine.Serialization.FormerlySerializedAs("planeParentObj")]
	public GameObject warplaneParentObj;

	//战机背景条目的基础模板
	[UnityEngine.Serialization.FormerlySerializedAs("planeBaseObj")]
	public GameObject warplaneBaseObj;

	//前一架战机的按钮
	[UnityEngine.Serialization.FormerlySerializedAs("beforePlaneButton")]
	public GameObject beforeWarplaneButton;

	//后一架战机的按钮
	[UnityEngine.Serialization.FormerlySerializedAs("nextPlaneButton")]
	public GameObject nextWarplaneButton;

	/// <summary>
	/// scrollViewOnFinish is attached to this component's onFinished in showWarplaneScrollView.
	/// </summary>
	public UICenterOnChild uiCenterOnChild;
	public SpringPanel springPanel;

	[UnityEngine.Serialization.FormerlySerializedAs("buyPlaneDestribeLabel")]
	public UILabel buyWarplaneDestribeLab;

	//战机武器信息显示的各个对象
	[UnityEngine.Serialization.FormerlySerializedAs("planeWeaponDes")]
	public UISprite[] warplaneWeaponDesArr = new UISprite[5];

	//战机武器信息显示的各个对象的父对象
	[UnityEngine.Serialization.FormerlySerializedAs("planeWeaponDesParent")]
	public GameObject[] warplaneWeaponDesParentArr = new GameObject[5];

	//战机武器信息显示的是何种武器
	[UnityEngine.Serialization.FormerlySerializedAs("planeWeaponDesIndex")]
	public int[] warplaneWeaponDesIndex = new int[5];

	//战机武器信息显示的文本信息
	[UnityEngine.Serialization.FormerlySerializedAs("planeWeaponDesStr")]
	public string[] warplaneWeaponDesStr = new string[5];

	//战机武器信息显示的按钮对象
	[UnityEngine.Serialization.FormerlySerializedAs("planeWeaponDesButton")]
	public GameObject [] warplaneWeaponDesButton = new GameObject[5];
	
	/// <summary>
	/// Filled lazily from the first eight children of warplaneParentObj the first time the scroll
	/// view is built; each card is also registered as a button whose sign is its index 0 to 7.
	/// </summary>
	private WarplaneInfoUnit[] planeArray = new WarplaneInfoUnit[8];

	//定义每次滚动多少距离
	private int stepDiff = 250;
	
	//定义一个开始滚动的位置
	private int orgX;
	
	/// <summary>
	/// Shared between showWarplaneObj() and showRightNow: 0 means "use the saved choice", and any
	/// other value means the shop was opened from a tip pointing at DocFileData.canBuyPlaneIndex.
	/// </summary>
	private int index = 0;

	//自动滚动的数据
	private float autoScrollAllTime;
	private float autoScrollEnd;
	private float autoScrollStart;
	private float autoScrollStartTime;
	private float endScrollViewPosition;
	private bool isAutoScroll;
	private float startScrollViewPosition;
	private float startScrollViewTime;

	//用于只初始化一次
    bool haveInit;
	
	#region UI_Shop_PropertyDefine
	//The instance of the UI_Shop
	public static UI_Shop instance;
	
	private bool isBounds;
	
	//Define the button pointer which inherit from the UI_BaseButton
	private UI_BaseButton nguiBuyButton;

	#endregion
	
	/// <summary>
	/// Full widths of the four stat bars, set in show from the screen scale; for example a scale x
	/// of 1280 gives 80, 70, 65 and 75.
	/// </summary>
	int HP_LENGTH;
	int TOP_SPEED_LENGTH;
	int TURN_RATE_LENGTH;
	int AUTO_AIM_LENGTH;
	
	/// <summary>
	/// Set when the shop opens or a card is tapped, so that the next scroll finish selects the
	/// centred card without playing the switch sound.
	/// </summary>
	private bool isEnter;

	void Awake()
	{
        // The two description backgrounds are reset to the same fixed height again in
        // showWarplaneDestribe.
        warplaneDestribeBackground.height = 200;
        warplaneDestribeBackground1.height = 200;

		// The first UI_Shop to wake becomes the static instance, and any later one leaves it
		// unchanged.
		if (instance == null)
		{
			instance = this;
		}
		//初始化武器数据
		warplaneWeaponDesStr[0] = "Available for Gun!";
		// These tip texts are indexed by load slot 0 to 4, matching the slot order used for the
		// wuqi1 to wuqi5 icons in showWarplaneDestribe.
		warplaneWeaponDesStr[1] = "Available for Explosive bombs!";
		warplaneWeaponDesStr[2] = "Available for Armor Piercing shell!";
		warplaneWeaponDesStr[3] = "Available for Tracking missile!";
		warplaneWeaponDesStr[4] = "Available for Rocket!";
        
	}
	
	public void back()
	{
		// Back is ignored while the card list is still springing into place, so a tap during the
		// slide cannot close the shop.
		if (myState == STATE.buyPlane&&!isStartSpringPanel)
		{
			playAni(false);
			showMain();
		}
		
		//发送截取界面的命令
	}
	
	/// <summary>
	/// Buys the selected plane at its normal price, but only once its unlock level is passed. A
	/// locked plane or too little currency plays a sound and returns before anything changes; a
	/// shortfall also opens the purchase prompt for the missing currency.
	/// </summary>
	public void buyWarplane()
	{
		WarplaneLoadCvsReader.PlaneDes planeDes = WarplaneLoadCvsReader.instance.planeDesList[chooseWarplaneIndex];
		if (planeDes.planeBuyLevel > DocFileData.levelPass)
		{
            //播放无法购买的声音音效
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
			return;
		}
		else if (planeDes.planeBuyType == GlobalDefineData.Prize_TYPE.DIAMOND)
		{
			if (DocFileData.diamondCount < planeDes.planeBuyCount)
			{
				UI_OneItem.instance.showPurchase(UI_OneItem.PURCHASE_STATE.diamond);
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
				return;
			}
			else
			{
				// The displayed amount is updated first and then the negative amount is saved;
				// both must run, or the shown and stored balances would differ.
				UI_OneItem.instance.addDiamond(-planeDes.planeBuyCount, DocFileData.diamondCount);
				DocFileData.saveDiamond(-planeDes.planeBuyCount);
			}
		}
		else
		{
			if (DocFileData.coinCount < planeDes.planeBuyCount)
			{
				UI_OneItem.instance.showPurchase(UI_OneItem.PURCHASE_STATE.coin);
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
				return;
			}
			else
			{
				UI_OneItem.instance.addCoin(-planeDes.planeBuyCount, DocFileData.coinCount);
				DocFileData.saveCoin(-planeDes.planeBuyCount);
			}
		}
		// Ownership is stored and flagged on the shared description before the redraw, so
		// showWarplaneDestribe hides the price and buy button and shows upgrade instead.
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.PLANE_BUY);
		PlatformCenter.buyPlane(chooseWarplaneIndex);
		DocFileData.buyWarplane(chooseWarplaneIndex);
		WarplaneLoadCvsReader.instance.planeDesList[chooseWarplaneIndex].isHavePlane = true;
		buyWarplaneSetLoadArmament(chooseWarplaneIndex);
		showWarplaneDestribe(WarplaneLoadCvsReader.instance.planeDesList[chooseWarplaneIndex], chooseWarplaneIndex);
		// All eight cards are redrawn because each card's state, such as its lock icon, depends on
		// what the player owns.
		for (int i = 0; i < 8; i ++)
		{
			showWarplaneUnit(i, planeArray[i], WarplaneLoadCvsReader.instance.planeDesList[i]);
		}
		//发送检查是否完成成就
		SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.BUY_PLANE);
		//发送购买战机之后的数据
	}
	
	/// <summary>
	/// Sets up a newly bought plane: it raises its health level, copies that level to its weapon
	/// property entry, and records its starting weapons. For each load slot, the first weapon id is
	/// written followed by "|", and an empty slot writes only "|". For example, slots ["3"], [],
	/// ["7","8"] produce "3||7|". Each first weapon is also unlocked through UI_Upgrade.
	/// </summary>
	public void buyWarplaneSetLoadArmament(int index)
	{
		DocFileData.addWarplaneHealthLevel(index);
		
		//set planeArmament level
		ArmamentPropertyCvsReader.instance.getWeaponProperty(WarplaneLoadCvsReader.instance.planeDesList[index].planeIndex + 1).level = DocFileData.planeHealthLevel[index];
		//set buy armaments  
		string load = "";
		List<List<string>> loadlist = WarplaneLoadCvsReader.instance.planeDesList[index].planeLoad;
		for (int j = 0; j < loadlist.Count; j++)
		{
			if (loadlist[j].Count > 0)
			{
				load += loadlist[j][0] + "|";
				
				UI_Upgrade.instance.autoLockArmament( All_Powerful_Func.parseStrToInt( loadlist[j][0]));
			}
			else
			{
				load += "|";
			}
		}
		DocFileData.setWarplaneLoadWeaponBuy(index, load);
		
		//显示战机持有和0级武器的设置
	}

	/// <summary>
	/// Central selection path: it shows the model and details for any plane, but stores it as the
	/// player's chosen plane only if it is owned, so locked planes can be previewed without being
	/// picked.
	/// </summary>
	public void chooseWarplane(int index)
    {
		showWarplaneObj(index);
		showWarplaneDestribe(WarplaneLoadCvsReader.instance.planeDesList[index], index);
		if (DocFileData.checkThisWarplaneBuy(index))
		{
            DocFileData.chooseWarplane(index);
		}
		
		for (int j = 0; j < 8; j ++)
		{
			showWarplaneUnit(j, planeArray[j], WarplaneLoadCvsReader.instance.planeDesList[j]);
		}
		//发送UI上的设置
    }
	
	/// <summary>
	/// Signs are checked from highest range down. Signs 40 and up are the fixed buttons, and 30 to
	/// 39 are the weapon info icons. Anything lower is a card index 0 to 7. For example, sign 45
	/// moves one plane left, and sign 12 would be taken as a card index.
	/// </summary>
	public override void commonTapButton(UI_BaseButton obj)
	{
		if (obj.sign >= UI_Shop.BUTTON_BACK + 40)
		{
            if (obj.sign == UI_Shop.BUTTON_BACK + 40)
            {
                back();
                SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_TWO);
            }
            else if (obj.sign == UI_Shop.BUTTON_BUY + 40)
            {
                buyWarplane();
            }
            else if (obj.sign == UI_Shop.BUTTON_UPGRADE + 40)
            {
                upgrade();
                SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
            }
            else if (obj.sign == UI_Shop.BUTTON_COUNT + 42 + 0)
            {
                scrollViewWarplane(-1);
            }
            else if (obj.sign == UI_Shop.BUTTON_COUNT + 42 + 1)
            {
                scrollViewWarplane(+1);
            }
            else if (obj.sign > UI_Shop.BUTTON_COUNT + 42 + 1)
            {
            }
            return;
		}

		// A weapon icon's sign minus 30 is its display position, which warplaneWeaponDesIndex maps
		// back to the load slot whose tip text is shown.
		if (obj.sign >= 30)
		{
			//点击(武器介绍)上方的!时显示
			int kk = obj.sign - 30;

			UI_OneItem.instance.showEasyTipsItem(warplaneWeaponDesStr[warplaneWeaponDesIndex[kk]]);
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
			return;
		}

		// The switch sound only plays when the tapped card differs from the current one.
		if (chooseWarplaneIndex != obj.sign)
		{
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_FOUR);
		}

		isEnter = true;
		chooseWarplane(obj.sign);
		
	}
	
	//直接初始化战机的飞行参数
	public void show()
    {
		// The bar lengths must be set before showRightNow, because showWarplaneDestribe sizes the
		// bars from them.
		HP_LENGTH			= (int)(80f * GunshipGameData.ngui_scale_vec.x / 1280f);
		TOP_SPEED_LENGTH	= (int)(70f * GunshipGameData.ngui_scale_vec.x / 1280f);
		TURN_RATE_LENGTH	= (int)(65f * GunshipGameData.ngui_scale_vec.x / 1280f);
		AUTO_AIM_LENGTH		= (int)(75f * GunshipGameData.ngui_scale_vec.x / 1280f);
		showRightNow();
		isEnter = true;
		// Clears any leftover sliding flag so back works straight away on entry.
		isStartSpringPanel = false;
		//显示新手指南之后，重新发送界面
    }

	//显示所有的东东
	public void showAll()
	{
		NGUITools.SetActive(warplaneParentObj, true);
	}
	
	public void showMain()
	{
		//发送返回主菜单的命令
		UI_Main.instance.show();
		UI_Main.instance.playAni(true, false);
	}
	
	//显示威战机的附属信息
	public void showWarplaneDestribe(WarplaneLoadCvsReader.PlaneDes planeDes, int index)
	{
		warplaneLockReason.text  = "pass " + planeDes.planeBuyLevel + " to unlock!"; 
			
		//定义条状东东的长度
		warplaneDestribeBackground.height = 200;
		warplaneDestribeBackground1.height = 200;

		warplaneSpeed.text    = planeDes.planeSpeed + string.Empty;
		warplaneAutoAim.text  = planeDes.planeAutoAim + string.Empty;
		warplaneHp.text       = planeDes.planeHealth + string.Empty;
		warplaneFix.text      = planeDes.planeFiexibility + string.Empty;
		warplaneName.text     = planeDes.planeName + string.Empty;

		hpBack.width		  = HP_LENGTH;
		topSpeedBack.width	  = TOP_SPEED_LENGTH;
		turnRateBack.width	  = TURN_RATE_LENGTH;
		autoAimBack.width	  = AUTO_AIM_LENGTH;

		if(planeDes.isHavePlane){

			hpUp.width = (int)((DocFileData.planeHealthLevel[planeDes.planeIndex] / 7f * (planeDes.planeHealthMaxRate - planeDes.planeHealthMinRate) + planeDes.planeHealthMinRate) * HP_LENGTH);

		}else{
			hpUp.width = (int)(planeDes.planeHealthMinRate * HP_LENGTH);
		}
		topSpeedUp.width	  = (int)(planeDes.planeSpeedRate * TOP_SPEED_LENGTH);
		turnRateUp.width	  = (int)(planeDes.planeFiexibilityRate * TURN_RATE_LENGTH);
		autoAimUp.width		  = (int)(planeDes.planeAutoAimRate * AUTO_AIM_LENGTH);

		//如果①战机是已有的战机就同时显示升级按钮②如果战机是锁住的战机，则显示购买按钮

		if (planeDes.isHavePlane)
		{
			NGUITools.SetActive(warplaneLockReason.gameObject, false);
			NGUITools.SetActive(warplaneCostCount.gameObject, false);
			NGUITools.SetActive(warplaneCostTypeCoin.gameObject, false);
			NGUITools.SetActive(warplaneCostTypeDiamond.gameObject, false);
			NGUITools.SetActive(buybtn, false);
			
            NGUITools.SetActive(upgradeBtn, true);
		}
		else
		{
			// The unlock-level text appears only when the level is not yet passed; the price and
			// buy button show for every plane not owned.
			if (planeDes.planeBuyLevel > DocFileData.levelPass)
			{
				NGUITools.SetActive(warplaneLockReason.gameObject, true);
			}
			else
			{
                NGUITools.SetActive(warplaneLockReason.gameObject, false);
			}

			NGUITools.SetActive(warplaneCostCount.gameObject, true);
			
			NGUITools.SetActive(buybtn, true);
			NGUITools.SetActive(upgradeBtn, false);
			
			warplaneCostCount.text = planeDes.planeBuyCount  + string.Empty;
			if (planeDes.planeBuyType == GlobalDefineData.Prize_TYPE.COIN)
			{
				NGUITools.SetActive(warplaneCostTypeCoin.gameObject, true);
                NGUITools.SetActive(warplaneCostTypeDiamond.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(warplaneCostTypeCoin.gameObject, false);
                NGUITools.SetActive(warplaneCostTypeDiamond.gameObject, true);
			}
		}

		// Weapon icons are packed to the left. Only slots that hold a weapon take a widget, and
		// warplaneWeaponDesIndex records which slot each widget shows. For example, loads in slots
		// 0 and 3 give widgets 0 and 1 with wuqi1 and wuqi4, and indexes {0, 3}. This loop reads
		// planeLoad[0] to [4], so each plane needs at least five load slots.
		int index1 = 0;
		for (int i = 0; i < 5; i++)
		{
			if (planeDes.planeLoad[i].Count != 0) //有武器
			{
				NGUITools.SetActive(warplaneWeaponDesParentArr[index1].gameObject , true);
				if (i == 0)
				{
					warplaneWeaponDesArr[index1].spriteName = "wuqi1";
				}
				else if (i == 1)
				{
					warplaneWeaponDesArr[index1].spriteName = "wuqi2";
				}
				else if (i == 2)
				{
					warplaneWeaponDesArr[index1].spriteName = "wuqi3";
				}
				else if (i == 3)
				{
					warplaneWeaponDesArr[index1].spriteName = "wuqi4";
				}
				else if (i == 4)
				{
					warplaneWeaponDesArr[index1].spriteName = "wuqi5";
				}
				warplaneWeaponDesIndex[index1] = i;
				++ index1;
			}
		}

		// Widgets not used by the packing above are hidden, so icons from the previous plane do
		// not remain.
		for (int i = index1; i < 5; ++ i)
		{
			NGUITools.SetActive(warplaneWeaponDesParentArr[i].gameObject , false);
		}

	}
	
	//设置下载的战机
	public void showWarplaneObj()
	{
		// Opening from a "go to store" tip jumps to the plane that can be bought, and the tip
		// state is reset so later openings fall back to the saved choice.
		index = 0;
		if (UI_OneItem.instance.tipsState == UI_OneItem.TIPS_STATE.goStore)
		{
			index = DocFileData.canBuyPlaneIndex;
			UI_OneItem.instance.tipsState = UI_OneItem.TIPS_STATE.other;
		}
		if (index == 0)
		{
			showWarplaneObj(DocFileData.choosePlaneIndex);
		}
		else
		{
			showWarplaneObj(index);
		}
	}
	
	/// <summary>
	/// Shows only the chosen model in both of UI_Main's model arrays, hiding the other seven in
	/// each. It copies position and rotation from the matching anchor objects, and scale as well
	/// for the second array. Both arrays must hold eight entries and index must be 0 to 7.
	/// </summary>
	public void showWarplaneObj(int index)
	{
		chooseWarplaneIndex = index;
		
		for (int i = 0; i < index; ++ i)
		{
			UI_Main.instance.warplaneObj1[i].SetActiveRecursively(false);
		}
		for (int i = index + 1; i < 8; ++ i)
		{
			UI_Main.instance.warplaneObj1[i].SetActiveRecursively(false);
		}
		UI_Main.instance.warplaneObj1[index].SetActiveRecursively(true);
		UI_Main.instance.warplaneObj1[index].transform.position = UI_Main.instance.warplane1[index].transform.position;
		UI_Main.instance.warplaneObj1[index].transform.rotation = UI_Main.instance.warplane1[index].transform.rotation;


		for (int i = 0; i < index; ++ i)
		{
			UI_Main.instance.warplaneObj2[i].SetActiveRecursively(false);
		}
		for (int i = index + 1; i < 8; ++ i)
		{
			UI_Main.instance.warplaneObj2[i].SetActiveRecursively(false);
		}

		UI_Main.instance.warplaneObj2[ index].SetActiveRecursively(true);
		UI_Main.instance.warplaneObj2[ index].transform.position = UI_Main.instance.warplane2[index].transform.position;
		UI_Main.instance.warplaneObj2[ index].transform.rotation = UI_Main.instance.warplane2[index].transform.rotation;
		UI_Main.instance.warplaneObj2[ index].transform.localScale = UI_Main.instance.warplane2[ index].transform.localScale;

		SO_CameraUI.instance.choosePlane(index);
		UI_Main.instance.warplaneSwingAudio(index);

		//用以设置战机的模型
	}

	// 关于商场的ScrollView
	public void showWarplaneScrollView()
	{
		//根据当前战机的位置计算列表移动的位置
        float posX = orgX - warplaneScrollViewObj.transform.localPosition.x - 
			chooseWarplaneIndex * stepDiff * GunshipGameData.ngui_scale_vec.x / 1280f ;
		warplaneParentObj.transform.localPosition = new Vector3(posX, 0, 0);
		//遍历战机信息
		for (int i = 0; i < 8; ++ i)
		{
			// Cards are found and positioned only once, 250 scaled units apart; later calls just
			// redraw them.
			if (planeArray[i] == null)
			{
				planeArray[i] = warplaneParentObj.transform.GetChild(i).gameObject.GetComponent<WarplaneInfoUnit>();
				
				planeArray[i].name = "plane" + i;
				//初始化位置，其中包括一共几个战机
                planeArray[i].transform.localPosition = new Vector3(stepDiff*i*GunshipGameData.ngui_scale_vec.x/1280f,5,0);
				
                initButton(planeArray[i].backgroundGo.gameObject, ref nguiBuyButton, i, true);
			}
			showWarplaneUnit(i, planeArray[i], WarplaneLoadCvsReader.instance.planeDesList[i]);
		}
		
		uiCenterOnChild.onFinished = scrollViewOnFinish;
		
	}
	
	//初始化战机CD游戏布
	private void showWarplaneUnit(int index, WarplaneInfoUnit unit, WarplaneLoadCvsReader.PlaneDes des)
	{
		setWarplaneBuyUpgradeMessage();
			
		if (des.isHavePlane)
		{
			NGUITools.SetActive(unit.warplaneLock.gameObject, false);
		}

		unit.warplanePic.GetComponent<UITexture>().mainTexture = 
			PlaneManager._instance.warplaneTextureArr[index];
		// 调整贴图的比例
		unit.warplanePic.GetComponent<UITexture>().height = 86;
        unit.warplanePic.GetComponent<UITexture>().width  = 178;

        //让他闪光
        ExchangeWeaponPixelUnit unitshine = unit.warplanePic.gameObject.GetComponent<ExchangeWeaponPixelUnit>();
        // The shine component is added only if the picture does not have one yet, so repeated
        // redraws reuse it.
        if (unitshine == null) unitshine = unit.warplanePic.gameObject.AddComponent<ExchangeWeaponPixelUnit>();

        unitshine.change(UI_Main.instance.prizeAtlas, 100f, 0.78f);
		
	}
	
	/// <summary>
	/// Button registration runs only on the first opening. showWarplaneObj must run before the
	/// description is chosen, because it sets index, which decides between the saved plane and the
	/// buyable plane.
	/// </summary>
	public void showRightNow()
	{
		if (!haveInit)
		{
			init();
			haveInit = true;
		}

        myState = STATE.buyPlane;
		playAni(true);
		
        showWarplaneObj();
        showWarplaneScrollView();

		if (index == 0)
		{
			showWarplaneDestribe(WarplaneLoadCvsReader.instance.planeDesList[DocFileData.choosePlaneIndex], DocFileData.choosePlaneIndex);
		}
		else
		{
			showWarplaneDestribe(WarplaneLoadCvsReader.instance.planeDesList[DocFileData.canBuyPlaneIndex], DocFileData.canBuyPlaneIndex);
		}
		UI_OneItem.instance.show(UI_Main.instance.myState);
		
	}
	
	public void init()
	{
		// nguiBuyButton is passed by reference to every registration and only serves as a scratch
		// slot; each button keeps its own sign.
		initButton(upgradeBtn, ref nguiBuyButton, BUTTON_UPGRADE + 40, false);
		initButton(buybtn, ref nguiBuyButton, BUTTON_BUY + 40, false);			
		initButton(beforeWarplaneButton, ref nguiBuyButton, BUTTON_COUNT + 42, false);	//前一架战机	
		initButton(nextWarplaneButton, ref nguiBuyButton, BUTTON_COUNT + 42 + 1, false);//后一架战机

		//遍历5件武器
		for (int i = 0; i < 5; ++ i)
		{
			initButton(warplaneWeaponDesButton[i], ref nguiBuyButton, 30 + i, false);				
		}		
		
	}
	
	/// <summary>
	/// Early purchase of a plane whose unlock level is not yet reached, using the early price and
	/// currency. There is no level check or failure sound here; a shortfall opens the purchase
	/// prompt and returns without changes.
	/// </summary>
	public void lockLevelBuyWarplane()
	{
		WarplaneLoadCvsReader.PlaneDes planeDes = WarplaneLoadCvsReader.instance.planeDesList[chooseWarplaneIndex];
		if (planeDes.planeBuyTypeEarly == GlobalDefineData.Prize_TYPE.DIAMOND)
		{
			if (DocFileData.diamondCount < planeDes.planeBuyCountEarly)
			{
				UI_OneItem.instance.showPurchase(UI_OneItem.PURCHASE_STATE.diamond);
				return;
			}
			else
			{
				UI_OneItem.instance.addDiamond(-planeDes.planeBuyCountEarly, DocFileData.diamondCount);
				DocFileData.saveDiamond(-planeDes.planeBuyCountEarly);
			}
		}
		else
		{
			if (DocFileData.coinCount < planeDes.planeBuyCountEarly)
			{
				UI_OneItem.instance.showPurchase(UI_OneItem.PURCHASE_STATE.coin);
				return;
			}
			else
			{
				UI_OneItem.instance.addCoin(-planeDes.planeBuyCountEarly, DocFileData.coinCount);
				DocFileData.saveCoin(-planeDes.planeBuyCountEarly);
			}
		}
		
		DocFileData.buyWarplane(chooseWarplaneIndex);
		WarplaneLoadCvsReader.instance.planeDesList[chooseWarplaneIndex].isHavePlane = true;
		
		showWarplaneDestribe(WarplaneLoadCvsReader.instance.planeDesList[chooseWarplaneIndex], chooseWarplaneIndex);
		buyWarplaneSetLoadArmament(chooseWarplaneIndex);
		
		for (int i = 0; i < 8; i ++)
		{
			showWarplaneUnit(i, planeArray[i], WarplaneLoadCvsReader.instance.planeDesList[i]);
		}

		SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.BUY_PLANE);

	}
	
	/// <summary>
	/// Redraws all eight cards, for use when ownership or currency changed elsewhere.
	/// </summary>
	public void postUI()
	{
		for (int i = 0; i < 8; i ++)
		{
			showWarplaneUnit(i, planeArray[i], WarplaneLoadCvsReader.instance.planeDesList[i]);
		}		
	}
	
	public void playAni(bool isEnter)
	{
		// Entering or leaving simply shows or hides the shop root object.
		NGUITools.SetActive(shopParentGo, isEnter);
	}
	
	//滚动播放结束之后的回调
	public void scrollViewOnFinish()
	{
		// Clearing the sliding flag here allows back again once the list has settled.
		isStartSpringPanel = false;
		
		//遍历战机信息
		for (int i = 0; i < 8; ++ i)
		{
			// A card counts as centred when its x plus its parent's and grandparent's local x is
			// within 10 units of zero. That card becomes the selection, silently if it was just
			// entered or tapped.
			if (Mathf.Abs(planeArray[i].transform.localPosition.x +
				planeArray[i].transform.parent.localPosition.x +
				planeArray[i].transform.parent.parent.localPosition.x) < 10)
			{
				if (isEnter)
				{
					isEnter = false;
				}
				else if (chooseWarplaneIndex != i)
				{
					SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_FOUR);
				}
				chooseWarplane(i);
			}
		}
		
	}
	
	public void scrollViewWarplane(int index)
	{
		// Does nothing at either end, so the selection stays within 0 to 7. Otherwise it steps the
		// index, simulates a click on that card's centring component to slide the row, and selects
		// the plane.
		if (!(index == 1 && chooseWarplaneIndex >= 7 || index == -1 && chooseWarplaneIndex <= 0))
		{
			chooseWarplaneIndex += index;
			
			planeArray[chooseWarplaneIndex].backgroundGo.GetComponent<UICenterOnClick>().OnClick();
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_FOUR);
			
			chooseWarplane( chooseWarplaneIndex);
		}

	}
	
	/// <summary>
	/// Recomputes isCanBuy and isCanUpgrade for all eight planes from scratch. An owned plane can
	/// be upgraded if any of its load slots holds an upgradable weapon type. A plane that is not
	/// owned can be bought if the player can pay: the normal price once its level is passed,
	/// otherwise the early price.
	/// </summary>
	public void setWarplaneBuyUpgradeMessage()
	{
		for (int i = 0; i < 8; ++ i)
		{
			WarplaneLoadCvsReader.instance.planeDesList[i].isCanBuy = false;
			WarplaneLoadCvsReader.instance.planeDesList[i].isCanUpgrade = false;
			//用于判断该战机是否已经拥有
			if (DocFileData.checkThisWarplaneBuy(i)) 
			{
				for (int j = 0; j < WarplaneLoadCvsReader.instance.planeDesList[i].planeLoad.Count; j++)
				{
					//如果该类型武器可以升级，则该战机可以升级
					if (UI_Upgrade.instance.checkThisArmamentTypeCanUpgrade(WarplaneLoadCvsReader.instance.planeDesList[i].planeLoad[j]))
					{
						WarplaneLoadCvsReader.instance.planeDesList[i].isCanUpgrade = true;
						break;
					}
				}
			}
			
			//如果该飞机未被拥有但是关卡满足
			else 
			if (WarplaneLoadCvsReader.instance.planeDesList[i].planeBuyLevel <= DocFileData.levelPass)
			{
				if (All_Powerful_Func.checkCanGet(WarplaneLoadCvsReader.instance.planeDesList[i].planeBuyType, WarplaneLoadCvsReader.instance.planeDesList[i].planeBuyCount))
				{
					WarplaneLoadCvsReader.instance.planeDesList[i].isCanBuy = true;
				}
			}
			else
			{
				if (All_Powerful_Func.checkCanGet(WarplaneLoadCvsReader.instance.planeDesList[i].planeBuyTypeEarly, WarplaneLoadCvsReader.instance.planeDesList[i].planeBuyCountEarly))
				{
					WarplaneLoadCvsReader.instance.planeDesList[i].isCanBuy = true;
				}
			}
		}
		
	}
	
	//避免在滑动过程中，点击发送时间
	public bool isStartSpringPanel;
	public void springPanelStart()
	{
		// Set when the card list starts springing, and cleared again by scrollViewOnFinish or
		// show.
		if(!isStartSpringPanel){
			isStartSpringPanel = true;
		}
	}
	
	public void startUnShowed()
	{
		NGUITools.SetActive(warplaneParentObj, false);
	}

	public void unShowed()
	{
		NGUITools.SetActive(shopParentGo, false);
	}
	
	public void upgrade()
	{
		// The main state is switched before the upgrade screen opens, and the shop is hidden; the
		// upgrade screen is told it was opened from the store.
		UI_Main.instance.myState = UI_Main.STATE.upgrade;
        
		playAni(false);
        UI_Upgrade.instance.display(UI_Upgrade.FROM.store);
		
	}
}
