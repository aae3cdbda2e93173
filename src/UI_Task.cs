/*
 * Drives the in-game task panel, turning the current mission's task list into on-screen text,
 * layout, tweens and an optional countdown. init sizes the background, picks the one visible time
 * label, resets the per-slot progress memory and then calls postTaskTxt for the first fill. For
 * every shown task, postTaskTxt strips the digit span from the description and setTaskStr appends
 * a "progress/target" suffix. setTaskStr also passes the count to getTaskChangeIndex, which plays
 * a scale tween on a label whose count changed. When a time limit exists, Update calls
 * checkLeftTime each frame while the game runs, counting from startTime as set by startTiming and
 * shifted by bringBack. Other code reaches this panel through the static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;

public class UI_Task : MonoBehaviour
{
    public SO_Controler controler;

    /// <summary>
    /// Index into taskTimeLabelArr of the single time label left active; init sets it to the last
    /// concurrent task's row, or to 0 when tasks are not concurrent.
    /// </summary>
    public int timeLabelIndex;

    [FormerlySerializedAs("missionLabelParent")]
    public GameObject taskLabelParentGo;

    [FormerlySerializedAs("missionDesLabel")]
    public UILabel[] taskDesLabelArr = new UILabel[3];

	[FormerlySerializedAs("missionTimeLabel")]
	public UILabel[] taskTimeLabelArr = new UILabel[3];

	[FormerlySerializedAs("isHaveLimitTime")]
	public bool isHaveLimitTime;

	/// <summary>
	/// Time.time at which the countdown started; remaining time is limitTime minus (Time.time -
	/// startTime).
	/// </summary>
	public float startTime = 0;

	[FormerlySerializedAs("baseMissionDes")]
	public string[] baseTaskDes = new string[3];

	[FormerlySerializedAs("missionDes")]
	public string[] taskDesArr = new string[3];

	[FormerlySerializedAs("missionMessageList")]
	public List<int> taskMessageList = new List<int>();

	[FormerlySerializedAs("animationMissionIndex")]
	public int animationTaskIndex = -1;

	[FormerlySerializedAs("missionBackground")]
	public UISprite taskBackground;

	public static UI_Task instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Entry animation: the alpha tween starts at once, position and scale tweens start after 1 s,
    /// and taskParentRelativeFalse runs at 5 s. With a time limit, the time label tween starts at
    /// 1.5 s. Invoke looks the methods up by name, so renaming any of them silently stops the step.
    /// </summary>
    public void animationTxt()
    {
        if(controler.so_mission.allTask.isMissionConcurrent)
        {
            taskParentAlpha();
            Invoke("taskParentRelative", 1.0f);
            Invoke("taskParentRelativeFalse", 5.0f);

            if (controler.so_mission.allTask.limitTime != 0)
            {
                // Parks the time label far below the panel so it stays out of view until
                // taskTimeEnter restarts its position tween.
                taskTimeLabelArr[timeLabelIndex].transform.localPosition = new Vector3(-10, -1000f, 0);
                Invoke("taskTimeEnter", 1.5f);
            }
        }
        else
        {
            taskParentAlpha();
            Invoke("taskParentRelative", 1.0f);
            Invoke("taskParentRelativeFalse", 5.0f);

            if (controler.so_mission.allTask.limitTime != 0)
            {
                taskTimeLabelArr[timeLabelIndex].transform.localPosition = new Vector3(-10, -1000f, 0);
                Invoke("taskTimeEnter", 1.5f);
            }
        }

    }

	/// <summary>
	/// Moves startTime forward by the span since UI_End.instance.diedTime, so that span does not
	/// count against the limit. Example: limit 60, startTime 10, death at 40 and resume at 55 give
	/// startTime 25; at 55, 30 s have elapsed and 30 s remain, as at death.
	/// </summary>
	public void bringBack()
	{
		if(isHaveLimitTime)
		{
			startTime += Time.time - UI_End.instance.diedTime;
		}

	}

	/// <summary>
	/// Only in teach mode, this adds the die-all progress to a die-target progress and starts the
	/// move-direction lesson once the sum reaches 2. countDieTarget is overwritten on each
	/// DIE_TARGET entry, so only the last one found counts. It runs at the end of every setTaskStr
	/// call.
	/// </summary>
	public void checkTaskTeach()
	{
		if(GunshipGameData.isTeach)
		{
			int countDie = 0;
			int countDieTarget = 0;
			for(int i = 0 ; i < controler.so_mission.allTask.missionType.Count; i++ )
			{

				if(controler.so_mission.allTask.missionType[i] == SO_Task.TASK_TYPE.DIE_ALL_NUMBER)
				{
					countDie = controler.so_mission.getSingleTaskProgress(controler.so_mission.dieAllTask);
				}
				else if(controler.so_mission.allTask.missionType[i] == SO_Task.TASK_TYPE.DIE_TARGET)
				{
					int listCount = controler.so_mission.getThisTaskToDieAimtTaskCount(i);
					countDieTarget = controler.so_mission.getSingleTaskProgress(controler.so_mission.dieAimTaskList[listCount]);
				}
			}

			if(countDie + countDieTarget >= 2)
			{
				SO_Teach.instance.moveDirTeachStart();
			}
		}

	}

	/// <summary>
	/// Shows task index in slot 0. Progress tracking in setTaskStr still uses index, so
	/// taskMessageList and the tween slot follow the task index, not slot 0.
	/// </summary>
	public void showNotConcurrentTask(int index , bool isStart)
	{
		taskDesLabelArr[0].gameObject.active= true;
		baseTaskDes[index] = controler.so_mission.allTask.missionDes[index];
		baseTaskDes[index] = fixBaseTaskDes(baseTaskDes[index]);
		setTaskStr(index , isStart);
		taskDesLabelArr[0].text = taskDesArr[index];
	}

	/// <summary>
	/// Removes everything from the first digit to the last digit, inclusive, so the live count can
	/// be appended instead. "Kill 10 enemies" becomes "Kill  enemies", and "Get 3 of 5 items"
	/// becomes "Get  items". A string with no digits, empty strings included, comes back unchanged.
	/// </summary>
	public string fixBaseTaskDes(string str)
	{
		int indexFirst = -1;
		int indexLast = -1;
		for(int i = 0 ; i < str.Length ; i++)
		{
			if(str[i] >= '0' && str[i] <= '9')
			{
				if(indexFirst == -1)
				{
					indexFirst = i;
				}

				// i only grows, so this always records the latest digit position.
				if(i > indexLast)
				{
					indexLast = i;
				}
			}
		}

		if(indexFirst != -1)
		{
			string str1 = str.Substring(0 , indexFirst);
			// The length runs str2 to the end of the string; when the last digit is the final
			// character, the length is 0 and str2 is empty.
			string str2 = str.Substring(indexLast + 1 , str.Length - 1 - indexLast);
			str = str1 + str2;
		}

		return str;
	}

	/// <summary>
	/// Records a changed count for slot index and plays that label's TweenScale when animation is
	/// allowed and this is not the initial fill. A change recorded while isStart is true leaves
	/// animationTaskIndex set, so the next non-start call on any slot tweens that recorded slot.
	/// </summary>
	public void getTaskChangeIndex(int index , int count , bool isStart)
	{
		// Plain inequality: any change in either direction marks the slot.
		if( taskMessageList[index] < count ||
		    taskMessageList[index] > count)
		{
			animationTaskIndex = index;
			taskMessageList[index] = count;
		}

		if(SO_MobileLayer.checkUIHaveAni() && animationTaskIndex != -1 && !isStart)
		{
			TweenScale ts = taskDesLabelArr[animationTaskIndex].GetComponent<TweenScale>();
			ts.enabled = true;
			ts.ResetToBeginning();
			animationTaskIndex = -1;
		}

	}

	/// <summary>
	/// Lays out the panel for the current mission; it must run before any setTaskStr call, because
	/// it fills the three taskMessageList entries that getTaskChangeIndex indexes. A limitTime of 1
	/// or less counts as no limit. The background is 40 high for a single row, 70 for two
	/// concurrent tasks and 100 for more.
	/// </summary>
	public void init()
	{
        if (controler.so_mission.allTask.limitTime <= 1) // 没有限制时间
        {
            for (int i = 0; i < 3; i++)
            {
                NGUITools.SetActiveSelf(taskTimeLabelArr[i].gameObject, false);
            }
            isHaveLimitTime = false;
            if (!controler.so_mission.allTask.isMissionConcurrent)             //不是并行
            {
                taskBackground.height = 40;
            }
            else if (controler.so_mission.allTask.missionType.Count == 1)     //是并行  有一个任务
            {
                taskBackground.height = 40;
            }
            else if (controler.so_mission.allTask.missionType.Count == 2)      //是并行  有2个任务
            {
                taskBackground.height = 70;
            }
            else
            {
                taskBackground.height = 100;
            }
        }
        else    //限制时间
        {
            if (controler.so_mission.allTask.isMissionConcurrent)
            {
                // With a limit, the countdown sits on the last task's row; three concurrent tasks
                // give index 2.
                timeLabelIndex = controler.so_mission.allTask.missionType.Count - 1;
            }
            else
            {
                timeLabelIndex = 0;
            }

            for (int i = 0; i < 3 ; i++ )
            {
                if(timeLabelIndex == i)
                {
                    NGUITools.SetActiveSelf(taskTimeLabelArr[i].gameObject, true);
                }
                else
                {
                    NGUITools.SetActiveSelf(taskTimeLabelArr[i].gameObject, false);
                }
            }

            if(!controler.so_mission.allTask.isMissionConcurrent)
            {
                taskBackground.height = 40;
            }
            else if(controler.so_mission.allTask.missionType.Count == 1)
            {
                taskBackground.height = 40;
            }
            else if(controler.so_mission.allTask.missionType.Count == 2)
            {
                taskBackground.height = 70;
            }
            else
            {
                taskBackground.height = 100;
            }

            isHaveLimitTime = true;
        }

        for (int i = 0; i < 3; i++)
        {
            // Hides every description slot; postTaskTxt shows again only the slots it fills.
            NGUITools.SetActive(taskDesLabelArr[i].gameObject, false);
        }

        // Background width grows with the longest description, measured in characters and clamped
        // to 14..22.
        int maxLength = 14;
        for (int i = 0; i < controler.so_mission.allTask.missionDes.Count; i++)
        {
            int strLength = controler.so_mission.allTask.missionDes[i].Length;
            bool isHaveNumber = false;
            for (int j = 0; j < controler.so_mission.allTask.missionDes[i].Length; j++)
            {
                if (controler.so_mission.allTask.missionDes[i][j] >= '0' && controler.so_mission.allTask.missionDes[i][j] <= '9')
                {
                    isHaveNumber = true;
                    break;
                }
            }

            // A description with no digit counts as two characters longer, so a 13-character
            // digit-free text measures 15.
            if (!isHaveNumber)
            {
                strLength += 2;
            }

            if (strLength > maxLength)
            {
                maxLength = strLength;
            }
        }

        if (maxLength <= 14)
        {
            maxLength = 14;
        }

        if (maxLength >= 22)
        {
            maxLength = 22;
        }

        // Maps the clamped length onto 0..1; for example, 18 gives 0.5, a width of 275 before the
        // 1280-based scaling, and 275 when ngui_scale_vec.x is 1280.
        float scaleDes = (maxLength - 14) / 8.0f;
        taskBackground.width = (int)((50f * scaleDes + 250f) * GunshipGameData.ngui_scale_vec.x / 1280f);

        // One zero entry per label slot, so slots 0..2 can be indexed and a count of 0 at start is
        // not a change.
        taskMessageList.Clear();
        taskMessageList.Add(0);
        taskMessageList.Add(0);
        taskMessageList.Add(0);

        animationTaskIndex = -1;
        // isStart true fills the labels without playing the change tween.
        postTaskTxt(true);
	}

	/// <summary>
	/// Called each frame by Update; the cast truncates, so a limit of 60 with 12.7 s elapsed shows
	/// 47. Whenever the value has reached 0 or below, taskToTime is called on that check.
	/// </summary>
	public void checkLeftTime()
	{
		if(isHaveLimitTime)
		{
			int leftTime = (int)(controler.so_mission.allTask.limitTime - (Time.time - startTime));
			taskTimeLabelArr[timeLabelIndex].text = "left time : " + leftTime + "S";

			if(leftTime <= 0)
			{
				controler.so_mission.taskToTime();
			}
		}

	}

    /// <summary>
    /// Enlarges the parent to 1.2 and restarts its alpha tween from the beginning.
    /// </summary>
    public void taskParentAlpha()
    {
        taskLabelParentGo.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        TweenAlpha ta = taskLabelParentGo.GetComponent<TweenAlpha>();
        ta.enabled = true;
        ta.ResetToBeginning();
    }

    /// <summary>
    /// Restarts the parent's position and scale tweens; animationTxt calls this 1 s after
    /// taskParentAlpha.
    /// </summary>
    public void taskParentRelative()
    {
        TweenPosition tp =  taskLabelParentGo.GetComponent<TweenPosition>();
        tp.enabled = true;
        tp.ResetToBeginning();

        TweenScale tsa =  taskLabelParentGo.GetComponent<TweenScale>();
        tsa.enabled = true;
        tsa.ResetToBeginning();

    }

    /// <summary>
    /// Scheduled by animationTxt at 5 s; the body is empty, so that call has no effect.
    /// </summary>
    public void taskParentRelativeFalse()
    {
    }

    /// <summary>
    /// Restarts the position tween of the visible time label, 1.5 s after animationTxt parked it
    /// off-screen.
    /// </summary>
    public void taskTimeEnter()
    {
        TweenPosition tp =  taskTimeLabelArr[timeLabelIndex].GetComponent<TweenPosition>();
        tp.enabled = true;
        tp.ResetToBeginning();
    }

	/// <summary>
	/// Concurrent missions fill one slot per description, so missionDes.Count must not exceed the
	/// three slots; otherwise only the current task is shown.
	/// </summary>
	public void postTaskTxt(bool isStart)
	{
		if(controler.so_mission.allTask.isMissionConcurrent)
		{
			for(int i = 0 ; i < controler.so_mission.allTask.missionDes.Count ; i++)
			{
				taskDesLabelArr[i].gameObject.active= true;
				baseTaskDes[i] = controler.so_mission.allTask.missionDes[i];
				baseTaskDes[i] = fixBaseTaskDes(baseTaskDes[i]);
				setTaskStr(i , isStart);
				taskDesLabelArr[i].text = taskDesArr[i];
			}
		}
		else
		{
			showNotConcurrentTask(controler.so_mission.allTask.nowMissionIndex , isStart);
		}
	}

    /// <summary>
    /// Builds "base:now/target" for task i, wrapped in [FFFF00]…[-] NGUI colour tags when the shown
    /// count equals the target. The count is then fed to getTaskChangeIndex.
    /// </summary>
    public void setTaskStr(int i , bool isStart)
    {

        if (controler.so_mission.allTask.missionType[i] == SO_Task.TASK_TYPE.COLLECT)
        {

            SO_Task.CollectTask colTask = controler.so_mission.collectTask;

            // Every pickup type below is formatted from taskAllData.coinCount against colTask.num.
            if (colTask.id == Picker.TYPE.coin)
            {
                if (controler.so_mission.taskAllData.coinCount == colTask.num)
                {
                    taskDesArr[i] = "[FFFF00]" + baseTaskDes[i] + ":" + controler.so_mission.taskAllData.coinCount + "/" + colTask.num + "[-]";
                }
                else
                {
                    taskDesArr[i] = baseTaskDes[i] + ":" + controler.so_mission.taskAllData.coinCount + "/" + colTask.num;
                }
                getTaskChangeIndex(i, controler.so_mission.taskAllData.coinCount, isStart);
            }
            else if (colTask.id == Picker.TYPE.oilBox)
            {
                if (controler.so_mission.taskAllData.coinCount == colTask.num)
                {
                    taskDesArr[i] = "[FFFF00]" + baseTaskDes[i] + ":" + controler.so_mission.taskAllData.coinCount + "/" + colTask.num + "[-]";
                }
                else
                {
                    taskDesArr[i] = baseTaskDes[i] + ":" + controler.so_mission.taskAllData.coinCount + "/" + colTask.num;
                }
                getTaskChangeIndex(i, controler.so_mission.taskAllData.coinCount, isStart);
            }
            else if (colTask.id == Picker.TYPE.message)
            {
                if (controler.so_mission.taskAllData.coinCount == colTask.num)
                {
                    taskDesArr[i] = "[FFFF00]" + baseTaskDes[i] + ":" + controler.so_mission.taskAllData.coinCount + "/" + colTask.num + "[-]";
                }
                else
                {
                    taskDesArr[i] = baseTaskDes[i] + ":" + controler.so_mission.taskAllData.coinCount + "/" + colTask.num;
                }
                getTaskChangeIndex(i, controler.so_mission.taskAllData.coinCount, isStart);
            }
            else if (colTask.id == Picker.TYPE.smallChip)
            {
                if (controler.so_mission.taskAllData.coinCount == colTask.num)
                {
                    taskDesArr[i] = "[FFFF00]" + baseTaskDes[i] + ":" + controler.so_mission.taskAllData.coinCount + "/" + colTask.num + "[-]";
                }
                else
                {
                    taskDesArr[i] = baseTaskDes[i] + ":" + controler.so_mission.taskAllData.coinCount + "/" + colTask.num;
                }
                getTaskChangeIndex(i, controler.so_mission.taskAllData.coinCount, isStart);
            }
        }
        else if (controler.so_mission.allTask.missionType[i] == SO_Task.TASK_TYPE.TARGET_PLACE)
        {
            // Maps the mission-wide index i to this task's entry in targetPlaceTaskList; the
            // target is the number of place ids.
            int listCount = controler.so_mission.getThisTaskToAimPlaceTaskCount(i);
            int needCount = controler.so_mission.targetPlaceTaskList[listCount].placeId.Count;
            int nowAchievement = controler.so_mission.getSingleTaskProgress(controler.so_mission.targetPlaceTaskList[listCount]);

            if (nowAchievement == needCount)
            {
                taskDesArr[i] = "[FFFF00]" + baseTaskDes[i] + ":" + nowAchievement + "/" + needCount + "[-]";
            }
            else
            {
                taskDesArr[i] = baseTaskDes[i] + ":" + nowAchievement + "/" + needCount;
            }
            getTaskChangeIndex(i, nowAchievement, isStart);
        }
        else if (controler.so_mission.allTask.missionType[i] == SO_Task.TASK_TYPE.DIE_ALL_NUMBER)
        {
            int nowAchievement = controler.so_mission.getSingleTaskProgress(controler.so_mission.dieAllTask);

            // Clamps any overshoot so it still shows as complete; with number 5 and progress 7,
            // the label reads 5/5 in yellow.
            if (nowAchievement >= controler.so_mission.dieAllTask.number)
            {
                nowAchievement = controler.so_mission.dieAllTask.number;
            }

            if (nowAchievement == controler.so_mission.dieAllTask.number)
            {
                taskDesArr[i] = "[FFFF00]" + baseTaskDes[i] + ":" + nowAchievement + "/" + controler.so_mission.dieAllTask.number + "[-]";
            }
            else
            {
                taskDesArr[i] = baseTaskDes[i] + ":" + nowAchievement + "/" + controler.so_mission.dieAllTask.number;
            }
            getTaskChangeIndex(i, nowAchievement, isStart);
        }
        else if (controler.so_mission.allTask.missionType[i] == SO_Task.TASK_TYPE.DIE_TARGET)
        {
            int listCount = controler.so_mission.getThisTaskToDieAimtTaskCount(i);
            int allCount = controler.so_mission.dieAimTaskList[listCount].number;
            int nowAchievement = controler.so_mission.getSingleTaskProgress(controler.so_mission.dieAimTaskList[listCount]);

            // Same clamp for the die-target entry mapped from i.
            if (allCount <= nowAchievement)
            {
                nowAchievement = allCount;
            }

            if (allCount == nowAchievement)
            {
                taskDesArr[i] = "[FFFF00]" + baseTaskDes[i] + ":" + nowAchievement + "/" + allCount + "[-]";
            }
            else
            {
                taskDesArr[i] = baseTaskDes[i] + ":" + nowAchievement + "/" + allCount;
            }
            getTaskChangeIndex(i, nowAchievement, isStart);
        }
        else if (controler.so_mission.allTask.missionType[i] == SO_Task.TASK_TYPE.PROTECT)
        {
            int allCount = controler.so_mission.protectAimTask.number;
            int nowAchievement = controler.so_mission.getSingleTaskProgress(controler.so_mission.protectAimTask);

            // Shows what remains rather than what is done: number 3 and progress 1 give "2/3".
            // getTaskChangeIndex still receives the raw progress.
            if (allCount == nowAchievement)
            {
                taskDesArr[i] = "[FFFF00]" + baseTaskDes[i] + ":" + 0 + "/" + allCount + "[-]";
            }
            else
            {
                taskDesArr[i] = baseTaskDes[i] + ":" + (allCount - nowAchievement) + "/" + allCount;
            }
            getTaskChangeIndex(i, nowAchievement, isStart);
        }
        else if (controler.so_mission.allTask.missionType[i] == SO_Task.TASK_TYPE.CONVOY_PROTECT_GROUNP)
        {
            int allCount = controler.so_mission.convoyGrounpTask.number;
            int nowAchievement = controler.so_mission.getSingleTaskProgress(controler.so_mission.convoyGrounpTask);

            // Friendly convoys count down like PROTECT; otherwise the progress counts up.
            if (SO_Task.instance.isFriendly)
            {
                if (allCount == nowAchievement)
                {
                    taskDesArr[i] = "[FFFF00]" + baseTaskDes[i] + ":" + 0 + "/" + allCount + "[-]";
                }
                else
                {
                    taskDesArr[i] = baseTaskDes[i] + ":" + (allCount - nowAchievement) + "/" + allCount;
                }
            }
            else
            {
                if (allCount == nowAchievement)
                {
                    taskDesArr[i] = "[FFFF00]" + baseTaskDes[i] + ":" + nowAchievement + "/" + allCount + "[-]";
                }
                else
                {
                    taskDesArr[i] = baseTaskDes[i] + ":" + nowAchievement + "/" + allCount;
                }
            }
            getTaskChangeIndex(i, nowAchievement, isStart);
        }

		checkTaskTeach();

    }

    /// <summary>
    /// Must run before the countdown is meaningful, since startTime otherwise keeps its old value
    /// or 0.
    /// </summary>
    public void startTiming()
    {
        if(isHaveLimitTime)
        {
            startTime = Time.time;
        }
    }

	/// <summary>
	/// Ticks the countdown only after the game has started, before it ends and while
	/// gameCompleteTask is 0.
	/// </summary>
	void Update()
	{
		if(!GunshipGameData.isGameEnd &&
		   GunshipGameData.gameCompleteTask == 0 &&
		   GunshipGameData.isGameStart )
		{
			checkLeftTime();
		}
	}
}
