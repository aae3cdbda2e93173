/*
 * Places a marker on each child of a given transform and times how long a trigger object stays at
 * one, completing a target-place mission step once the stay reaches the task's time. Trigger
 * objects whose name contains "target" are matched through their grandparent, whose name is the
 * numeric place id. One of the check methods must run before reachAimPlace, because they set
 * tmpTask, whose time reachAimPlace reads. reachStartTime is shared state: zero means no stay is
 * in progress, and it is reset on exit, on completion and when the game ends.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization;

public class SO_AimPlace : MonoBehaviour
{
    [FormerlySerializedAs("targetBase")]
    public GameObject aimBase;

    public SO_Controler controler;

    public float reachStartTime;

    /// <summary>
    /// Seconds since reachStartTime, recomputed on every reachAimPlace call.
    /// </summary>
    private float reachStayTime;

    [FormerlySerializedAs("targetPlaceList")]
    public List<TargetAimPlace> aimPlaceList = new List<TargetAimPlace>();

    [FormerlySerializedAs("targetPlaceList")]
    private SO_Task.AimPlaceTask tmpTask;

    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static SO_AimPlace instance;

    private void Awake()
    {
        instance = this;
    }


    /// <summary>
    /// Exit only counts when an earlier check has already chosen a task and this place still
    /// matches one of that task's ids.
    /// </summary>
    public bool checkCanExitReachAimPlace(GameObject obj)
    {
        if (obj.name.Contains("target") && (tmpTask != null) && checkReachThisAimImpact(obj.transform.parent.parent))
        {
            return true;
        }
        return false;
    }

    public bool checkCanReachAimPlace(GameObject obj)
    {
        if (SO_Task.instance.allTask.isAllComplete != SO_Task.TASK_COMPLETE.DOING)
        {
            // Clearing tmpTask makes later exit checks fail until a mission is running again.
            tmpTask = null;
            return false;
        }


        if (obj.name.Contains("target") && checkReachThisAimImpact(obj.transform.parent.parent))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sequential missions check only the current one. Concurrent missions check each in-progress
    /// target-place mission. tmpTask keeps the last task looked at, even when the result is false.
    /// </summary>
    public bool checkReachThisAimImpact(Transform tran)
    {
        if (!SO_Task.instance.allTask.isMissionConcurrent)
        {
            if (SO_Task.instance.allTask.missionType[SO_Task.instance.allTask.nowMissionIndex] == SO_Task.TASK_TYPE.TARGET_PLACE)
            {
                int index = SO_Task.instance.getThisTaskToAimPlaceTaskCount(SO_Task.instance.allTask.nowMissionIndex);
                tmpTask = SO_Task.instance.targetPlaceTaskList[index];

                // The reached-list test runs inside the id loop, so a task with no ids never
                // reaches it. Example: tran "3", placeId [5,3], 3 not yet reached: k=0 fails, k=1
                // matches and returns true; if 3 was reached, k=0 returns false.
                for (int k = 0; k < tmpTask.placeId.Count; k++)
                {
                    for (int i = 0; i < SO_Task.instance.taskAllData.reachTargetPlaceList.Count; i++)
                    {
                        if (tran.name == SO_Task.instance.taskAllData.reachTargetPlaceList[i] + "")
                        {
                            return false;
                        }
                    }

                    int index2 = tmpTask.placeId[k];
                    if (tran.name == index2.ToString())
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            // The first in-progress mission that decides the result ends the search. An
            // already-reached place returns false without trying later missions.
            for (int j = 0; j < SO_Task.instance.allTask.missionType.Count; j++)
            {
                if (SO_Task.instance.allTask.missionIsComplete[j] == SO_Task.TASK_COMPLETE.DOING && SO_Task.instance.allTask.missionType[j] == SO_Task.TASK_TYPE.TARGET_PLACE)
                {
                    int index = SO_Task.instance.getThisTaskToAimPlaceTaskCount(j);
                    tmpTask = SO_Task.instance.targetPlaceTaskList[index];

                    for (int k = 0; k < tmpTask.placeId.Count; k++)
                    {
                        for (int i = 0; i < SO_Task.instance.taskAllData.reachTargetPlaceList.Count; i++)
                        {
                            if (tran.name == SO_Task.instance.taskAllData.reachTargetPlaceList[i] + "")
                            {
                                return false;
                            }
                        }

                        int index2 = tmpTask.placeId[k];
                        if (tran.name == index2.ToString())
                        {
                            return true;
                        }
                    }
                }
            }
        }


        return false;
    }

    public void exitAimPlace(GameObject obj)
    {
        UI_Play.instance.hideAimPlaceProgress();
        // Resetting the start time makes the next entry count from zero.
        reachStartTime = 0;

        for (int i = 0; i < aimPlaceList.Count; i++)
        {
            if (aimPlaceList[i].index.ToString() == obj.transform.parent.parent.name)
            {
                aimPlaceList[i].exit();
            }
        }

    }

    public void handleGuangzhu(GameObject obj)
    {

    }

    /// <summary>
    /// Child names are parsed as integers for the radar index, so they are expected to be numeric
    /// ids.
    /// </summary>
    public void init(Transform tran)
    {
        for (int i = 0; i < tran.childCount; i++)
        {
            GameObject tmp = Instantiate(aimBase) as GameObject;
            handleGuangzhu(tmp);
            tmp.transform.position = tran.GetChild(i).position;

            tmp.transform.parent = tran.GetChild(i);
            TargetAimPlace tarAimP = tmp.AddComponent<TargetAimPlace>();
            tarAimP.init();

            aimPlaceList.Add(tarAimP);

            tarAimP.initRadar(All_Powerful_Func.parseStrToInt(tran.GetChild(i).name), controler, tran.GetChild(i).gameObject);
        }

    }

    public void reachAimPlace(GameObject obj)
    {
        if (GunshipGameData.isGameEnd)
        {
            reachStartTime = 0;
        }
        else
        {
            // On the first call of a stay, record the start time and tell the matching markers
            // they were entered.
            if (reachStartTime == 0)
            {
                reachStartTime = Time.time;

                for (int i = 0; i < aimPlaceList.Count; i++)
                {
                    if (aimPlaceList[i].index.ToString() == obj.transform.parent.parent.name)
                    {
                        aimPlaceList[i].enter();
                    }
                }
            }

            reachStayTime = Time.time - reachStartTime;
            // Example: 1.5 s into a 3 s task gives a progress of 0.5.
            UI_Play.instance.updateTargetPlaceProgress(reachStayTime / tmpTask.time);

            if (reachStayTime >= 0.5f)
            {
                // After half a second, the tutorial step starts if no task progress is saved.
                if (!DocFileData.chechHaveTaskProgress())
                {
                    SO_Teach.instance.teachTaskProgressStart();
                }
            }

            if (reachStayTime >= tmpTask.time)
            {
                // Recording the id makes checkReachThisAimImpact reject this place from now on.
                controler.so_mission.taskAllData.reachTargetPlaceList.Add(All_Powerful_Func.parseStrToInt(obj.transform.parent.parent.name));
                for (int i = 0; i < aimPlaceList.Count; i++)
                {
                    if (aimPlaceList[i].index.ToString() == obj.transform.parent.parent.name)
                    {
                        aimPlaceList[i].over();
                    }
                }

                // Mission state is re-evaluated only after the place is recorded, so the check
                // sees it.
                controler.so_mission.checkTask();
                reachStartTime = 0;
                UI_Play.instance.hideAimPlaceProgress();
            }
        }

    }
}
