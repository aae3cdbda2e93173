/*
 * Draws each daily task's progress and receive state from DocFileData, and pays a prize when the
 * button of a ready task is tapped. init wires the seven receive buttons and hides the tab;
 * renovate shows it, redraws every unit, writes the header count and calls postUI to toggle the
 * hub's ready marker. A receive records the slot in DocFileData before redrawing, so a second tap
 * on the same slot finds it received and pays nothing.
 */
using UnityEngine;

/// <summary>
/// Daily-task tab of the award hub: the seven tasks of DailyTaskCvsReader with their progress; a
/// completed task's receive button pays its prize once. Each unit's receive button has the task
/// slot (0 to 6) as its sign.
/// </summary>
public class DailyTaskUI : UI_BaseLogic {
	public static DailyTaskUI instance;
	public const int TASK_COUNT = 7;

	public GameObject dailyTaskParentObj;
	/// <summary>
	/// Set in the inspector; init and renovate index slots 0 to 6, so all seven units must be
	/// present.
	/// </summary>
	public AccomplishmentUnit[] dailyTaskArray = new AccomplishmentUnit[TASK_COUNT];

	private UI_BaseButton[] nguiDailyTaskRec = new UI_BaseButton[TASK_COUNT];

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public override void commonTapButton(UI_BaseButton obj)
	{
		obj.getPressPostion();
		SO_Audio.instance.play(SO_Audio.AUDIO_TYPE.NOTIFY_ACH_DAILY);
		// The sign is the slot index that init gave this button.
		this.receiveDailyTask(obj.sign, obj.fingerId);
	}

	public void init()
	{
		for (int i = 0; i < TASK_COUNT; i++)
		{
			// i becomes the button's sign, which commonTapButton hands to receiveDailyTask as the
			// slot.
			this.initButton(this.dailyTaskArray[i].receive, ref this.nguiDailyTaskRec[i], i, false);
		}
		NGUITools.SetActive(this.dailyTaskParentObj, false);
	}

	public void setNative()
	{
		NGUITools.SetActive(this.dailyTaskParentObj, false);
	}

	public void renovate()
	{
		// Play time is only counted when someone asks, so the tab asks before it draws.
		SO_DailyTask.instance.checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.PLAY_TIME);
		NGUITools.SetActive(this.dailyTaskParentObj, true);
		int receivedCount = 0;
		for (int i = 0; i < TASK_COUNT; i++)
		{
			this.showUnit(this.dailyTaskArray[i], DailyTaskCvsReader.instance.dailyTaskList[i], i);
			if (DocFileData.checkDailyTaskReceive(i))
			{
				receivedCount++;
			}
		}
		this.postUI();
		// The header counts awards taken, not tasks completed, so a finished but unclaimed task
		// does not raise it.
		UI_Prize.instance.commonDesSignLabel.text = "Daily task:[FFFF00]" + receivedCount + "[-]/" + TASK_COUNT;
		UI_Prize.instance.commonDesSignLeftLabel.text = string.Empty;
	}

	private void showUnit(AccomplishmentUnit unit, DailyTaskCvsReader.DailyTask task, int index)
	{
		unit.description.text = task.destribe;
		unit.dailyTaskSign.spriteName = All_Powerful_Func.getDailyTaskSignName(index);
		unit.dailyTaskSignBackground.spriteName = All_Powerful_Func.getDailyTaskBackName(1);
		unit.prizeStyle.spriteName = UI_Main.instance.getPrizeSpringName(task.awardIndex, task.awardType);
		unit.prizeCount.text = task.awardCount + string.Empty;
		bool isComplete = DocFileData.checkDailyTaskComplete(index);
		bool isReceived = DocFileData.checkDailyTaskReceive(index);
		// Slot 0 stores the second play began, not a count; it is shown in whole minutes.
		int progress = DocFileData.dailyTaskData[index];
		if (isComplete)
		{
			// A finished task shows exactly its goal, whatever value is stored.
			progress = task.typePara;
		}
		else if (index == 0)
		{
			// Example: play began at 100 s and the clock reads 400 s, so (400 - 100) / 60 gives 5;
			// a stored 0 means timing has not begun and shows 0.
			progress = progress == 0 ? 0 : (int)(Time.realtimeSinceStartup - progress) / 60;
		}
		unit.progressLabel.text = "[FFFF00]" + progress + "[-]/" + task.typePara;
		// Example: progress 3 of goal 5 gives 0.6; the Min keeps a count past the goal from
		// overfilling the bar.
		unit.pro = Mathf.Min((float)progress / task.typePara, 1f);
		// The width grows linearly with pro and with the NGUI horizontal scale; pro 0 gives width
		// 0.
		unit.progressSuface.width = (int)(236f * GunshipGameData.ngui_scale_vec.x / 1280f * unit.pro);
		NGUITools.SetActive(unit.takeOnce, false);
		NGUITools.SetActive(unit.takeLabel, false);
		// Only one background shows: the ready one for a completed, unclaimed slot, the other one
		// in every other case.
		NGUITools.SetActive(unit.backgroundNoReceived, !isComplete || isReceived);
		NGUITools.SetActive(unit.backgroundReadyReceived, isComplete && !isReceived);
		NGUITools.SetActive(unit.receive, isComplete && !isReceived);
		NGUITools.SetActive(unit.receiveLabel, isComplete && !isReceived);
		NGUITools.SetActive(unit.receivedSign, isReceived);
	}

	public void receiveDailyTask(int index, int fingerId)
	{
		// Both checks make the payout happen once per slot per day; a tap on an unfinished or
		// already-claimed slot does nothing.
		if (DocFileData.checkDailyTaskComplete(index) && !DocFileData.checkDailyTaskReceive(index))
		{
			DailyTaskCvsReader.DailyTask task = DailyTaskCvsReader.instance.dailyTaskList[index];
			UI_Main.instance.setAward(task.awardIndex, task.awardType, task.awardCount, false, fingerId);
			// The slot is marked received before the redraw, so renovate hides its button and
			// postUI sees it as taken.
			DocFileData.receiveDailyTask(index);
			this.renovate();
		}
	}

	/// <summary>
	/// True when any slot is complete but not yet received; postUI uses it for the hub's marker.
	/// </summary>
	public bool examineDailyTaskCanRecive()
	{
		for (int i = 0; i < TASK_COUNT; i++)
		{
			if (DocFileData.checkDailyTaskComplete(i) && !DocFileData.checkDailyTaskReceive(i))
			{
				return true;
			}
		}
		return false;
	}

	public void postUI()
	{
		NGUITools.SetActive(UI_Prize.instance.daily_can_recive, this.examineDailyTaskCanRecive());
	}
}
