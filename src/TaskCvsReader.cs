/*
 * Parses the task table once per run into levelList, one LevelTask per row. Awake registers the
 * first instance as the shared one, and init reads the rows through All_Powerful_Func.readCvs. A
 * static flag makes every later init call, on any instance, return at once. Each row holds seven
 * level columns followed by repeating six-column task groups, and the award values of those groups
 * are gathered into an array parallel to the task list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TaskCvsReader : MonoBehaviour
{
	public const string TASK_CVS_READER_PATH = "Table/Task";
	private const int LEVEL_INDEX = 0;
	private const int LEVEL_LIMIT_TIME = 1;
	private const int LEVEL_CONCURRENT = 2;
	private const int LEVEL_DROP_COUNT_MIN = 3;
	private const int LEVEL_DROP_COUNT_MAX = 4;
	private const int LEVEL_DROP_INDEX = 5;
	private const int LEVEL_DROP_RATE = 6;
	private const int TASK_START = 7;
	private const int TASK_COLUMN_COUNT = 6;
	private const int TASK_TYPE = 0;
	private const int TASK_DES = 1;
	private const int TASK_PAR_ONE = 2;
	private const int TASK_PAR_TWO = 3;
	private const int TASK_PAR_THREE = 4;
	private const int TASK_AWARD = 5;
	public static TaskCvsReader instance;
	/// <summary>
	/// Static, so the table is parsed once per run whichever instance calls init; levelList is
	/// filled on the instance that made that call.
	/// </summary>
	private static bool isHaveRead;
	private List<List<string>> typeList = new List<List<string>>();
	public List<LevelTask> levelList = new List<LevelTask>();

	[Serializable]
	public class LevelTask
	{
		public int levelIndex;
		public float limitTime;
		public bool levelConcurrent;
		public List<TaskDetail> task = new List<TaskDetail>();
		/// <summary>
		/// Parallel to task: taskAward[k] is the award of task[k].
		/// </summary>
		public int[] taskAward;
		public int dropCountMin;
		public int dropCountMax;
		public int[] dropIndex;
		public int[] dropRate;
	}
	[Serializable]
	public class TaskDetail
	{
		public SO_Task.TASK_TYPE taskType;
		public string taskDes;
		public string parOne;
		public int parTwo;
		public int parThree;
	}

	void Awake()
	{
		if(instance==null)
		{
			instance=this;
		}
	}

	public void init()
	{
		if(!isHaveRead)
		{
			isHaveRead=true;
			All_Powerful_Func.readCvs(typeList,TASK_CVS_READER_PATH);
			for(int i=0;i<typeList.Count;i++)
			{
				List<string> row=typeList[i];
				LevelTask level=new LevelTask();
				level.levelIndex=All_Powerful_Func.parseStrToInt(row[LEVEL_INDEX]);
				level.limitTime=All_Powerful_Func.parseStrToFloat(row[LEVEL_LIMIT_TIME]);
				// Any nonzero value counts as true.
				level.levelConcurrent=All_Powerful_Func.parseStrToInt(row[LEVEL_CONCURRENT])!=0;
				level.dropCountMin=All_Powerful_Func.parseStrToInt(row[LEVEL_DROP_COUNT_MIN]);
				level.dropCountMax=All_Powerful_Func.parseStrToInt(row[LEVEL_DROP_COUNT_MAX]);
				level.dropIndex=parseIntArray(row[LEVEL_DROP_INDEX]);
				level.dropRate=parseIntArray(row[LEVEL_DROP_RATE]);
				// Each task takes six columns: type, description, parOne, parTwo, parThree, award.
				List<int> award=new List<int>();
				// Only whole groups are read: with 20 columns, j takes 7 and 13 (13+6=19<=20),
				// stops at 19 (25>20), and the leftover column 19 is ignored.
				for(int j=TASK_START;j+TASK_COLUMN_COUNT<=row.Count;j+=TASK_COLUMN_COUNT)
				{
					TaskDetail task=new TaskDetail();
					task.taskType=(SO_Task.TASK_TYPE)All_Powerful_Func.parseStrToInt(row[j+TASK_TYPE]);
					task.taskDes=row[j+TASK_DES];
					task.parOne=row[j+TASK_PAR_ONE];
					task.parTwo=All_Powerful_Func.parseStrToInt(row[j+TASK_PAR_TWO]);
					task.parThree=All_Powerful_Func.parseStrToInt(row[j+TASK_PAR_THREE]);
					level.task.Add(task);
					award.Add(All_Powerful_Func.parseStrToInt(row[j+TASK_AWARD]));
				}
				level.taskAward=award.ToArray();
				levelList.Add(level);
			}
		}
	}

	private int[] parseIntArray(string s)
	{
		// Splits on GlobalDefineData.VERTICAL_SPERTATE_CHAR, giving one int per piece; an empty
		// string yields a single piece, so a one-element array.
		string[] arr=s.Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
		int[] result=new int[arr.Length];
		for(int i=0;i<arr.Length;i++)
		{
			result[i]=All_Powerful_Func.parseStrToInt(arr[i]);
		}
		return result;
	}
}
