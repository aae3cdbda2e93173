/*
 * Runs the award screen. The first call to show runs init once, guarded by isInit. Later shows
 * skip it, set the main state to award, refresh the achievement, daily-task and slot data, and
 * open the sign-in tab. Every tap goes through commonTapButton, and while UI_Slot reports a spin,
 * both leaving and switching tabs are ignored. showTab resets all four sub-panels before it
 * refreshes the chosen one.
 */
using UnityEngine;

/// <summary>
/// Award hub with four tabs: monthly sign-in, daily tasks, achievements and the slot machine.
/// The tabs are set up on the first show.
/// </summary>
public class UI_Prize : UI_BaseLogic {
	/// <summary>
	/// Awake keeps the first instance and ignores any later one.
	/// </summary>
	public static UI_Prize instance;

	public GameObject prizeParentGo;
	public UIPanel PrizePanel;
	public GameObject accomplishmentParentObj;
	public UIScrollView scrollView;
	public GameObject scrollViewParent;
	public float orgY;

	public GameObject ach_can_recive;
	public GameObject slot_can_recive;
	public GameObject daily_can_recive;

	public UILabel commonDesSignLabel;
	public UILabel commonDesSignLeftLabel;

	public GameObject backButton;
	public GameObject signButton;
	public GameObject dailyButton;
	public GameObject achButton;
	public GameObject slotButton;

	private UI_BaseButton nguiTabButton;
	/// <summary>
	/// Set at the top of init, so only the first show calls init.
	/// </summary>
	private bool isInit;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void init()
	{
		this.isInit = true;
		this.initButton(this.backButton, ref this.nguiTabButton, UI_Sign.AWARD_BACK, false);
		this.initButton(this.signButton, ref this.nguiTabButton, UI_Sign.AWARD_SIGN, false);
		this.initButton(this.dailyButton, ref this.nguiTabButton, UI_Sign.AWARD_DAILY, false);
		this.initButton(this.achButton, ref this.nguiTabButton, UI_Sign.AWARD_ACH, false);
		this.initButton(this.slotButton, ref this.nguiTabButton, UI_Sign.AWARD_SLOT, false);
		// The achievement list is moved back to orgY when its tab opens.
		this.orgY = this.accomplishmentParentObj.transform.localPosition.y + this.scrollViewParent.transform.localPosition.y;
		// The sub-panels are set up only after all buttons are registered, and the slot CSV
		// reader's init runs before UI_Slot.startInit.
		SO_SlotCvsReader.instance.init();
		AccomplishmentUI.instance.init();
		DailyTaskUI.instance.init();
		UI_Slot.instance.startInit();
	}

	public void show()
	{
		if (!this.isInit)
		{
			this.init();
		}
		// The main state is set first because UI_OneItem.show is passed that same value.
		UI_Main.instance.myState = UI_Main.STATE.award;
		UI_OneItem.instance.show(UI_Main.instance.myState);
		NGUITools.SetActive(this.prizeParentGo, true);
		// Data is refreshed on every show, before showTab decides which panel is visible.
		AccomplishmentUI.instance.informUI();
		DailyTaskUI.instance.postUI();
		UI_Slot.instance.postUI();
		this.showTab(UI_Sign.AWARD_SIGN);
	}

	public void unShow()
	{
		NGUITools.SetActive(this.prizeParentGo, false);
	}

	/// <summary>
	/// Leaving is refused while the slot machine spins.
	/// </summary>
	public void back()
	{
		// While a spin runs, slotIsNotStart is false and the tap does nothing, with no tip.
		if (UI_Slot.instance.slotIsNotStart())
		{
			this.unShow();
			UI_Main.instance.show();
			UI_Main.instance.playAni(true, false);
		}
	}

	public void showTab(int sign)
	{
		// Every sub-panel is reset first. A sign not matched below leaves all four reset and none
		// refreshed.
		UI_MonthSign.instance.setNative();
		DailyTaskUI.instance.setNative();
		AccomplishmentUI.instance.setNative();
		UI_Slot.instance.setNative();
		switch (sign)
		{
		case UI_Sign.AWARD_SIGN:
			UI_MonthSign.instance.renovate();
			break;
		case UI_Sign.AWARD_DAILY:
			DailyTaskUI.instance.renovate();
			break;
		case UI_Sign.AWARD_ACH:
			AccomplishmentUI.instance.renovate(false);
			break;
		case UI_Sign.AWARD_SLOT:
			UI_Slot.instance.renovate(false);
			// Only the slot tab clears the shared description labels. Other tabs leave whatever
			// text they or their panels set.
			this.commonDesSignLabel.text = string.Empty;
			this.commonDesSignLeftLabel.text = string.Empty;
			break;
		}
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_ONE);
		if (obj.sign == UI_Sign.AWARD_BACK)
		{
			this.back();
		}
		else if (UI_Slot.instance.slotIsNotStart())
		{
			// Reached only when no spin runs, so a tab switch cannot interrupt the slot machine.
			this.showTab(obj.sign);
		}
	}
}
