/*
 * Runs the monthly sign-in. renovate reads the month's mask from getSignData, shows a mark for
 * each day with its bit set, counts those days and hides the sign button once today's bit is set.
 * sign pays the prize only when today's bit is clear, then sets that bit, stores the month key,
 * saves and calls renovate.
 */
using System;
using UnityEngine;

/// <summary>
/// Monthly sign-in tab of the award hub: one sign-in per calendar day pays the sign-in prize;
/// the days signed this month are kept as bits of DocFileData.monthSignData.
/// </summary>
public class UI_MonthSign : UI_BaseLogic {
	/// <summary>
	/// Only the first Awake sets instance; later copies leave it as it is.
	/// </summary>
	public static UI_MonthSign instance;
	public const int MONTH_DAY_COUNT = 31;

	public GameObject monthSignParentObj;
	public GameObject signButton;
	public GameObject[] signedObj = new GameObject[MONTH_DAY_COUNT];
	public GlobalDefineData.Prize_TYPE prizeType = GlobalDefineData.Prize_TYPE.COIN;
	public int prizeCount = 100;

	private UI_BaseButton nguiSignButton;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		if (obj.sign == UI_Sign.AWARD_SIGN)
		{
			obj.getPressPostion();
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
			this.sign(obj.fingerId);
		}
	}

	public void setNative()
	{
		NGUITools.SetActive(this.monthSignParentObj, false);
	}

	/// <summary>
	/// A mask saved in another month counts as empty.
	/// </summary>
	private int getSignData()
	{
		DateTime now = All_Powerful_Func.getNowTime();
		// The key is year*100+month, so month 7 of year Y is Y*100+7; the same month in another
		// year gives a different key, and the mask reads as 0.
		return DocFileData.monthSignMonth == now.Year * 100 + now.Month ? DocFileData.monthSignData : 0;
	}

	public void renovate()
	{
		this.initButton(this.signButton, ref this.nguiSignButton, UI_Sign.AWARD_SIGN, false);
		NGUITools.SetActive(this.monthSignParentObj, true);
		int signData = this.getSignData();
		int signCount = 0;
		for (int i = 0; i < MONTH_DAY_COUNT; i++)
		{
			bool isSigned = All_Powerful_Func.getBitIndex(signData, i) == 1;
			NGUITools.SetActive(this.signedObj[i], isSigned);
			if (isSigned)
			{
				signCount++;
			}
		}
		// Day is 1-based, so day 1 is bit 0 and day 31 is bit 30.
		bool isTodaySigned = All_Powerful_Func.getBitIndex(signData, All_Powerful_Func.getNowTime().Day - 1) == 1;
		NGUITools.SetActive(this.signButton, !isTodaySigned);
		UI_Prize.instance.commonDesSignLabel.text = "Sign in:[FFFF00]" + signCount + "[-] days";
		UI_Prize.instance.commonDesSignLeftLabel.text = string.Empty;
	}

	public void sign(int fingerId)
	{
		DateTime now = All_Powerful_Func.getNowTime();
		int signData = this.getSignData();
		if (All_Powerful_Func.getBitIndex(signData, now.Day - 1) == 0)
		{
			UI_Main.instance.setAward((int)this.prizeType, this.prizeType, this.prizeCount, false, fingerId);
			// signData is 0 after a month change, so OR-ing in today's bit also clears last
			// month's days.
			DocFileData.monthSignData = signData | (1 << (now.Day - 1));
			DocFileData.monthSignMonth = now.Year * 100 + now.Month;
			DocFileData.saveMonthSign();
			this.renovate();
		}
	}
}
