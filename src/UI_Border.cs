using UnityEngine;

/// <summary>
/// Daily login reward: five prizes claimed one per server day, in turn. Opening the panel on a
/// day with a prize claims it; isBoundsHasInvoked holds the title screen's taps until the claim
/// is paid.
/// </summary>
public class UI_Border : UI_BaseLogic {
	public static UI_Border instance;
	public const int DAY_COUNT = 5;
	public const float RECEIVE_DELAY = 1f;

	public EveryDayLoadingUnit aUnit;
	public bool isBoundsHasInvoked;

	public GlobalDefineData.Prize_TYPE[] prizeType = new GlobalDefineData.Prize_TYPE[DAY_COUNT] {
		GlobalDefineData.Prize_TYPE.COIN, GlobalDefineData.Prize_TYPE.COIN, GlobalDefineData.Prize_TYPE.DIAMOND,
		GlobalDefineData.Prize_TYPE.COIN, GlobalDefineData.Prize_TYPE.DIAMOND };
	public int[] prizeCount = new int[DAY_COUNT] { 200, 400, 5, 800, 10 };

	UI_BaseButton nguiCloseButton;
	int receiveDay;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Today's prize slot, or -1 without a server time or once today's prize is taken.
	/// </summary>
	public int getBoundsDay()
	{
		if (PlatformCenter.serverTime == 0 || PlatformCenter.serverTime <= DocFileData.boundsTime)
		{
			return -1;
		}
		return DocFileData.boundsDay % DAY_COUNT;
	}

	public void show()
	{
		this.initButton(this.aUnit.closeButton, ref this.nguiCloseButton, UI_Sign.BOUNDS_CLOSE, false);
		NGUITools.SetActive(this.aUnit.upUI, true);
		this.receiveDay = this.getBoundsDay();
		// Slots before today's are marked as taken; with nothing to take the marks show the
		// slots of the current round.
		int takenCount = this.receiveDay == -1 ? (DocFileData.boundsDay - 1) % DAY_COUNT + 1 : this.receiveDay;
		for (int i = 0; i < DAY_COUNT; i++)
		{
			NGUITools.SetActive(this.aUnit.choosedObj[i], i < takenCount);
			NGUITools.SetActive(this.aUnit.nowCanReceiveObj[i], i == this.receiveDay);
		}
		if (this.receiveDay != -1)
		{
			this.isBoundsHasInvoked = true;
			this.aUnit.prizeObj[this.receiveDay].enabled = true;
			this.aUnit.prizeObj[this.receiveDay].ResetToBeginning();
			Invoke("receive", RECEIVE_DELAY);
		}
	}

	public void receive()
	{
		UI_Main.instance.setAward((int)this.prizeType[this.receiveDay], this.prizeType[this.receiveDay], this.prizeCount[this.receiveDay], false, 0);
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BOUNDS_RECIVE);
		DocFileData.boundsDay++;
		DocFileData.boundsTime = PlatformCenter.serverTime;
		DocFileData.saveBounds();
		NGUITools.SetActive(this.aUnit.nowCanReceiveObj[this.receiveDay], false);
		NGUITools.SetActive(this.aUnit.choosedObj[this.receiveDay], true);
		this.isBoundsHasInvoked = false;
	}

	public void back()
	{
		NGUITools.SetActive(this.aUnit.upUI, false);
		UI_Started.instance.boundsToStart();
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		// Closing waits until the claim is paid.
		if (obj.sign == UI_Sign.BOUNDS_CLOSE && !this.isBoundsHasInvoked)
		{
			SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.BUTTON_TWO);
			this.back();
		}
	}
}
