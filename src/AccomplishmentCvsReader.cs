/*
 * Loads the achievement table once per run and groups its rows by achievement type, so the rows of
 * type t sit at index t - 1 of accomTypeList. Awake publishes the first instance as the static
 * instance, and init must run before getAccomList reads the grouped lists. The read guard is
 * static while the lists belong to the instance, so once any instance has read the table, init on
 * another instance leaves that instance's lists empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class AccomplishmentCvsReader : MonoBehaviour
{
	/// <summary>
	/// Column positions within one table row; the award kind comes before the count, and the type
	/// and its parameter come last.
	/// </summary>
	private const int ACCOMPLISHMENT_DES = 0;
	private const int ACCOMPLISHMENT_AWARD_TYPE = 1;
	private const int ACCOMPLISHMENT_AWARD_COUNT = 2;
	private const int ACCOMPLISHMENT_TYPE = 3;
	private const int ACCOMPLISHMENT_TYPE_PARA = 4;
	public const string ACCOMPLISHMENT_CVS_READER_PATH = "Table/Achievement";
	public static AccomplishmentCvsReader instance;

	[System.Serializable]
	public class Accplishment
	{
		public string destribe;
		public ACCPLISHMENT_TYPE type;
		public int typePara;
		public int awardIndex;
		public GlobalDefineData.Prize_TYPE awardType;
		public int awardCount;
	}

	public enum ACCPLISHMENT_TYPE
	{
		PASS_MAP = 1,
		KILL_ENEMY,
		KILL_TANK,
		KILL_PLANE,
		KILL_SHIP,
		KILL_BUILDING,
		USE_RESUME_HEALTH,
		USE_RESUME_WEAPON,
		USE_SUPER_WEAPON,
		BUY_PLANE,
		KILL_BOSS,
		PLAY_GAME_DAY,
		WEAPON_LEVEL_UP_COUNT,
		WEAPON_LEVEL_UP_FULL,
	}

	private static bool isHaveRead;
	private List<List<string>> typeList = new List<List<string>>();
	private List<List<Accplishment>> accomTypeList = new List<List<Accplishment>>();

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void init()
	{
		if (!isHaveRead)
		{
			isHaveRead = true;
			All_Powerful_Func.readCvs(typeList, ACCOMPLISHMENT_CVS_READER_PATH);

			for (int i = 0; i < typeList.Count; i++)
			{
				Accplishment tmp = new Accplishment();
				tmp.destribe = typeList[i][ACCOMPLISHMENT_DES];
				// The type column holds the enum's numeric value, which starts at 1 for PASS_MAP.
				tmp.type = (ACCPLISHMENT_TYPE)All_Powerful_Func.parseStrToInt(typeList[i][ACCOMPLISHMENT_TYPE]);
				tmp.typePara = All_Powerful_Func.parseStrToInt(typeList[i][ACCOMPLISHMENT_TYPE_PARA]);
				// The award-kind column is kept as a raw index and also mapped to a prize kind,
				// since the UI needs both to pick a sprite.
				tmp.awardIndex = All_Powerful_Func.parseStrToInt(typeList[i][ACCOMPLISHMENT_AWARD_TYPE]);
				tmp.awardType = All_Powerful_Func.getPrizeType(tmp.awardIndex);
				tmp.awardCount = All_Powerful_Func.parseStrToInt(typeList[i][ACCOMPLISHMENT_AWARD_COUNT]);

				// Example: PASS_MAP (1) goes to index 0 and WEAPON_LEVEL_UP_FULL (14) to 13; if
				// the first row read has type 3, the loop adds empty lists at indexes 0, 1 and 2.
				int typeIndex = (int)tmp.type - 1;
				while (accomTypeList.Count <= typeIndex)
				{
					accomTypeList.Add(new List<Accplishment>());
				}
				accomTypeList[typeIndex].Add(tmp);
			}
		}
	}

	/// <summary>
	/// Stage rows of type typeIndex+1, in file order.
	/// </summary>
	public List<Accplishment> getAccomList(int typeIndex)
	{
		// A type with no rows below the highest type read gives an empty list; an index at or past
		// the count throws from the List indexer.
		return accomTypeList[typeIndex];
	}
}
