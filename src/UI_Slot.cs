using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Runs an eighteen-cell prize wheel whose cells are filled from SO_SlotCvsReader.slotList, where
/// row index + 18 * slotListIndex feeds cell index. slot() starts a spin, free when
/// DocFileData.isSlotHaveTime is 1 and otherwise paid in diamonds, or shortens a running one;
/// Update then calls updateSlot each frame while isStart holds. The highlight steps at a fixed rate
/// for slotAllTime seconds, then slows cell by cell toward a prize picked in advance by weighted
/// random, and endSlot grants it and resets the panel.
/// </summary>
public class UI_Slot : UI_BaseLogic
{
	[FormerlySerializedAs("slotParentObj")]
	public GameObject slotParentGo;
	[FormerlySerializedAs("startButton")]
	public GameObject startBtn;
	[FormerlySerializedAs("freeTimeSlot")]
	public GameObject freeTimeSlotGo;
	[FormerlySerializedAs("spendSlot")]
	public GameObject spendSlotGo;
	[FormerlySerializedAs("sloting")]
	public GameObject slotingGo;
	[FormerlySerializedAs("slotSprite")]
	public UISprite slotSpr;
	[FormerlySerializedAs("slotSpriteLight")]
	public UISprite slotLightSpr;
	[FormerlySerializedAs("slotMany")]
	public UILabel slotManyLab;
	[FormerlySerializedAs("awardParentTweenScale")]
	public TweenScale prizeParentTweenScale;
	[FormerlySerializedAs("slotShine")]
	public GameObject slotShineGo;
	[FormerlySerializedAs("spendDiamondCountSlot")]
	public int spendDiamondCount;

	/// <summary>
	/// Slow-down state: endMoveStartIndex is -1 until that phase begins, endMoveIndex is the lit
	/// cell, endMoveStartTime the moment it last advanced.
	/// </summary>
	private int endMoveIndex;
	private int endMoveStartIndex;
	private float endMoveStartTime;

	public static UI_Slot instance;

	private bool isFree;
	private bool isStart;
	private bool isStartSlot;
	private UI_BaseButton nguiStartButton;
	/// <summary>
	/// Target cell, 0 to 17, chosen by random() before a spin.
	/// </summary>
	private int randomIndex;
	private float slotAudioTime;
	/// <summary>
	/// 0 or 1, chosen in renovate; picks the block of 18 rows feeding the cells, so cell 5 of table
	/// 1 reads row 23.
	/// </summary>
	private int slotListIndex;
	/// <summary>
	/// Cell the fixed-rate phase counts from; startSlot resets it to 0, endSlot sets it to the
	/// winning cell to read the prize row.
	/// </summary>
	private int startIndex;
	private float startSlotTime;
	private int toSlotCount;

	[FormerlySerializedAs("slotArray")]
	public SlotInfoUnit[] slotInfoUnitArray = new SlotInfoUnit[18];

	/// <summary>
	/// Until the first fill the shine is hidden; Update counts frames in toSlotCount and on the
	/// third shows it over cell 0 and clears this flag.
	/// </summary>
	private bool isFirstTimeToSlot = true;
	private UI_BaseButton[] nguislotRec = new UI_BaseButton[18];
	/// <summary>
	/// slotAllTime is the fixed-rate phase length in seconds, speed the seconds per step, speedAdd
	/// the largest extra delay per step while slowing.
	/// </summary>
	private float slotAllTime = 3f;
	private float speed = 0.03f;
	private float speedAdd = 0.4f;

