/*
 * Drives an NGUI list of fourteen achievement rows. Each row stands for a category whose current
 * stage comes from DocFileData.accomplishmentStage and whose stage entries come from
 * AccomplishmentCvsReader.getAccomList. init binds the row components under the prize panel and
 * gives each row three buttons, encoding the action in the button sign; commonTapButton decodes
 * that sign to show a prize tip, claim a prize, or open the screen where progress is earned.
 * renovate redraws every row through showUnit, which also sets each row's pro value, and then
 * sortUnit reorders the rows by pro, swapping their positions and anchors. init must run before
 * renovate, because renovate reads accomplishmentArray and scrollView.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
public class AccomplishmentUI : UI_BaseLogic
{
	[FormerlySerializedAs("achievementParentObj")]
	public GameObject accomplishmentParentObj;
	[FormerlySerializedAs("achievementArray")]
	public AccomplishmentUnit[] accomplishmentArray = new AccomplishmentUnit[14];
	public UIScrollView scrollView;
	private UI_BaseButton[] nguiAchievementGo = new UI_BaseButton[14];
	private UI_BaseButton[] nguiAchievementRec = new UI_BaseButton[14];
	public GameObject normalUnit;
	public GameObject reciveUnit;
	public GameObject haveReciveUnit;
	[FormerlySerializedAs("completeCount")]
	public int recivedCount;
	public static AccomplishmentUI instance;
	/// <summary>
	/// Only the first instance becomes the static instance; later ones leave it unchanged.
	/// </summary>
	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Returns true as soon as any category has an unclaimed stage (stage index below the list
	/// count) whose progress reaches that stage's typePara. Categories past their last stage are
	/// skipped. For example, stage 2 of a 5-entry list with progress 300 and typePara 250 returns
	/// true.
	/// </summary>
	public bool examineAccomCanRecive()
	{
		for (int i = 0; i < 14; i++)
		{
			List<AccomplishmentCvsReader.Accplishment> accomList = AccomplishmentCvsReader.instance.getAccomList(i);
			int typeIndex = i;
			if (DocFileData.accomplishmentStage[typeIndex] < accomList.Count)
			{
				AccomplishmentCvsReader.Accplishment accplishment = accomList[DocFileData.accomplishmentStage[typeIndex]];
				if (DocFileData.accomplishmentProgressData[typeIndex] >= accplishment.typePara)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Drag, press and scroll on row buttons are forwarded to scrollView, but only while the list
	/// is active, so touching a button still scrolls the list.
	/// </summary>
	public override void commonDragButton(UI_BaseButton obj)
	{
		if (NGUITools.GetActive(accomplishmentParentObj))
		{
			scrollView.Drag();
		}
	}

	public override void commonPressButton(UI_BaseButton obj)
	{
		if (NGUITools.GetActive(accomplishmentParentObj))
		{
			scrollView.Press(obj.isPress);
		}
	}

	public override void commonScrollButton(UI_BaseButton obj, float delta)
	{
		if (NGUITools.GetActive(accomplishmentParentObj))
		{
			scrollView.Scroll(delta);
		}
	}

	/// <summary>
	/// Signs are set in init for child i: the take button gets i+1, the receive button gets -(i+1),
	/// and the prize sprite gets 100+i. For example, a receive sign of -4 yields index 3, and a
	/// sprite sign of 103 also yields 3. The decoded index is the child position from init and is
	/// passed straight to getAccomList as a category.
	/// </summary>
	public override void commonTapButton(UI_BaseButton obj)
	{
		obj.getPressPostion();
		if (obj.sign >= 100)
		{
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
			showAccomType(obj.sign - 100);
		}
		else if (obj.sign < 0)
		{
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.NOTIFY_ACH_DAILY);
			reciveAccomPrize(-obj.sign - 1, obj.fingerId);
		}
		else
		{
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
			goAccomPrize(obj.sign - 1);
		}
	}

	/// <summary>
	/// Uses the current stage's entry, or the last entry once every stage is claimed. It fills a
	/// tip with that prize's sprite, name, count and description, all resolved by UI_Main from
	/// awardIndex and awardType.
	/// </summary>
	public void showAccomType(int index)
	{
		UI_OneItem.DestribeItem destribeItem = new UI_OneItem.DestribeItem();
		List<AccomplishmentCvsReader.Accplishment> accomList = AccomplishmentCvsReader.instance.getAccomList(index);
		AccomplishmentCvsReader.Accplishment accplishment = null;
		if (DocFileData.accomplishmentStage[index] < accomList.Count)
		{
			accplishment = accomList[DocFileData.accomplishmentStage[index]];
		}
		else
		{
			accplishment = accomList[accomList.Count - 1];
		}
		destribeItem.itemSprite = UI_Main.instance.getPrizeSpringName(accplishment.awardIndex, accplishment.awardType);
		destribeItem.itemName = UI_Main.instance.getPrizeName(accplishment.awardIndex, accplishment.awardType);
		destribeItem.itemCount = UI_Main.instance.getPrizeCount(accplishment.awardIndex, accplishment.awardType);
		destribeItem.itemDes = UI_Main.instance.getPrizeDes(accplishment.awardIndex, accplishment.awardType);
		destribeItem.itemIndex = accplishment.awardIndex;
		destribeItem.itemType = accplishment.awardType;
		UI_OneItem.instance.showTipsItem(destribeItem, UI_OneItem.TIPS_STATE.other);
	}

	/// <summary>
	/// Has two branches. For an unfinished category it shows the current stage with progress
	/// "[FFFF00]progress[-]/target" (NGUI colour markup), and pro is progress/target capped at 1.
	/// For a finished category it shows the last stage as full, adds to recivedCount and sets pro
	/// to -1.
	/// </summary>
	private void showUnit(AccomplishmentUnit unit, List<AccomplishmentCvsReader.Accplishment> achList, int typeIndex)
	{
		if (DocFileData.accomplishmentStage[typeIndex] < achList.Count)
		{
			AccomplishmentCvsReader.Accplishment accplishment = achList[DocFileData.accomplishmentStage[typeIndex]];
			unit.description.text = accplishment.destribe;
			unit.prizeStyle.spriteName = UI_Main.instance.getPrizeSpringName(accplishment.awardIndex, accplishment.awardType);
			// The ExchangePixelUnit is added on first use, so change always has a component to
			// call.
			ExchangePixelUnit exchangePixelUnit = unit.prizeStyle.GetComponent<ExchangePixelUnit>();
			if (exchangePixelUnit == null)
			{
				exchangePixelUnit = unit.prizeStyle.gameObject.AddComponent<ExchangePixelUnit>();
			}
			exchangePixelUnit.change(UI_Main.instance.prizeAtlas, 30f, 0.5f, ref unit.prizeStyleLight, accplishment.awardIndex, accplishment.awardType);
			unit.prizeCount.text = string.Concat(accplishment.awardCount, string.Empty);
			unit.progressLabel.text = string.Concat(new object[]
			{
				"[FFFF00]",
				DocFileData.accomplishmentProgressData[typeIndex],
				"[-]/",
				accplishment.typePara
			});
			// When the target is at least 100000 and progress at least 10000, the label's x scale
			// is reset to LabelCorrect.startScaleX. The label must carry a LabelCorrect, since the
			// result is used without a check.
			if (accplishment.typePara >= 100000 && DocFileData.accomplishmentProgressData[typeIndex] >= 10000)
			{
				LabelCorrect component = unit.progressLabel.gameObject.GetComponent<LabelCorrect>();
				unit.progressLabel.transform.localScale = new Vector3(component.startScaleX, unit.progressLabel.transform.localScale.y, unit.progressLabel.transform.localScale.z);
			}
			// Float division; for example, progress 30 with target 40 gives 0.75.
			unit.pro = (float)DocFileData.accomplishmentProgressData[typeIndex] / (float)accplishment.typePara;
			if (unit.pro >= 1f)
			{
				unit.pro = 1f;
				// haveCompleteAccom is called for every row that has reached its target, each time
				// the list is redrawn.
				DocFileData.haveCompleteAccom();
			}
			// The bar width is 236 scaled by ngui_scale_vec.x/1280 and by pro; for example, a
			// scale of 1280 and pro 0.75 gives 177.
			unit.progressSuface.width = (int)(236f * GunshipGameData.ngui_scale_vec.x / 1280f * unit.pro);
			if (unit.pro >= 1f)
			{
				NGUITools.SetActive(unit.backgroundNoReceived, false);
				NGUITools.SetActive(unit.takeOnce, false);
				NGUITools.SetActive(unit.takeLabel, false);
				NGUITools.SetActive(unit.backgroundReadyReceived, true);
				NGUITools.SetActive(unit.receive, true);
				NGUITools.SetActive(unit.receiveLabel, true);
				// setAnthor shifts the now-visible enabled anchors by the list's current vertical
				// offset.
				setAnthor(unit.backgroundReadyReceived);
				setAnthor(unit.receive);
				setAnthor(unit.receiveLabel);
				UI_Prize.instance.PrizePanel.RebuildAllDrawCalls();
			}
			else
			{
				NGUITools.SetActive(unit.backgroundReadyReceived, false);
				NGUITools.SetActive(unit.receive, false);
				NGUITools.SetActive(unit.receiveLabel, false);
				NGUITools.SetActive(unit.backgroundNoReceived, true);
				NGUITools.SetActive(unit.takeOnce, true);
				NGUITools.SetActive(unit.takeLabel, true);
			}
			NGUITools.SetActive(unit.receivedSign, false);
		}
		else
		{
			recivedCount++;
			AccomplishmentCvsReader.Accplishment lastAccplishment = achList[achList.Count - 1];
			unit.description.text = lastAccplishment.destribe;
			NGUITools.SetActive(unit.backgroundReadyReceived, false);
			NGUITools.SetActive(unit.receive, false);
			NGUITools.SetActive(unit.receiveLabel, false);
			NGUITools.SetActive(unit.takeOnce, false);
			NGUITools.SetActive(unit.takeLabel, false);
			NGUITools.SetActive(unit.backgroundNoReceived, true);
			NGUITools.SetActive(unit.receivedSign, true);
			setAnthor(unit.backgroundNoReceived);
			setAnthor(unit.receivedSign);
			unit.progressLabel.text = string.Concat(new object[]
			{
				"[FFFF00]",
				lastAccplishment.typePara,
				"[-]/",
				lastAccplishment.typePara
			});
			unit.description.text = lastAccplishment.destribe;
			unit.prizeStyle.spriteName = UI_Main.instance.getPrizeSpringName(lastAccplishment.awardIndex, lastAccplishment.awardType);
			ExchangePixelUnit prizeExchangePixelUnit = unit.prizeStyle.GetComponent<ExchangePixelUnit>();
			if (prizeExchangePixelUnit == null)
			{
				prizeExchangePixelUnit = unit.prizeStyle.gameObject.AddComponent<ExchangePixelUnit>();
			}
			prizeExchangePixelUnit.change(UI_Main.instance.prizeAtlas, 30f, 0.5f, ref unit.prizeStyleLight, lastAccplishment.awardIndex, lastAccplishment.awardType);
			unit.prizeCount.text = string.Concat(lastAccplishment.awardCount, string.Empty);
			unit.progressSuface.width = (int)(236f * GunshipGameData.ngui_scale_vec.x / 1280f);
			// -1 ranks below any unfinished row, whose pro is at least 0, so sortUnit puts
			// finished rows last.
			unit.pro = -1f;
		}
	}

	/// <summary>
	/// Routes by the type of the category's first entry, so the list must not be empty. Combat,
	/// boss and play-day types close the prize UI and open battle; BUY_PLANE opens the shop; both
	/// weapon level-up types open upgrade. Any other type does nothing.
	/// </summary>
	public void goAccomPrize(int index)
	{
		List<AccomplishmentCvsReader.Accplishment> accomList = AccomplishmentCvsReader.instance.getAccomList(index);
		switch (accomList[0].type)
		{
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.PASS_MAP:
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_ENEMY:
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_TANK:
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_PLANE:
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_SHIP:
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_BUILDING:
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.USE_RESUME_HEALTH:
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.USE_RESUME_WEAPON:
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.USE_SUPER_WEAPON:
			UI_Prize.instance.unShow();
			UI_Main.instance.battle();
			return;
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.BUY_PLANE:
			UI_Prize.instance.unShow();
			UI_Main.instance.shop();
			return;
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.KILL_BOSS:
			UI_Prize.instance.unShow();
			UI_Main.instance.battle();
			return;
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.PLAY_GAME_DAY:
			UI_Prize.instance.unShow();
			UI_Main.instance.battle();
			return;
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.WEAPON_LEVEL_UP_COUNT:
		case AccomplishmentCvsReader.ACCPLISHMENT_TYPE.WEAPON_LEVEL_UP_FULL:
			UI_Prize.instance.unShow();
			UI_Main.instance.upgrade();
			break;
		}
	}

	/// <summary>
	/// Binds one AccomplishmentUnit per child of the parent object. There can be at most 14
	/// children, the array size. The list is then hidden until renovate shows it.
	/// </summary>
	public void init()
	{
		accomplishmentParentObj = UI_Prize.instance.accomplishmentParentObj;
		for (int i = 0; i < accomplishmentParentObj.transform.childCount; i++)
		{
			accomplishmentArray[i] = accomplishmentParentObj.transform.GetChild(i).GetComponent<AccomplishmentUnit>();
			initButton(accomplishmentArray[i].takeOnce, ref nguiAchievementGo[i], i + 1, false);
			initButton(accomplishmentArray[i].receive, ref nguiAchievementRec[i], -(i + 1), false);
			// The prize sprite becomes a button with sign 100+i, so tapping it opens the prize
			// tip.
			initButton(accomplishmentArray[i].prizeStyle.gameObject, ref nguiAchievementRec[i], 100 + i, false);
		}
		scrollView = UI_Prize.instance.scrollView;
		NGUITools.SetActive(accomplishmentParentObj, false);
	}

	/// <summary>
	/// Hides the list only if init has already set the parent object.
	/// </summary>
	public void setNative()
	{
		if (accomplishmentParentObj != null)
		{
			NGUITools.SetActive(accomplishmentParentObj, false);
		}
	}

	/// <summary>
	/// Shows the ach_can_recive badge exactly when examineAccomCanRecive finds a claimable stage.
	/// </summary>
	public void informUI()
	{
		if (examineAccomCanRecive())
		{
			NGUITools.SetActive(UI_Prize.instance.ach_can_recive, true);
		}
		else
		{
			NGUITools.SetActive(UI_Prize.instance.ach_can_recive, false);
		}
	}

	/// <summary>
	/// Acts only when the category has an unclaimed stage and progress/target is at least 1. It
	/// grants that stage's award through setAward with the tapping finger's id, advances the stage
	/// via receiveAccom, and then redraws. Taps that arrive after claiming do nothing until the
	/// next target is met.
	/// </summary>
	public void reciveAccomPrize(int index, int fingerId)
	{
		List<AccomplishmentCvsReader.Accplishment> accomList = AccomplishmentCvsReader.instance.getAccomList(index);
		if (DocFileData.accomplishmentStage[index] < accomList.Count)
		{
			AccomplishmentCvsReader.Accplishment accplishment = accomList[DocFileData.accomplishmentStage[index]];
			if ((float)DocFileData.accomplishmentProgressData[index] / (float)accplishment.typePara >= 1f)
			{
				UI_Main.instance.setAward(accomList[DocFileData.accomplishmentStage[index]].awardIndex, accomList[DocFileData.accomplishmentStage[index]].awardType, accomList[DocFileData.accomplishmentStage[index]].awardCount, false, fingerId);
				DocFileData.receiveAccom(index);
				renovate();
			}
		}
	}

	public void renovate()
	{
		renovate(true);
	}

	/// <summary>
	/// With false, the parent's y is set to orgY minus scrollViewParent's y, cancelling the scroll
	/// offset. The order matters: showUnit must set pro and recivedCount before sortUnit and the
	/// header label use them.
	/// </summary>
	public void renovate(bool isInAchievement)
	{
		if (!isInAchievement)
		{
			accomplishmentParentObj.transform.localPosition = new Vector3(accomplishmentParentObj.transform.localPosition.x, UI_Prize.instance.orgY - UI_Prize.instance.scrollViewParent.transform.localPosition.y, accomplishmentParentObj.transform.localPosition.z);
		}
		recivedCount = 0;
		NGUITools.SetActive(accomplishmentParentObj, true);
		for (int i = 0; i < 14; i++)
		{
			showUnit(accomplishmentArray[i], AccomplishmentCvsReader.instance.getAccomList(accomplishmentArray[i].styleIndex), accomplishmentArray[i].styleIndex);
		}
		sortUnit();
		informUI();
		// The header shows the finished count out of the 14 categories.
		UI_Prize.instance.commonDesSignLabel.text = string.Concat(new object[]
		{
			"Achievement:[FFFF00]",
			recivedCount,
			"[-]/",
			14
		});
		UI_Prize.instance.commonDesSignLeftLabel.text = string.Empty;
	}

	/// <summary>
	/// relativeOffset is measured in units of 480. This adds (scrollView y + parent y)/480 to the
	/// anchor's offset; for example, a sum of 96 adds 0.2. Missing or disabled anchors are left
	/// untouched.
	/// </summary>
	private void setAnthor(GameObject obj)
	{
		UIAnchor component = obj.GetComponent<UIAnchor>();
		if (component != null && component.enabled)
		{
			float parentOffsetY = scrollView.transform.localPosition.y + accomplishmentParentObj.transform.localPosition.y;
			component.relativeOffset.y = component.relativeOffset.y + parentOffsetY / 480f;
		}
	}

	/// <summary>
	/// Bubble sort over 13 passes into descending pro, with ties broken by ascending styleIndex.
	/// Rows ready to claim (pro 1) come first, partial rows next, and finished rows (-1) last.
	/// </summary>
	private void sortUnit()
	{
		for (int i = 1; i < 14; i++)
		{
			for (int j = 0; j < 14 - i; j++)
			{
				if (accomplishmentArray[j].pro < accomplishmentArray[j + 1].pro || (accomplishmentArray[j].pro == accomplishmentArray[j + 1].pro && accomplishmentArray[j].styleIndex > accomplishmentArray[j + 1].styleIndex))
				{
					exchangeAccomBase(ref accomplishmentArray[j], ref accomplishmentArray[j + 1]);
				}
			}
		}
	}

	/// <summary>
	/// Swaps the two array slots through ref; after the swap, a is the former b. Each anchored
	/// grandchild under child 0 is then given the offset for the position it is about to take (the
	/// other row's position), and its anchor is enabled. Finally the two local positions are
	/// exchanged.
	/// </summary>
	public void exchangeAccomBase(ref AccomplishmentUnit a, ref AccomplishmentUnit b)
	{
		AccomplishmentUnit accomplishmentUnit = a;
		a = b;
		b = accomplishmentUnit;
		Vector3 aLocalPosition = a.transform.localPosition;
		Vector3 bLocalPosition = b.transform.localPosition;
		Transform[] aChildren = new Transform[a.transform.GetChild(0).childCount];
		Transform[] bChildren = new Transform[b.transform.GetChild(0).childCount];
		for (int i = 0; i < aChildren.Length; i++)
		{
			aChildren[i] = a.transform.GetChild(0).GetChild(i);
		}
		for (int j = 0; j < bChildren.Length; j++)
		{
			bChildren[j] = b.transform.GetChild(0).GetChild(j);
		}
		for (int k = 0; k < aChildren.Length; k++)
		{
			UIAnchor aAnchor = aChildren[k].GetComponent<UIAnchor>();
			if (aAnchor != null)
			{
				// The offset sums the child's own y, its destination row's y, the container's y,
				// and the scroll view and parent y values, then divides by 480 to get the anchor
				// offset.
				float aOffsetY = aChildren[k].localPosition.y + bLocalPosition.y + a.transform.GetChild(0).transform.localPosition.y + scrollView.transform.localPosition.y + accomplishmentParentObj.transform.localPosition.y;
				aAnchor.relativeOffset.y = aOffsetY / 480f;
				aAnchor.enabled = true;
			}
		}
		for (int l = 0; l < bChildren.Length; l++)
		{
			UIAnchor bAnchor = bChildren[l].GetComponent<UIAnchor>();
			if (bAnchor != null)
			{
				float bOffsetY = bChildren[l].localPosition.y + aLocalPosition.y + b.transform.GetChild(0).transform.localPosition.y + scrollView.transform.localPosition.y + accomplishmentParentObj.transform.localPosition.y;
				bAnchor.relativeOffset.y = bOffsetY / 480f;
				bAnchor.enabled = true;
			}
		}
		a.transform.localPosition = bLocalPosition;
		b.transform.localPosition = aLocalPosition;
	}
}
