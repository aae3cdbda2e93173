/*
 * Loads the pool-size table into a static list once per process and, on each init, points
 * AiCreateList at one of its rows. Awake makes the first instance the shared instance, and later
 * ones leave it unchanged. Each row becomes an AICreateDetail whose five lists hold one count per
 * sub-type, parsed from cells split on VERTICAL_SPERTATE_CHAR.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Enemy pool sizes per level: how many units of each sub-type the pool creates. The table is read
/// once; every init selects the row of the current level, or the first row.
/// </summary>
public class AI_ContainerCreatorCvsReader : MonoBehaviour
{
	public const string AI_CONTAINER_CREATOR_CVS_READER_PATH = "Table/AI_ContainerCreator";
	/// <summary>
	/// Column positions within a row, so each row must have at least six cells.
	/// </summary>
	private const int CREATE_LEVEL_INDEX = 0;
	private const int CREATE_PERSON = 1;
	private const int CREATE_PLANE = 2;
	private const int CREATE_TANK = 3;
	private const int CREATE_SHIP = 4;
	private const int CREATE_BUILDING = 5;
	public static AI_ContainerCreatorCvsReader instance;
	private static bool isHaveRead;
	private static List<AICreateDetail> aiCreateDetailList = new List<AICreateDetail>();
	public AICreateDetail AiCreateList;

	[Serializable]
	public class AICreateDetail
	{
		public int levelIndex;
		public List<int> personListCount = new List<int>();
		public List<int> planeListCount = new List<int>();
		public List<int> tankListCount = new List<int>();
		public List<int> shipListCount = new List<int>();
		public List<int> buildingListCount = new List<int>();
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
			List<List<string>> typeList=new List<List<string>>();
			All_Powerful_Func.readCvs(typeList,AI_CONTAINER_CREATOR_CVS_READER_PATH);
			for(int i=0;i<typeList.Count;i++)
			{
				AICreateDetail detail=new AICreateDetail();
				detail.levelIndex=All_Powerful_Func.parseStrToInt(typeList[i][CREATE_LEVEL_INDEX]);
				addCount(detail.personListCount,typeList[i][CREATE_PERSON]);
				addCount(detail.planeListCount,typeList[i][CREATE_PLANE]);
				addCount(detail.tankListCount,typeList[i][CREATE_TANK]);
				addCount(detail.shipListCount,typeList[i][CREATE_SHIP]);
				addCount(detail.buildingListCount,typeList[i][CREATE_BUILDING]);
				aiCreateDetailList.Add(detail);
			}
		}
		// The first row is read unconditionally, so the table needs at least one row; that row is
		// the default when none matches GunshipGameData.level.
		AiCreateList=aiCreateDetailList[0];
		// There is no break, so when several rows share the level index the last one wins.
		for(int i=0;i<aiCreateDetailList.Count;i++)
		{
			if(aiCreateDetailList[i].levelIndex==GunshipGameData.level)
			{
				AiCreateList=aiCreateDetailList[i];
			}
		}
	}

	private void addCount(List<int> list,string s)
	{
		// A cell with three values between separators, such as 2, 0 and 3, adds three counts in
		// that order.
		string[] arr=s.Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
		for(int i=0;i<arr.Length;i++)
		{
			list.Add(All_Powerful_Func.parseStrToInt(arr[i]));
		}
	}
}