	public void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public bool checkSlotCanReceive()
	{
		if (DocFileData.isSlotHaveTime == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Signs below 60 are cells and open that cell's prize description; 60 is the start button;
	/// other signs of 60 or more do nothing but still play the click sound.
	/// </summary>
	public override void commonTapButton(UI_BaseButton obj)
	{
		if (obj.sign >= 60)
		{
			if (obj.sign == 60)
			{
				slot();
			}
		}
		else
		{
			showSlotItem(obj.sign);
		}
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
	}

	public void showSlot(int index)
	{
		slotShineGo.transform.position = slotInfoUnitArray[index].shineGo.transform.position;
		showSlotMessage(index);
	}

	public void showSlotItem(int index)
	{
		if (!isStart)
		{
			UI_OneItem.DestribeItem destribeItem = new UI_OneItem.DestribeItem();
			destribeItem.itemSprite = UI_Main.instance.getPrizeSpringName(SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardIndex, SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardType);
			destribeItem.itemName = "" + UI_Main.instance.getPrizeName(SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardIndex, SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardType);
			destribeItem.itemCount = UI_Main.instance.getPrizeCount(SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardIndex, SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardType);
			destribeItem.itemDes = UI_Main.instance.getPrizeDes(SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardIndex, SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardType);
			destribeItem.itemIndex = SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardIndex;
			destribeItem.itemType = SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardType;
			UI_OneItem.instance.showTipsItem(destribeItem, UI_OneItem.TIPS_STATE.other);
		}
	}

	public void showSlotMessage(int index)
	{
		slotSpr.spriteName = slotInfoUnitArray[index].prizeType.spriteName;
		ExchangePixelUnit exchangePixelUnit = slotSpr.gameObject.GetComponent<ExchangePixelUnit>();
		if (exchangePixelUnit == null)
		{
			exchangePixelUnit = slotSpr.gameObject.AddComponent<ExchangePixelUnit>();
		}
		exchangePixelUnit.change(UI_Main.instance.prizeAtlas, 45f, ref slotLightSpr, SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardIndex, SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardType);
		slotManyLab.text = SO_SlotCvsReader.instance.slotList[index + 18 * slotListIndex].awardCount + "";
		// Turning the sprite object off and on again re-runs its components' enable handling after
		// the sprite change.
		NGUITools.SetActive(slotSpr.gameObject, false);
		NGUITools.SetActive(slotSpr.gameObject, true);
	}

	private void showUnit(SlotInfoUnit unit, SO_SlotCvsReader.SO_Slot slot, int index)
	{
		// On the first fill, cell 0 hides the shine and sets isStartSlot so Update can reveal it
		// later; afterwards the shine moves straight onto cell 0.
		if (index == 0)
		{
			if (isFirstTimeToSlot)
			{
				isStartSlot = true;
				NGUITools.SetActive(slotShineGo, false);
			}
			else
			{
				slotShineGo.transform.position = slotInfoUnitArray[index].shineGo.transform.position;
			}
		}
		unit.prizeType.spriteName = UI_Main.instance.getPrizeSpringName(slot.awardIndex, slot.awardType);
		ExchangePixelUnit exchangePixelUnit = unit.prizeType.GetComponent<ExchangePixelUnit>();
		if (exchangePixelUnit == null)
		{
			exchangePixelUnit = unit.prizeType.gameObject.AddComponent<ExchangePixelUnit>();
		}
		exchangePixelUnit.change(UI_Main.instance.prizeAtlas, 42f, ref unit.prizeTypeLight, slot.awardIndex, slot.awardType);
		unit.prizeCount.text = slot.awardCount + "";
	}

	/// <summary>
	/// Returns seconds per step from the cells left to the target, adding 18 when the target lies
	/// behind. With 8 or more left it stays at speed; closer, delay grows linearly: 3 left gives
	/// 0.03 + (7.2 - 3) / 7.2 * 0.4 ≈ 0.263, and 0 left gives 0.43.
	/// </summary>
	public float getCurrentSpeed(int randomIndex, int nowIndex)
	{
		if (nowIndex > randomIndex)
		{
			randomIndex += 18;
		}
		if ((float)(randomIndex - nowIndex) >= 7.2f)
		{
			return speed;
		}
		return speed + (7.2f - (float)(randomIndex - nowIndex)) / 7.2f * speedAdd;
	}

	public bool getNextSlotIndex(float startTime, float nowTime, float speed)
	{
		return nowTime - startTime >= speed;
	}

	/// <summary>
	/// Whole steps since startSlotTime, wrapped onto the wheel: 1 second at 0.03 is 33 steps, which
	/// with startIndex 0 lands on cell 33 % 18 = 15.
	/// </summary>
	public int getSlotIndex(float time, float speed)
	{
		int stepCount = (int)((time - startSlotTime) / speed);
		return (stepCount + startIndex) % 18;
	}

	public void setNative()
	{
		if (slotParentGo != null)
		{
			NGUITools.SetActive(slotParentGo, false);
		}
	}

	public void postUI()
	{
		if (checkSlotCanReceive())
		{
			NGUITools.SetActive(UI_Prize.instance.slot_can_recive, true);
		}
		else
		{
			NGUITools.SetActive(UI_Prize.instance.slot_can_recive, false);
		}
	}

	/// <summary>
	/// Weighted pick using freeRate for a free spin and spendRate for a paid one: it rolls from 0
	/// to the total and takes the first cell whose running sum exceeds the roll. With weights 1 and
	/// 3 and a roll of 2.5, cell 0's sum 1 falls short and cell 1's sum 4 wins. If no sum exceeds
	/// the roll, as when every weight is 0, randomIndex keeps its previous value.
	/// </summary>
	public void random()
	{
		if (isFree)
		{
			float totalFreeRate = 0f;
			for (int i = 0; i < 18; i++)
			{
				totalFreeRate += SO_SlotCvsReader.instance.slotList[i + 18 * slotListIndex].freeRate;
			}
			float randomFreeRate = Random.Range(0f, totalFreeRate);
			float nowFreeRate = 0f;
			for (int j = 0; j < 18; j++)
			{
				nowFreeRate += SO_SlotCvsReader.instance.slotList[j + 18 * slotListIndex].freeRate;
				if (randomFreeRate < nowFreeRate)
				{
					randomIndex = j;
					break;
				}
			}
		}
		else
		{
			float totalSpendRate = 0f;
			for (int k = 0; k < 18; k++)
			{
				totalSpendRate += SO_SlotCvsReader.instance.slotList[k + 18 * slotListIndex].spendRate;
			}
			float randomSpendRate = Random.Range(0f, totalSpendRate);
			float nowSpendRate = 0f;
			for (int l = 0; l < 18; l++)
			{
				nowSpendRate += SO_SlotCvsReader.instance.slotList[l + 18 * slotListIndex].spendRate;
				if (randomSpendRate < nowSpendRate)
				{
					randomIndex = l;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Does nothing during a spin. Int Random.Range excludes its upper bound, so the table is 0 or
	/// 1.
	/// </summary>
	public void renovate(bool isInSlot)
	{
		if (!isStart)
		{
			if (!isInSlot)
			{
				NGUITools.SetActive(slotParentGo, true);
			}
			startIndex = 0;
			slotListIndex = Random.Range(0, 2);
			for (int i = 0; i < 18; i++)
			{
				showUnit(slotInfoUnitArray[i], SO_SlotCvsReader.instance.slotList[i + 18 * slotListIndex], i);
			}
			slotStopUIShow();
			NGUITools.SetActive(prizeParentTweenScale.gameObject, false);
		}
	}

	/// <summary>
	/// The free spin is checked first so it is used before any diamonds; without enough diamonds
	/// the diamond purchase panel opens instead. postUI runs in every branch to refresh the
	/// free-spin marker.
	/// </summary>
	public void slot()
	{
		if (!isStart)
		{
			if (DocFileData.isSlotHaveTime == 1)
			{
				NGUITools.SetActive(prizeParentTweenScale.gameObject, true);
				isFree = true;
				DocFileData.haveSlot();
				startSlot();
				slotRunUIShow();
				PlatformCenter.diamondSpendType(4, 0);
			}
			else if (DocFileData.diamondCount >= GlobalDefineData.SLOT_SPEND_DIAMOND_COUNT)
			{
				NGUITools.SetActive(prizeParentTweenScale.gameObject, true);
				isFree = false;
				DocFileData.saveDiamond(-GlobalDefineData.SLOT_SPEND_DIAMOND_COUNT);
				startSlot();
				slotRunUIShow();
				UI_OneItem.instance.show();
				spendDiamondCount++;
				PlatformCenter.diamondSpendType(5, spendDiamondCount);
			}
			else
			{
				UI_OneItem.instance.showPurchase(UI_OneItem.PURCHASE_STATE.diamond);
			}
		}
		else
		{
			stopSlot();
		}
		postUI();
	}

	/// <summary>
	/// The prize row is read through startIndex, so it is set to randomIndex first. Clicks are
	/// blocked for one second while the prize tween replays.
	/// </summary>
	public void endSlot()
	{
		startIndex = randomIndex;
		UI_Main.instance.setAward(SO_SlotCvsReader.instance.slotList[startIndex + 18 * slotListIndex].awardIndex, SO_SlotCvsReader.instance.slotList[startIndex + 18 * slotListIndex].awardType, SO_SlotCvsReader.instance.slotList[startIndex + 18 * slotListIndex].awardCount, true, 0);
		isStart = false;
		slotStopUIShow();
		prizeParentTweenScale.enabled = true;
		prizeParentTweenScale.ResetToBeginning();
		UI_NotAllowToClick.instance.startNotAllow(1f);
		int awardIndex = SO_SlotCvsReader.instance.slotList[startIndex + 18 * slotListIndex].awardIndex;
		int awardCount = SO_SlotCvsReader.instance.slotList[startIndex + 18 * slotListIndex].awardCount;
		PlatformCenter.slot(awardIndex, awardCount, isFree);
	}

	public bool slotIsNotStart()
	{
		if (isStart)
		{
			return false;
		}
		return true;
	}

	public void slotRunUIShow()
	{
		NGUITools.SetActive(spendSlotGo, false);
		NGUITools.SetActive(freeTimeSlotGo, false);
		NGUITools.SetActive(slotingGo, true);
	}

	/// <summary>
	/// random() runs before updateSlot compares against randomIndex, and the -1 sends the new spin
	/// back to the fixed-rate phase, which lasts 2 to 3 seconds.
	/// </summary>
	public void startSlot()
	{
		isStart = true;
		startIndex = 0;
		startSlotTime = Time.time;
		endMoveStartIndex = -1;
		random();
		slotAllTime = 2f + Random.Range(0f, 1f);
	}

	public void stopSlot()
	{
		// Cuts the fixed-rate phase to 0.2 seconds; if that much has already passed, the next
		// updateSlot starts slowing toward the same randomIndex, so the prize is unchanged.
		slotAllTime = 0.2f;
	}

	public void slotStopUIShow()
	{
		NGUITools.SetActive(slotingGo, false);
		if (DocFileData.isSlotHaveTime == 1)
		{
			NGUITools.SetActive(spendSlotGo, false);
			NGUITools.SetActive(freeTimeSlotGo, true);
		}
		else
		{
			NGUITools.SetActive(spendSlotGo, true);
			NGUITools.SetActive(freeTimeSlotGo, false);
		}
	}

	/// <summary>
	/// Cells get signs 0 to 17 and the start button 60, which commonTapButton separates with its
	/// sign &gt;= 60 test.
	/// </summary>
	public void startInit()
	{
		for (int i = 0; i < 18; i++)
		{
			initButton(slotInfoUnitArray[i].describe, ref nguislotRec[i], i, false);
			NGUITools.SetActive(slotParentGo, false);
		}
		initButton(startBtn, ref nguiStartButton, 60, false);
	}

	private void Update()
	{
		if (isStart)
		{
			updateSlot();
		}
		if (isStartSlot && isFirstTimeToSlot)
		{
			toSlotCount++;
			if (toSlotCount == 3)
			{
				NGUITools.SetActive(slotShineGo, true);
				slotShineGo.transform.position = slotInfoUnitArray[0].shineGo.transform.position;
				isFirstTimeToSlot = false;
			}
		}
	}

	/// <summary>
	/// Three phases: fixed-rate stepping until slotAllTime passes; one frame recording the lit cell
	/// as the slow-down start; then single steps timed by getCurrentSpeed, wrapping 17 to 0, until
	/// the lit cell equals randomIndex. Sound ticks are limited to one per 0.1 seconds.
	/// </summary>
	public void updateSlot()
	{
		if (Time.time - startSlotTime < slotAllTime)
		{
			if (Time.time - slotAudioTime > 0.1f)
			{
				slotAudioTime = Time.time;
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.SLOT);
			}
			showSlot(getSlotIndex(Time.time, speed));
		}
		else if (endMoveStartIndex == -1)
		{
			endMoveStartIndex = getSlotIndex(Time.time, speed);
			showSlot(endMoveStartIndex);
			if (Time.time - slotAudioTime > 0.1f)
			{
				slotAudioTime = Time.time;
				SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.SLOT);
			}
			endMoveStartTime = Time.time;
			endMoveIndex = endMoveStartIndex;
		}
		else
		{
			if (getNextSlotIndex(endMoveStartTime, Time.time, getCurrentSpeed(randomIndex, endMoveIndex)))
			{
				if (endMoveIndex == 17)
				{
					endMoveIndex = 0;
				}
				else
				{
					endMoveIndex++;
				}
				showSlot(endMoveIndex);
				if (Time.time - slotAudioTime > 0.1f)
				{
					slotAudioTime = Time.time;
					SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.SLOT);
				}
				endMoveStartTime = Time.time;
			}
			if (endMoveIndex == randomIndex)
			{
				endSlot();
			}
		}
	}
}
