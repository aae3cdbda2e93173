/*
 * Advances daily task progress stored in DocFileData when a game event of a given Task_TYPE
 * happens. A task is marked complete once it reaches its typePara target from DailyTaskCvsReader,
 * and a notice is then posted through UI_Notify. Each event type maps to a fixed slot in
 * dailyTaskData: 0 play time, 1 mission success, 2 weapon upgrade, 3 boss challenge, 4 and 5
 * kills, and 6 total completed. Completing any of slots 0 to 5 re-enters with SUM_MISSION to
 * refresh slot 6. Counting tasks go through commonCheckDailyTaskComplete, which increments, saves
 * and compares.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class SO_DailyTask : MonoBehaviour {
    [FormerlySerializedAs("dailyMissionUI")]
    public DailyTaskUI dailyTaskUI;
    public static SO_DailyTask instance;
    
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public UI_Main mainUI;
    
    public void checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE mission)
    {
        int taskIndex = (int)mission -1;
        if (mission == DailyTaskCvsReader.Task_TYPE.PLAY_TIME)
        {
            taskIndex = 0;
            if (!DocFileData.checkDailyTaskComplete(taskIndex))
            {
                // For play time, the slot stores a start stamp in whole seconds since launch
                // rather than a count, and zero means no stamp yet.
                if (DocFileData.dailyTaskData[taskIndex] == 0)
                {
                    DocFileData.dailyTaskData[taskIndex] = (int)Time.realtimeSinceStartup;
                    DocFileData.setDailyTaskData(taskIndex, DocFileData.dailyTaskData[taskIndex]);
                }
                else if (Time.realtimeSinceStartup < DocFileData.dailyTaskData[taskIndex])
                {
                    // A stored stamp later than the current clock cannot come from this run,
                    // because realtimeSinceStartup counts from launch, so timing restarts from
                    // now.
                    DocFileData.dailyTaskData[taskIndex] = (int)Time.realtimeSinceStartup;
                    DocFileData.setDailyTaskData(taskIndex, DocFileData.dailyTaskData[taskIndex]);
                }
                // typePara is in minutes here: with typePara 10, the task completes once 600
                // seconds have passed since the stamp.
                if (Time.realtimeSinceStartup - DocFileData.dailyTaskData[taskIndex] >= DailyTaskCvsReader.instance.dailyTaskList[taskIndex].typePara * 60)
                {
                    // Completion is saved before the SUM_MISSION refresh, so
                    // getDailyTaskCompleteCount already includes this task.
                    DocFileData.setDialyTaskComplete(taskIndex);
                    UI_Notify.instance.post(mission);


                    checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.SUM_MISSION);
                    // A panel is refreshed only when scene index 1 is loaded: the daily task panel
                    // in the award state, or the main panel in the main state.
                    if (Application.loadedLevel == 1)
                    {
                        if (mainUI.myState == UI_Main.STATE.award)
                        {
                            dailyTaskUI.postUI();
                        }
                        else if (mainUI.myState == UI_Main.STATE.main)
                        {
                            mainUI.postUI();
                        }
                    }
                }
            }
        }
        else if (mission == DailyTaskCvsReader.Task_TYPE.SUCCESS_IN_MISSION)
        {
            taskIndex = 1;
            if (commonCheckDailyTaskComplete(taskIndex))
            {
                UI_Notify.instance.post(mission);
                checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.SUM_MISSION);
            }
        }
        else if (mission == DailyTaskCvsReader.Task_TYPE.CHALLENGE_IN_BOSS)
        {
            taskIndex = 3;
            if (commonCheckDailyTaskComplete(taskIndex))
            {
                UI_Notify.instance.post(mission);
                checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.SUM_MISSION);
            }
        }
        else if (mission == DailyTaskCvsReader.Task_TYPE.LEVEL_UP_WEAPON)
        {
            taskIndex = 2;
            if (commonCheckDailyTaskComplete(taskIndex))
            {
                UI_Notify.instance.post(mission);
                checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.SUM_MISSION);
            }
        }
        else if (mission == DailyTaskCvsReader.Task_TYPE.KILL_ENEMY)
        {
            taskIndex = 4;
            if (commonCheckDailyTaskComplete(taskIndex))
            {
                UI_Notify.instance.post(mission);
                checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.SUM_MISSION);
            }
            // One kill advances both slot 4 and slot 5, each with its own target, and each can
            // post its own notice.
            taskIndex = 5;
            if (commonCheckDailyTaskComplete(taskIndex))
            {
                UI_Notify.instance.post(mission);
                checkDailyTaskComplete(DailyTaskCvsReader.Task_TYPE.SUM_MISSION);
            }
        }
        else if (mission == DailyTaskCvsReader.Task_TYPE.SUM_MISSION)
        {
            taskIndex = 6;
            // Slot 6 is overwritten with the current completed count rather than incremented; for
            // example, three completed tasks against a typePara of 3 complete it here.
            int tempCount = DocFileData.getDailyTaskCompleteCount();
            
            DocFileData.dailyTaskData[taskIndex] = tempCount;
            DocFileData.setDailyTaskData(taskIndex,DocFileData.dailyTaskData[taskIndex]);
            if (tempCount >= DailyTaskCvsReader.instance.dailyTaskList[taskIndex].typePara)
            {
                DocFileData.setDialyTaskComplete(taskIndex);
                UI_Notify.instance.post(mission);
            }
        }
    }
    public bool commonCheckDailyTaskComplete(int typeIndex)
    {
        // A task already complete is left untouched and returns false, so only the call that
        // reaches the target returns true. The increment is saved before the comparison.
        if (!DocFileData.checkDailyTaskComplete(typeIndex))
        {
            DocFileData.dailyTaskData[typeIndex]++;
            DocFileData.setDailyTaskData(typeIndex, DocFileData.dailyTaskData[typeIndex]);
            if (DocFileData.dailyTaskData[typeIndex] >= DailyTaskCvsReader.instance.dailyTaskList[typeIndex].typePara)
            {
                DocFileData.setDialyTaskComplete(typeIndex);
                return true;
            }
        }
        return false;
    }
}
