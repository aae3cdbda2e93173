/*
 * Builds the list of unit types that getTypeDetail searches by id. init reads the style table once
 * and turns each row into a TypeDetail. It then appends one TypeDetail per boss taken from
 * BossOfEnemyCvsReader.instance, so that reader's init must already have filled its list. The
 * read-once flag is static while typeList and typeDetailList belong to the instance, so only the
 * instance whose init runs first holds the types. Awake makes the first instance the shared one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Unit types: the rows of the style table, followed by one entry per boss of BossOfEnemyCvsReader,
/// which must be read first.
/// </summary>
public class AI_StyleCvsReader : MonoBehaviour
{
	public const string AI_STYLE_CVS_READER_PATH = "Table/AI_Style";
	/// <summary>
	/// Column positions 0 to 15 within a row; every row must have at least sixteen cells, since
	/// each is read by index.
	/// </summary>
	private const int TYPE_INDEX = 0;
	private const int TYPE_MODEL_STR = 1;
	private const int TYPE_ATTACK_INTERVAL = 2;
	private const int TYPE_FIRE_RATE = 3;
	private const int TYPE_FIRE_TARGET_RATE = 4;
	private const int TYPE_HEALTH = 5;
	private const int TYPE_ATTACK = 6;
	private const int TYPE_ATTACK_RANGE = 7;
	private const int TYPE_WEAPON_INDEX = 8;
	private const int TYPE_WEAPON_SPEED = 9;
	private const int TYPE_ALL_ROW_COUNT = 10;
	private const int TYPE_EVERY_ROW_COUNT = 11;
	private const int TYPE_ROW_INTERVAL_TIME = 12;
	private const int TYPE_AWARD = 13;
	private const int TYPE_DROP_PICK_UP_INDEX = 14;
	private const int TYPE_DROP_PICK_UP_RATE = 15;
	public static AI_StyleCvsReader instance;
	private static bool isHaveRead;
	private List<List<string>> typeList = new List<List<string>>();
	public List<TypeDetail> typeDetailList = new List<TypeDetail>();

	[Serializable]
	public class TypeDetail
	{
		public int index;
		public string modelStr;
		public float attackInterval;
		public float fireRate;
		public float fireTargetRate;
		public float health;
		public bool isBoss;
		public BossOfEnemyCvsReader.BossDetail bossDetail;
		public float attack;
		public float attackRange;
		public int weaponIndex;
		public float weaponSpeed;
		public int allRowCount;
		public int everyRowCount;
		public float rowIntervalTime;
		public int award;
		public int dropPickUpIndex;
		public float dropPickUpRate;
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
			// readCvs fills typeList with one list of cell strings per row, which the loop below
			// converts in order.
			All_Powerful_Func.readCvs(typeList,AI_STYLE_CVS_READER_PATH);
			for(int i=0;i<typeList.Count;i++)
			{
				TypeDetail type=new TypeDetail();
				type.index=All_Powerful_Func.parseStrToInt(typeList[i][TYPE_INDEX]);
				type.modelStr=typeList[i][TYPE_MODEL_STR];
				type.attackInterval=All_Powerful_Func.parseStrToFloat(typeList[i][TYPE_ATTACK_INTERVAL]);
				type.fireRate=All_Powerful_Func.parseStrToFloat(typeList[i][TYPE_FIRE_RATE]);
				type.fireTargetRate=All_Powerful_Func.parseStrToFloat(typeList[i][TYPE_FIRE_TARGET_RATE]);
				type.health=All_Powerful_Func.parseStrToFloat(typeList[i][TYPE_HEALTH]);
				type.attack=All_Powerful_Func.parseStrToFloat(typeList[i][TYPE_ATTACK]);
				type.attackRange=All_Powerful_Func.parseStrToFloat(typeList[i][TYPE_ATTACK_RANGE]);
				type.weaponIndex=All_Powerful_Func.parseStrToInt(typeList[i][TYPE_WEAPON_INDEX]);
				type.weaponSpeed=All_Powerful_Func.parseStrToFloat(typeList[i][TYPE_WEAPON_SPEED]);
				type.allRowCount=All_Powerful_Func.parseStrToInt(typeList[i][TYPE_ALL_ROW_COUNT]);
				type.everyRowCount=All_Powerful_Func.parseStrToInt(typeList[i][TYPE_EVERY_ROW_COUNT]);
				type.rowIntervalTime=All_Powerful_Func.parseStrToFloat(typeList[i][TYPE_ROW_INTERVAL_TIME]);
				type.award=All_Powerful_Func.parseStrToInt(typeList[i][TYPE_AWARD]);
				type.dropPickUpIndex=All_Powerful_Func.parseStrToInt(typeList[i][TYPE_DROP_PICK_UP_INDEX]);
				type.dropPickUpRate=All_Powerful_Func.parseStrToFloat(typeList[i][TYPE_DROP_PICK_UP_RATE]);
				typeDetailList.Add(type);
			}
			// A boss is a unit type whose id is its index in the boss table.
			List<BossOfEnemyCvsReader.BossDetail> bossList=BossOfEnemyCvsReader.instance.bossDetailList;
			for(int i=0;i<bossList.Count;i++)
			{
				// Only the id, model, attack interval, fire rates, health and award are copied;
				// attack, range, weapon, row and drop fields stay at zero, and the full boss data
				// stays reachable through bossDetail.
				TypeDetail type=new TypeDetail();
				type.index=bossList[i].index;
				type.modelStr=bossList[i].modelStr;
				type.attackInterval=bossList[i].attackInterval;
				type.fireRate=bossList[i].fireRate;
				type.fireTargetRate=bossList[i].fireTargetRate;
				type.health=bossList[i].health;
				type.award=bossList[i].award;
				type.isBoss=true;
				type.bossDetail=bossList[i];
				typeDetailList.Add(type);
			}
		}
	}

	/// <summary>
	/// An unknown id falls back to the first type.
	/// </summary>
	public TypeDetail getTypeDetail(int index)
	{
		// Linear search that returns the first match; table rows come before bosses, so a boss
		// whose id equals a table row's id is never returned.
		for(int i=0;i<typeDetailList.Count;i++)
		{
			if(typeDetailList[i].index==index)
			{
				return typeDetailList[i];
			}
		}
		// The list needs at least one type, or this access fails.
		return typeDetailList[0];
	}

	public string getModelName(string index)
	{
		// The id arrives as a string and is parsed with parseStrToInt before the lookup, so it
		// takes the same fallback as getTypeDetail.
		return getTypeDetail(All_Powerful_Func.parseStrToInt(index)).modelStr;
	}
}
