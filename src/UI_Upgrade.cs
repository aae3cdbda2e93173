/*
 * Shows the loadout of the current plane, DocFileData.choosePlaneIndex. typeIndex picks a slot,
 * and weaponIndex picks a weapon id from that slot's list in the plane's planeLoad.
 * getChooseProperty reads the property of that pair. commonTapButton fetches that property once,
 * runs the action, then redraws everything through showUpgrade. Back and slot changes skip that
 * final redraw: back leaves the panel, and chooseType redraws on its own. What each slot holds is
 * saved per plane as one string of weapon ids joined by a separator, with "" for an empty slot. A
 * property level below 0 means not owned. Every coin or diamond payment goes through spend.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loadout of the chosen plane: one type entry per load slot, the weapons that slot can take,
/// and buy, equip, level up, clip refill and plane health for them. Level-ups cost the coins of
/// the weapon's cost row and one of each part it lists.
/// </summary>
public class UI_Upgrade : UI_BaseLogic
{
	/// <summary>
	/// Records who opened the panel, so back can return there.
	/// </summary>
	public enum FROM
	{
		store,
		main,
	}

	/// <summary>
	/// A level goes from 0 to 7. levelUpCost and the part tables are indexed by the current level,
	/// so only entries 0 to 6 are read.
	/// </summary>
	public const int MAX_LEVEL = 7;

	public static UI_Upgrade instance;

	public bool isFromHowToGet;

	/// <summary>
	/// Set by display and read by back.
	/// </summary>
	public FROM from;

	public GameObject upgradeParentGo;
	//the plane's five load slots
	public ArmamentTypeUnit[] armamentTypeUnitArr = new ArmamentTypeUnit[5];
	//the weapons of the chosen slot
	public ArmamentChooseUnit[] armamentChooseUnitArr = new ArmamentChooseUnit[5];
	public UILabel weaponLab;
	public UILabel costLab;
	public UILabel clipCostLab;
	public UILabel healthLab;
	public GameObject buyBtn;
	public GameObject upgradeBtn;
	public GameObject equipBtn;
	public GameObject addClipBtn;
	public GameObject addHealthBtn;
	public GameObject backBtn;

	/// <summary>
	/// Index into both planeLoad and the split equip string of the current plane.
	/// </summary>
	private int typeIndex;
	/// <summary>
	/// Index into the chosen slot's weapon list. Weapon entry button i sets it to i.
	/// </summary>
	private int weaponIndex;
	private UI_BaseButton nguiButton;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void startInit()
	{
		for (int i = 0; i < 5; i++)
		{
			// The default branch of commonTapButton treats a sign at or above
			// UPGRADE_WEAPON_TYPE_COUNT_ONE as a weapon entry. Slot-tab signs must therefore stay
			// below that value.
			initButton(armamentTypeUnitArr[i].buttonGo, ref nguiButton, UI_Sign.UPGRADE_WEAPON_TYPE_ONE + i, false);
		}
		for (int i = 0; i < armamentChooseUnitArr.Length; i++)
		{
			initButton(armamentChooseUnitArr[i].button, ref nguiButton, UI_Sign.UPGRADE_WEAPON_TYPE_COUNT_ONE + i, false);
		}
		initButton(buyBtn, ref nguiButton, UI_Sign.UPGRADE_BUY, false);
		initButton(upgradeBtn, ref nguiButton, UI_Sign.UPGRADE_UPGRADE, false);
		initButton(equipBtn, ref nguiButton, UI_Sign.UPGRADE_EQUIP, false);
		initButton(addClipBtn, ref nguiButton, UI_Sign.UPGRADE_ADD_CLIP, false);
		initButton(addHealthBtn, ref nguiButton, UI_Sign.UPGRADE_ADD_HEALTH, false);
		initButton(backBtn, ref nguiButton, UI_Sign.UPGRADE_BACK, false);
	}

	/// <summary>
	/// Unlike display, this and startUnShowed only toggle the root object, with no state change and
	/// no redraw.
	/// </summary>
	public void startShow()
	{
		NGUITools.SetActive(upgradeParentGo, true);
	}

	public void startUnShowed()
	{
		NGUITools.SetActive(upgradeParentGo, false);
	}

	public void display(FROM from)
	{
		this.from = from;
		UI_Main.instance.myState = UI_Main.STATE.upgrade;
		UI_OneItem.instance.show(UI_Main.STATE.upgrade);
		NGUITools.SetActive(upgradeParentGo, true);
		// Every display opens on slot 0.
		chooseType(0);
	}

	public void back()
	{
		NGUITools.SetActive(upgradeParentGo, false);
		// Returning to the shop sets the main state to store before UI_Shop.show. Otherwise
		// UI_Main.show handles the state.
		if (from == FROM.store)
		{
			UI_Main.instance.myState = UI_Main.STATE.store;
			UI_Shop.instance.show();
		}
		else
		{
			UI_Main.instance.show();
		}
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
		// Fetched before the switch, so every action works on the weapon that was selected when
		// the tap arrived.
		ArmamentPropertyCvsReader.ArmamentProperty tmpProperty = getChooseProperty();
		switch (obj.sign)
		{
		case UI_Sign.UPGRADE_BACK:
			back();
			// Returns without a redraw, because the panel is now hidden.
			return;
		case UI_Sign.UPGRADE_BUY:
			// spend is evaluated last, so coins or diamonds are taken only for an unowned weapon
			// whose getWay is purchase.
			if (tmpProperty.level < 0 && tmpProperty.getWay == ArmamentPropertyCvsReader.GET_WAY_STATE.purchase && spend(tmpProperty.buyType, tmpProperty.buyCost))
			{
				unlockArmament(tmpProperty);
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.PLANE_BUY);
			}
			break;
		case UI_Sign.UPGRADE_EQUIP:
			equip(tmpProperty);
			break;
		case UI_Sign.UPGRADE_UPGRADE:
			if (payLevelUp(tmpProperty))
			{
				// The new level is read back from the save, and setLevelData refreshes the
				// level-based values of the cached property.
				DocFileData.weaponLevelUp(tmpProperty.arrayIndex);
				tmpProperty.level = DocFileData.weaponTypeLevel[tmpProperty.arrayIndex];
				ArmamentPropertyCvsReader.instance.setLevelData(tmpProperty);
				SO_DailyTask.instance.checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.LEVEL_UP_WEAPON);
				SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.WEAPON_LEVEL_UP_COUNT);
				// Only the step that reaches MAX_LEVEL, for example 6 to 7, also triggers the
				// full-level achievement.
				if (tmpProperty.level == MAX_LEVEL)
				{
					SO_Accomplishment.instance.checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE.WEAPON_LEVEL_UP_FULL);
				}
			}
			break;
		case UI_Sign.UPGRADE_ADD_CLIP:
			addClip(tmpProperty);
			break;
		case UI_Sign.UPGRADE_ADD_HEALTH:
			// The plane's armour row (id plane+1) carries the health level and its costs.
			int tmpPlane = DocFileData.choosePlaneIndex;
			tmpProperty = ArmamentPropertyCvsReader.instance.getWeaponProperty(tmpPlane + 1);
			// The health row goes through the same owned, top-level, parts and coin checks as a
			// weapon.
			if (payLevelUp(tmpProperty))
			{
				DocFileData.addWarplaneHealthLevel(tmpPlane);
				tmpProperty.level = DocFileData.planeHealthLevel[tmpPlane];
				ArmamentPropertyCvsReader.instance.setLevelData(tmpProperty);
				// The plane's health is recomputed from the new level on its description entry.
				WarplaneLoadCvsReader.instance.setWarplaneHealth(WarplaneLoadCvsReader.instance.planeDesList[tmpPlane]);
			}
			break;
		default:
			// A weapon entry only moves the selection, and the shared redraw below shows it.
			if (obj.sign >= UI_Sign.UPGRADE_WEAPON_TYPE_COUNT_ONE)
			{
				weaponIndex = obj.sign - UI_Sign.UPGRADE_WEAPON_TYPE_COUNT_ONE;
			}
			else
			{
				// chooseType redraws on its own, so the shared redraw is skipped.
				chooseType(obj.sign - UI_Sign.UPGRADE_WEAPON_TYPE_ONE);
				return;
			}
			break;
		}
		showUpgrade();
	}

	//a slot opens on the weapon it holds
	private void chooseType(int index)
	{
		typeIndex = index;
		// IndexOf gives -1 when the slot's equipped id is not in its list, for example "" for an
		// empty slot. Max turns that into the first weapon.
		weaponIndex = Mathf.Max(0, getLoad()[typeIndex].IndexOf(getEquipArr()[typeIndex]));
		showUpgrade();
	}

	private void showUpgrade()
	{
		List<List<string>> tmpLoad = getLoad();
		string[] tmpEquipArr = getEquipArr();
		for (int i = 0; i < armamentTypeUnitArr.Length; i++)
		{
			ArmamentTypeUnit tmpUnit = armamentTypeUnitArr[i];
			// Slots whose list is empty are hidden and skipped.
			NGUITools.SetActive(tmpUnit.gameObject, tmpLoad[i].Count > 0);
			if (tmpLoad[i].Count > 0)
			{
				// The tab shows the equipped weapon, or the first in its list when nothing is
				// equipped.
				ArmamentPropertyCvsReader.ArmamentProperty tmpProperty = getProperty(tmpEquipArr[i].Length > 0 ? tmpEquipArr[i] : tmpLoad[i][0]);
				tmpUnit.armamentPicSpr.spriteName = tmpProperty.picStr;
				tmpUnit.setLevel(tmpProperty.level);
				tmpUnit.clipNumLab.text = tmpProperty.nowClip + string.Empty;
				// A nowClip of -1 swaps the count label for the unlimited one.
				NGUITools.SetActive(tmpUnit.clipNumLab.gameObject, tmpProperty.nowClip != -1);
				NGUITools.SetActive(tmpUnit.clipUnlimitedNumLab.gameObject, tmpProperty.nowClip == -1);
				NGUITools.SetActive(tmpUnit.canUpgradedGo, checkThisArmamentTypeCanUpgrade(tmpLoad[i]));
			}
		}
		List<string> tmpList = tmpLoad[typeIndex];
		for (int i = 0; i < armamentChooseUnitArr.Length; i++)
		{
			ArmamentChooseUnit tmpUnit = armamentChooseUnitArr[i];
			NGUITools.SetActive(tmpUnit.gameObject, i < tmpList.Count);
			if (i < tmpList.Count)
			{
				ArmamentPropertyCvsReader.ArmamentProperty tmpProperty = getProperty(tmpList[i]);
				tmpUnit.weaponTxt.text = tmpProperty.weaponDes;
				NGUITools.SetActive(tmpUnit.chooseSign.gameObject, i == weaponIndex);
				NGUITools.SetActive(tmpUnit.euqipObj, tmpList[i] == tmpEquipArr[typeIndex]);
				// The marker uses checkCanUpgrade, which compares coins without opening a purchase
				// panel.
				NGUITools.SetActive(tmpUnit.isNotifyObj, checkCanUpgrade(tmpProperty));
			}
		}
		ArmamentPropertyCvsReader.ArmamentProperty tmpChoose = getChooseProperty();
		bool tmpHave = tmpChoose.level >= 0;
		NGUITools.SetActive(buyBtn, !tmpHave);
		NGUITools.SetActive(upgradeBtn, tmpHave);
		weaponLab.text = tmpChoose.weaponDes + (tmpHave ? " Lv " + tmpChoose.level : string.Empty);
		// Unowned shows buyCost. At level 3 it shows levelUpCost[3]. At MAX_LEVEL it shows "MAX".
		costLab.text = !tmpHave ? tmpChoose.buyCost + string.Empty : tmpChoose.level < MAX_LEVEL ? tmpChoose.levelUpCost[tmpChoose.level] + string.Empty : "MAX";
		clipCostLab.text = tmpChoose.clipCost + string.Empty;
		int tmpHealthLevel = DocFileData.planeHealthLevel[DocFileData.choosePlaneIndex];
		// At health level 2 the label reads "HP Lv 2 / " followed by the health row's
		// levelUpCost[2]. At MAX_LEVEL only the level is shown.
		healthLab.text = "HP Lv " + tmpHealthLevel + (tmpHealthLevel < MAX_LEVEL ? " / " + ArmamentPropertyCvsReader.instance.getWeaponProperty(DocFileData.choosePlaneIndex + 1).levelUpCost[tmpHealthLevel] : string.Empty);
	}

	private List<List<string>> getLoad()
	{
		return WarplaneLoadCvsReader.instance.planeDesList[DocFileData.choosePlaneIndex].planeLoad;
	}

	//the weapon id equipped in each slot, "" for none
	private string[] getEquipArr()
	{
		// Split yields one entry per slot, so typeIndex must be within the result.
		return DocFileData.planeLoadWeaponStr[DocFileData.choosePlaneIndex].Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
	}

	private ArmamentPropertyCvsReader.ArmamentProperty getProperty(string weaponId)
	{
		return ArmamentPropertyCvsReader.instance.getWeaponProperty(All_Powerful_Func.parseStrToInt(weaponId));
	}

	private ArmamentPropertyCvsReader.ArmamentProperty getChooseProperty()
	{
		// weaponIndex must be valid for the current slot's list. chooseType and the weapon entries
		// keep it so.
		return getProperty(getLoad()[typeIndex][weaponIndex]);
	}

	private void equip(ArmamentPropertyCvsReader.ArmamentProperty property)
	{
		// When DocFileData.checkThisWeaponIsLocked returns false for the weapon, equipping is
		// refused with the buy tip.
		if (!DocFileData.checkThisWeaponIsLocked(property.arrayIndex))
		{
			UI_OneItem.instance.showEasyTipsItem("Buy it first!");
			return;
		}
		string[] tmpEquipArr = getEquipArr();
		// Only this slot's entry is replaced. The rejoined string is then saved for the current
		// plane.
		tmpEquipArr[typeIndex] = property.weaponIndex + string.Empty;
		DocFileData.setWarplaneLoadWeaponBuy(DocFileData.choosePlaneIndex, string.Join(GlobalDefineData.VERTICAL_SPERTATE_STR, tmpEquipArr));
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.WEAPON_EQUIP);
	}

	private void addClip(ArmamentPropertyCvsReader.ArmamentProperty property)
	{
		// A full clip is capacityCount * clip. With 3 and 20 it is 60, so a nowClip of 45 adds 15.
		// The price is clipCost however much is missing.
		int tmpFull = property.capacityCount * property.clip;
		if (property.level < 0)
		{
			UI_OneItem.instance.showEasyTipsItem("Buy it first!");
		}
		else if (property.nowClip == -1 || property.nowClip >= tmpFull)
		{
			UI_OneItem.instance.showEasyTipsItem("The clip is full!");
		}
		else if (spend(GlobalDefineData.Prize_TYPE.COIN, property.clipCost))
		{
			DocFileData.setWeaponAddClip(property.arrayIndex, tmpFull - property.nowClip);
			property.nowClip = tmpFull;
		}
	}

	/// <summary>
	/// Refused with a tip when not owned, at the top level or short of parts; short of coins it
	/// opens the coin purchase panel. Otherwise takes the coins and parts.
	/// </summary>
	private bool payLevelUp(ArmamentPropertyCvsReader.ArmamentProperty property)
	{
		// Short-circuit order means checkPieceEnough runs only for levels 0 to 6, where its
		// level-indexed tables are valid.
		if (property.level < 0 || property.level >= MAX_LEVEL || !checkPieceEnough(property))
		{
			UI_OneItem.instance.showEasyTipsItem(property.level < 0 ? "Buy it first!" : property.level >= MAX_LEVEL ? "Max level!" : "Lack parts!");
			return false;
		}
		// Coins are checked after parts. Being short opens the coin purchase panel through spend,
		// and no tip is shown.
		if (!spend(GlobalDefineData.Prize_TYPE.COIN, property.levelUpCost[property.level]))
		{
			return false;
		}
		// One of each part listed for the current level is removed. The coins have already been
		// taken by this point.
		for (int k = 0; k < property.levelUpCostPieceCount[property.level]; k++)
		{
			DocFileData.addPieceCount(getPieceArrayIndex(property, k), -1);
		}
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.WEAPON_LEVEL_UP);
		return true;
	}

	private int getPieceArrayIndex(ArmamentPropertyCvsReader.ArmamentProperty property, int k)
	{
		// The 2D table gives the item id of part k at this level. The item reader maps that id to
		// its slot in pieceTypeCount.
		return OneItemCvsReader.instance.getItemProperty(property.levelUpCostPieceIndex[property.level, k]).arrayIndex;
	}

	private bool checkPieceEnough(ArmamentPropertyCvsReader.ArmamentProperty property)
	{
		for (int k = 0; k < property.levelUpCostPieceCount[property.level]; k++)
		{
			// One of each listed part is enough. A level listing no parts passes.
			if (DocFileData.pieceTypeCount[getPieceArrayIndex(property, k)] < 1)
			{
				return false;
			}
		}
		return true;
	}

	private bool checkCanUpgrade(ArmamentPropertyCvsReader.ArmamentProperty property)
	{
		// The order keeps levelUpCost from being indexed at -1 or at MAX_LEVEL. The result drives
		// the upgrade markers on tabs and entries.
		return property.level >= 0 && property.level < MAX_LEVEL && DocFileData.coinCount >= property.levelUpCost[property.level] && checkPieceEnough(property);
	}

	/// <summary>
	/// True when any weapon in the slot could be levelled up right now.
	/// </summary>
	public bool checkThisArmamentTypeCanUpgrade(List<string> weaponIds)
	{
		for (int i = 0; i < weaponIds.Count; i++)
		{
			if (checkCanUpgrade(getProperty(weaponIds[i])))
			{
				return true;
			}
		}
		return false;
	}

	//as the shop pays: the balance shown moves before the saved one
	private bool spend(GlobalDefineData.Prize_TYPE type, int count)
	{
		if (!All_Powerful_Func.checkCanGet(type, count))
		{
			// Every type other than coin opens the diamond purchase panel.
			UI_OneItem.instance.showPurchase(type == GlobalDefineData.Prize_TYPE.COIN ? UI_OneItem.PURCHASE_STATE.coin : UI_OneItem.PURCHASE_STATE.diamond);
			return false;
		}
		if (type == GlobalDefineData.Prize_TYPE.COIN)
		{
			// The displayed balance is updated with the current saved count before the save
			// subtracts the amount.
			UI_OneItem.instance.addCoin(-count, DocFileData.coinCount);
			DocFileData.saveCoin(-count);
		}
		else
		{
			UI_OneItem.instance.addDiamond(-count, DocFileData.diamondCount);
			DocFileData.saveDiamond(-count);
		}
		return true;
	}

	/// <summary>
	/// Unlocks a free weapon (a plane's default load) at level 0 with a full clip.
	/// </summary>
	public void autoLockArmament(int index)
	{
		ArmamentPropertyCvsReader.ArmamentProperty tmpProperty = ArmamentPropertyCvsReader.instance.getWeaponProperty(index);
		// Only free weapons that checkThisWeaponIsLocked reports false for are unlocked. Any other
		// index is left alone.
		if (tmpProperty.getWay == ArmamentPropertyCvsReader.GET_WAY_STATE.free && !DocFileData.checkThisWeaponIsLocked(tmpProperty.arrayIndex))
		{
			unlockArmament(tmpProperty);
		}
	}

	//a clip of -1 means unlimited and is stored as -1
	private void unlockArmament(ArmamentPropertyCvsReader.ArmamentProperty property)
	{
		// Unlocking is a level-up from the unowned level, and the resulting level is read back
		// from the save.
		DocFileData.weaponLevelUp(property.arrayIndex);
		property.level = DocFileData.weaponTypeLevel[property.arrayIndex];
		// A clip of 20 with capacity 3 starts at 60. A clip of -1 stays -1.
		property.nowClip = property.clip == -1 ? -1 : property.capacityCount * property.clip;
		DocFileData.setWeaponAddClip(property.arrayIndex, property.nowClip);
	}
}
