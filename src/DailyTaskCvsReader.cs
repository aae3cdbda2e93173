/*
 * Parses the daily task table into DailyTask records once and exposes them through a static
 * instance. Awake registers the first instance, and init fills dailyTaskList from the CSV rows.
 * The column constants map each row's cells to description, award and task fields, and integers
 * are cast to the task and prize enums.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;
using System;
public class DailyTaskCvsReader : MonoBehaviour 
{
    private const int DAILY_MISSION_DES = 0;
    private const int DAILY_MISSION_AWARD_TYPE = 1;
    private const int DAILY_MISSION_AWARD_COUNT = 2;
    private const int DAILY_MISSION_TYPE = 3;
    private const int DAILY_MISSION_TYPE_PARA = 4;
    public const string MISSION_DAILY_CVS_READER_PATH = "Table/DailyMission";
    public static DailyTaskCvsReader instance;
	[Serializable]
	public class DailyTask
	{
		public string destribe;
		public Task_TYPE type;
		public int typePara;
		public int awardIndex;
		public GlobalDefineData.Prize_TYPE awardType;
		public int awardCount;
	}
	public enum Task_TYPE{
		PLAY_TIME = 1,
		SUCCESS_IN_MISSION,
		LEVEL_UP_WEAPON,
		CHALLENGE_IN_BOSS,
		KILL_ENEMY,
		SUM_MISSION,
	}
	private List<List<string>> typeList=new List<List<string>>();
	[FormerlySerializedAs("dailyMissionList")]
	public List<DailyTask> dailyTaskList = new List<DailyTask>();
	/// <summary>
	/// Static, so the table is parsed at most once per run across all instances.
	/// </summary>
	private static bool isHaveRead;
	
	void Awake()
	{
		if(instance==null)
		{
			instance=this;
		}
	}
	/// <summary>
	/// Loads "Table/DailyMission_adjust" into typeList and builds one DailyTask per row. Every row
	/// must have at least five cells.
	/// </summary>
	public void init()
	{
		if(!isHaveRead)
		{
			isHaveRead=true;
			
			All_Powerful_Func.readCvs(typeList,"Table/DailyMission_adjust");
			
			for(int i=0;i<typeList.Count;i++)
			{
				DailyTask dailyTempTask=new DailyTask();
				dailyTempTask.destribe=typeList[i][DAILY_MISSION_DES];
				dailyTempTask.type=(Task_TYPE)(All_Powerful_Func.parseStrToInt(typeList[i][DAILY_MISSION_TYPE]));
				dailyTempTask.typePara=All_Powerful_Func.parseStrToInt(typeList[i][DAILY_MISSION_TYPE_PARA]);
				
				// Both awardIndex and awardType come from the award type column: a cell of 2 gives
				// awardIndex 2 and the Prize_TYPE whose value is 2.
				dailyTempTask.awardIndex=All_Powerful_Func.parseStrToInt(typeList[i][DAILY_MISSION_AWARD_TYPE]);
				dailyTempTask.awardType=(GlobalDefineData.Prize_TYPE)(All_Powerful_Func.parseStrToInt(typeList[i][DAILY_MISSION_AWARD_TYPE]));
				dailyTempTask.awardCount=All_Powerful_Func.parseStrToInt(typeList[i][DAILY_MISSION_AWARD_COUNT]);
				
				dailyTaskList.Add(dailyTempTask);	
			}
		}
    }
}
