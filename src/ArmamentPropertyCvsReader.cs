/*
 * Builds the static weaponPropertyList of ArmamentProperty records from three tables and looks
 * records up by weapon number. init reads the weapon, fuse and cost tables into string grids. For
 * each weapon row i it merges row i of the weapon table, row i of the fuse table and cost rows i*7
 * to i*7+6, adds the saved level and clip from DocFileData, then runs setWeaponDamageData before
 * setLevelData. That order matters: damage values are first scaled to per-second figures, and only
 * then is the current damage picked and, at level 7, possibly doubled. A static flag makes the
 * reading happen once per run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArmamentPropertyCvsReader : MonoBehaviour 
{

	/// <summary>
	/// Set by the first instance to run Awake; later instances leave it unchanged.
	/// </summary>
	public static ArmamentPropertyCvsReader instance;
	//武器商店的
	private const int WEAPON_PROPERTY_GET_WAY 		= 0;
	private const int WEAPON_PROPERTY_INDEX 		= 0;	//武器编号
	private const int WEAPON_PROPERTY_PIC_INDEX		= 1;	//武器造型
	private const int WEAPON_PROPERTY_TYPE			= 2;	//穿透类型

	private const int WEAPON_PROPERTY_CAPACITY 		= 3;	//容量
	private const int WEAPON_PROPERTY_CLIP			= 4;	//弹夹总量
	private const int WEAPON_PROPERTY_DAMAGE_ORG	= 5;	//伤害
	private const int WEAPON_PROPERTY_DAMAGE_ONE	= 6;	//伤害
	private const int WEAPON_PROPERTY_DAMAGE_TWO	= 7;	//伤害
	private const int WEAPON_PROPERTY_DAMAGE_THREE	= 8;	//伤害
	private const int WEAPON_PROPERTY_DAMAGE_FOUR	= 9;	//伤害
	private const int WEAPON_PROPERTY_DAMAGE_FIVE	= 10;	//伤害
	private const int WEAPON_PROPERTY_DAMAGE_SIX	= 11;	//伤害
	private const int WEAPON_PROPERTY_DAMAGE_SEVEN	= 12;	//伤害

	/// <summary>
	/// Columns 13 to 19 are not in field order: special effect 13, interval 14, resume time 15,
	/// shot count 16, explosion range 17, speed 18, description 19, so each weapon row needs at
	/// least 20 cells.
	/// </summary>
	private const int WEAPON_PROPERTY_INTERVAL 		= 14;	//发射间隔
	private const int WEAPON_PROPERTY_SPECIAL_EFFECT 		= 13;	//渐变
	private const int WEAPON_PROPERTY_EXPLOSION_RANGE		= 17;	//爆炸范围
	private const int WEAPON_PROPERTY_RESUME_ALL_TIME		= 15;	//战后恢复全部的时间
	private const int WEAPON_PROPERTY_SPEED					= 18;	//飞行速度
	private const int WEAPON_PROPERTY_FRECOUNT				= 16;	//发射数量
	private const int WEAPON_PROPERTY_DES					= 19;	//武器描述

	public const string WEAPON_PROPERTY_COST_CVS_READER_PATH = "Table/weaponCost";
	/// <summary>
	/// Columns of the cost table, which holds seven consecutive rows per weapon, one per upgrade
	/// level.
	/// </summary>
	private const int WEAPON_PROPERTY_COST_SPEND	= 0;			//依次是spend,cost,piece
	private const int WEAPON_PROPERTY_COST_COUNT	= 1;			//碎片所需的种类数量
	private const int WEAPON_PROPERTY_COST_PIECE_ONE= 2;			//1级的碎片
	private const int WEAPON_PROPERTY_COST_PIECE_TWO= 3;			//2级的碎片
	private const int WEAPON_PROPERTY_COST_PIECE_THREE= 4;			//3级的碎片
	private const int WEAPON_PROPERTY_COST_PIECE_FOUR= 5;			//4级的碎片

	public const string WEAPON_PROPERTY_CVS_READER_PATH = "Table/weapon";

	/// <summary>
	/// Values read from fuse column 0 are cast straight to this enum: -1 free, 0 purchase, 1 piece.
	/// </summary>
	public enum GET_WAY_STATE
	{
		free	= -1,
		purchase,
		piece
	}
	//武器购买和升级的
	public const string WEAPON_PROPERTY_FUSE_CVS_READER_PATH = "Table/weapon_fuse";	
	/// <summary>
	/// Fuse table columns 1 to 9; column 0 is WEAPON_PROPERTY_GET_WAY.
	/// </summary>
	private const int WEAPON_PROPERTY_BUY_TYPE 		= 1;			//购买的种类
	private const int WEAPON_PROPERTY_BUY_COST 		= 2;			//购买的价格
	private const int WEAPON_PROPERTY_CLIP_COST 	= 3;			//购买clip的价格
	private const int WEAPON_PROPERTY_COMBINE_COUNT = 4;			//合成数量
	private const int WEAPON_PROPERTY_COMBINE_INDEX_ONE = 5;		//组合的武器的编号
	private const int WEAPON_PROPERTY_COMBINE_INDEX_TWO = 6;		//依次是武器编号
	private const int WEAPON_PROPERTY_COMBINE_INDEX_THREE = 7;
	private const int WEAPON_PROPERTY_COMBINE_INDEX_FOUR = 8;
	private const int WEAPON_PROPERTY_COMBINE_INDEX_FIVE = 9;
	
	/// <summary>
	/// Static, so the first init from any instance sets it and every later call does nothing, even
	/// on another instance whose string grids then stay empty.
	/// </summary>
	private static bool isHaveRead = false;

	/// <summary>
	/// Raw cells of the three tables, one inner list per row, filled by init.
	/// </summary>
	public List<List<string>> weaponStrList = new List<List<string>>();
	public List<List<string>> weaponFuseList = new List<List<string>>();
	public List<List<string>> weaponCostList = new List<List<string>>();

	/// <summary>
	/// Static and shared by every instance; init appends records in row order, so arrayIndex
	/// matches list position as long as init is the only writer.
	/// </summary>
	public static List<ArmamentProperty> weaponPropertyList = new List<ArmamentProperty>();//实际的bullet属性

	/// <summary>
	/// One weapon's merged data: fields from the weapon table, shop fields from the fuse table,
	/// per-level upgrade costs from the cost table, and level and nowClip from DocFileData.
	/// </summary>
	[System.Serializable]
	public class ArmamentProperty
	{
		//商店数据需要
		public int arrayIndex;							//在cvs存储的位置
		public int weaponIndex;							//武器编号
		public string weaponDes;

		//所有的都需要
		public string picStr;							//造型：shaleng 
		public Armament.TYPE type;						//种类
		public int capacityCount;						//容量
		public int clip;								//弹夹总量
		public int nowClip;								//当前弹夹总量
		public int damage;								//伤害
		public int damageOrign;							//原始伤害
		public int specialEffect;						//特效
		public float intervalTime;						//发射间隔
		public int explosionRange;						//爆炸范围
		public int resumeAllTime;						//战后恢复的时间
		public float speed;								//飞行速度
		public int freCount;							//发射数量
		public int level;								//等级
		/// <summary>
		/// Damage for levels 1 to 7; level n reads index n-1.
		/// </summary>
		public int[] damageLevelUp			= new int[7];				//等级后的伤害
		//商店数据需要
		public ArmamentPropertyCvsReader.GET_WAY_STATE getWay;//获得方式0自购1碎片合成
		public GlobalDefineData.Prize_TYPE buyType;		//购买种类
		public int buyCost;								//购买价格
		public int clipCost;							//fill的价格
		public int combineCount;						//合成数量
		/// <summary>
		/// Up to five weapon numbers from fuse columns 5 to 9; combineCount is read separately and
		/// does not limit how many are filled.
		/// </summary>
		public int[] combineIndex			= new int[5];				//合成的组成的武器的编号
		
		//升级购买碎片
		public int[] levelUpCost = new int[7];						//升级价格
		/// <summary>
		/// For upgrade level c, levelUpCostPieceIndex[c,0..3] holds up to four piece ids from cost
		/// columns 2 to 5, and levelUpCostPieceCount[c] is the count column read beside them.
		/// </summary>
		public int[] levelUpCostPieceCount = new int[7];				//碎片所需的种类数量
		public int[,] levelUpCostPieceIndex = new int[7,4];			//碎片的编号

	}


	
	/// <summary>
	/// Maps the weapon table's type code to Armament.TYPE; the codes are not in enum order (2
	/// ballistic, 3 target, 4 rocket) and any other value gives nothing.
	/// </summary>
	private Armament.TYPE assignWeaponType(int index)
	{
		if(index == 0)
		{
			return Armament.TYPE.bullet;
		}
		else if(index == 1)
		{
			return Armament.TYPE.missile;
		}
		else if(index == 4)
		{
			return Armament.TYPE.rocket;
		}
		else if(index == 3)
		{
			return Armament.TYPE.targetMissile;
		}
		else if(index == 2)
		{
			return Armament.TYPE.ballisticMissile;
		}
		return Armament.TYPE.nothing;
	}

	private void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}
	
	//根据编号和样式返回具体的武器种类和图片，只需要知道图片就可以
	private string getWeaponPicStr(Armament.TYPE type,int index)//index代表索引值，0-7武器和 8-15造型 16-23穿透
	{
		// The sprite name is chosen by type alone; rocket and every unmatched type, including
		// nothing, fall through to the last name.
		if(type == Armament.TYPE.bullet)
		{
			return "jiqiang";
		}
		else if(type == Armament.TYPE.missile)
		{
			return "feidan1";
		}
		else if(type == Armament.TYPE.ballisticMissile)
		{
			return "feidan2";
		}
		else if(type == Armament.TYPE.targetMissile)
		{
			return "feidan3";
		}
		else
		{
			return "huojiandan";
		}
	}
	/// <summary>
	/// Linear search for the first record whose weaponIndex equals index; returns null when none
	/// matches, including before init has run.
	/// </summary>
	public ArmamentProperty getWeaponProperty(int index)
	{
		for(int i=0 ; i<weaponPropertyList.Count ; i++)
		{
			if(weaponPropertyList[i].weaponIndex == index)
			{
				return weaponPropertyList[i];
			}
		}
		return null;
	
	}

	public void init()
	{
		if(!isHaveRead)
		{
			isHaveRead = true;
			// Reads the _noclip tables named here rather than the public path constants above.
			All_Powerful_Func.readCvs(weaponStrList, "Table/weapon_noclip");
			All_Powerful_Func.readCvs(weaponFuseList, "Table/weapon_fuse_noclip");
			All_Powerful_Func.readCvs(weaponCostList, "Table/weaponCost_noclip");
			// Rows are matched by position across tables, so the fuse table needs at least as many
			// rows as the weapon table and the cost table seven times as many; a shorter table
			// makes the List indexer throw ArgumentOutOfRangeException.
			for(int i = 0 ; i < weaponStrList.Count ; i++)
			{
				ArmamentProperty bulletPro =new ArmamentProperty();//实际的bullet属性 临时的
				bulletPro.arrayIndex = i;
				bulletPro.weaponIndex = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_INDEX]);
				bulletPro.weaponDes = weaponStrList[i][WEAPON_PROPERTY_DES];
				bulletPro.type = assignWeaponType(All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_TYPE]));
				bulletPro.picStr = getWeaponPicStr(bulletPro.type,All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_PIC_INDEX]));
				bulletPro.capacityCount = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_CAPACITY]);
				bulletPro.clip = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_CLIP]);
				bulletPro.damageOrign = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_DAMAGE_ORG]);

				bulletPro.damageLevelUp[0] = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_DAMAGE_ONE]);
				bulletPro.damageLevelUp[1] = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_DAMAGE_TWO]);
				bulletPro.damageLevelUp[2] = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_DAMAGE_THREE]);
				bulletPro.damageLevelUp[3] = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_DAMAGE_FOUR]);
				bulletPro.damageLevelUp[4] = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_DAMAGE_FIVE]);
				bulletPro.damageLevelUp[5] = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_DAMAGE_SIX]);
				bulletPro.damageLevelUp[6] = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_DAMAGE_SEVEN]);
				bulletPro.intervalTime = All_Powerful_Func.parseStrToFloat(weaponStrList[i][WEAPON_PROPERTY_INTERVAL]);

				bulletPro.specialEffect = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_SPECIAL_EFFECT]);
				bulletPro.explosionRange = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_EXPLOSION_RANGE]);

				bulletPro.resumeAllTime = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_RESUME_ALL_TIME]);

				bulletPro.speed = All_Powerful_Func.parseStrToFloat(weaponStrList[i][WEAPON_PROPERTY_SPEED]);

				bulletPro.freCount = All_Powerful_Func.parseStrToInt(weaponStrList[i][WEAPON_PROPERTY_FRECOUNT]);


				bulletPro.getWay		  = (ArmamentPropertyCvsReader.GET_WAY_STATE)All_Powerful_Func.parseStrToInt(weaponFuseList[i][WEAPON_PROPERTY_GET_WAY]);
				bulletPro.buyType		  = All_Powerful_Func.getPrizeType(All_Powerful_Func.parseStrToInt(weaponFuseList[i][WEAPON_PROPERTY_BUY_TYPE]));
				bulletPro.buyCost	 	  = All_Powerful_Func.parseStrToInt(weaponFuseList[i][WEAPON_PROPERTY_BUY_COST]);
				bulletPro.clipCost		  = All_Powerful_Func.parseStrToInt(weaponFuseList[i][WEAPON_PROPERTY_CLIP_COST]);
				bulletPro.combineCount	  = All_Powerful_Func.parseStrToInt(weaponFuseList[i][WEAPON_PROPERTY_COMBINE_COUNT]);
				bulletPro.combineIndex[0] = All_Powerful_Func.parseStrToInt(weaponFuseList[i][WEAPON_PROPERTY_COMBINE_INDEX_ONE]);
				bulletPro.combineIndex[1] = All_Powerful_Func.parseStrToInt(weaponFuseList[i][WEAPON_PROPERTY_COMBINE_INDEX_TWO]);
				bulletPro.combineIndex[2] = All_Powerful_Func.parseStrToInt(weaponFuseList[i][WEAPON_PROPERTY_COMBINE_INDEX_THREE]);
				bulletPro.combineIndex[3] = All_Powerful_Func.parseStrToInt(weaponFuseList[i][WEAPON_PROPERTY_COMBINE_INDEX_FOUR]);
				bulletPro.combineIndex[4] = All_Powerful_Func.parseStrToInt(weaponFuseList[i][WEAPON_PROPERTY_COMBINE_INDEX_FIVE]);
				for(int c = 0 ; c < 7 ; c++)
				{
					// Cost row for weapon row i at level c is i*7+c; for example weapon row 2 at c
					// = 3 reads cost row 17.
					bulletPro.levelUpCost[c] 		= All_Powerful_Func.parseStrToInt(weaponCostList[i*7+c][WEAPON_PROPERTY_COST_SPEND]);
					bulletPro.levelUpCostPieceCount[c]=All_Powerful_Func.parseStrToInt(weaponCostList[i*7+c][WEAPON_PROPERTY_COST_COUNT]);
					bulletPro.levelUpCostPieceIndex[c,0]=All_Powerful_Func.parseStrToInt(weaponCostList[i*7+c][WEAPON_PROPERTY_COST_PIECE_ONE]);
					bulletPro.levelUpCostPieceIndex[c,1]=All_Powerful_Func.parseStrToInt(weaponCostList[i*7+c][WEAPON_PROPERTY_COST_PIECE_TWO]);
					bulletPro.levelUpCostPieceIndex[c,2]=All_Powerful_Func.parseStrToInt(weaponCostList[i*7+c][WEAPON_PROPERTY_COST_PIECE_THREE]);
					bulletPro.levelUpCostPieceIndex[c,3]=All_Powerful_Func.parseStrToInt(weaponCostList[i*7+c][WEAPON_PROPERTY_COST_PIECE_FOUR]);
				}
				// Rows below 8 with a weapon number under 100 take their level from
				// DocFileData.planeHealthLevel, all others from weaponTypeLevel; both are indexed
				// by row i, not by weapon number.
				if(bulletPro.weaponIndex < 100 && i < 8)
				{
					bulletPro.level = DocFileData.planeHealthLevel[i];
				}
				else
				{
					bulletPro.level = DocFileData.weaponTypeLevel[i];
				}

				// The saved clip count is indexed by row i as well; setLevelData may overwrite it
				// with -1.
				bulletPro.nowClip = 	DocFileData.weaponTypeNowClip[i];


				// Must come before setLevelData, which copies one of the scaled values into
				// damage.
				setWeaponDamageData(bulletPro);//将实际的伤害转换成每秒的伤害
				setLevelData(bulletPro);

				weaponPropertyList.Add(bulletPro);//加入List
			}
		}
	}

	/// <summary>
	/// Sets damage from level: -1 and 0 use damageOrign, 1 to 7 use damageLevelUp[level-1]. Levels
	/// below -1 leave damage unchanged, and a level above 7 is past the end of the seven-entry
	/// array.
	/// </summary>
	public void setLevelData(ArmamentProperty property)//设置扩展版的当前武器数据
	{
		switch(property.level)
		{
			case -1:
			case 0:
				property.damage = property.damageOrign;
				break;
			default:
				if(property.level >= 1)
				{
					property.damage = property.damageLevelUp[property.level-1];
					// At level 7, specialEffect -1 makes the clip unlimited (-1) and saves that
					// through DocFileData.setWeaponAddClip, while specialEffect 1 doubles the
					// level-7 damage, e.g. 60 becomes 120.
					if(property.level == 7)//满级的时候如果是无限弹药，那么
					{
						if(property.specialEffect == -1)
						{
							property.clip = -1;
							property.nowClip = -1;
							DocFileData.setWeaponAddClip(property.arrayIndex,property.nowClip);
						}
						else if(property.specialEffect == 1)
						{
							property.damage *= 2;
						}
					}
				}
			break;
		}
	}

	/// <summary>
	/// Only bullet and missile types are rescaled: every damage value is multiplied by shots per
	/// second rounded to an int.
	/// </summary>
	public void setWeaponDamageData(ArmamentProperty property)
	{
		if(property.type == Armament.TYPE.bullet||property.type == Armament.TYPE.missile)//如果子弹不改变,数据加上快速动漫执行1s与1.2S的关系
		{
			//子弹的伤害加上快速动漫的时间
			int realTimes =  Mathf.RoundToInt(1f/property.intervalTime);//取整数
		
			// Example: interval 0.3 gives 1/0.3 = 3.33, rounded to 3, so damage 10 becomes 30;
			// interval 0.4 gives 2.5, which RoundToInt rounds to the even 2, and any interval
			// above 2 seconds rounds to 0 and zeroes all damage.
			property.damageOrign = property.damageOrign * realTimes;
			
			for(int i = 0 ; i < 7 ; i++)
			{
				property.damageLevelUp[i] =  property.damageLevelUp[i] * realTimes ;
			}
		}
	}
}
