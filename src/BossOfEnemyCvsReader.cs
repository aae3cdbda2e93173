/*
 * Loads the boss and skill tables once and turns each row into typed detail objects, which other
 * code reaches through the static instance. init parses the skill table into weaponDetailList
 * first. Each boss row names up to four weapons by index and resolves them through getWeaponDetail
 * against that list. Column positions come from the constants, and a static flag stops later init
 * calls from reading again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BossOfEnemyCvsReader : MonoBehaviour
{
	public const string BOSS_CVS_READER_PATH = "Table/boss";
    public const string SKILL_CVS_READER_PATH = "Table/skill";
    /// <summary>
    /// Column positions within each skill table row.
    /// </summary>
    private const int WEAPON_INDEX = 0;
    private const int WEAPON_TYPE = 1;
    private const int WEAPON_ATTACK_RANGE = 2;
    private const int WEAPON_SPEED = 3;
    private const int WEAPON_ALL_ROW_COUNT = 4;
    private const int WEAPON_EVERY_ROW_COUNT = 5;
    private const int WEAPON_ROW_INTERVAL_TIME = 6;

    /// <summary>
    /// Column positions within each boss row. The ONE to FOUR groups fill slots 0 to 3 of the
    /// matching BossDetail arrays.
    /// </summary>
    private const int BOSS_INDEX = 0;
    private const int BOSS_MODEL_STR = 1;
    private const int BOSS_FIRE_RATE = 3;
    private const int BOSS_FIRE_TARGET_RATE = 4;
    private const int BOSS_HEALTH = 5;
    private const int BOSS_ATTACK_COUNT_ONE = 6;
    private const int BOSS_ATTACK_COUNT_TWO = 7;
    private const int BOSS_ATTACK_COUNT_THREE = 8;
    private const int BOSS_ATTACK_COUNT_FOUR = 9;
    private const int BOSS_WEAPON_INDEX_ONE = 10;
    private const int BOSS_WEAPON_INDEX_TWO = 11;
    private const int BOSS_WEAPON_INDEX_THREE = 12;
    private const int BOSS_WEAPON_INDEX_FOUR = 13;
    private const int BOSS_HEALTH_STAGE_ONE = 14;
    private const int BOSS_HEALTH_STAGE_TWO = 15;
    private const int BOSS_HEALTH_STAGE_THREE = 16;
    private const int BOSS_HEALTH_STAGE_FOUR = 17;
    private const int BOSS_TIME_STAGE_ONE = 18;
    private const int BOSS_TIME_STAGE_TWO = 19;
    private const int BOSS_TIME_STAGE_THREE = 20;
    private const int BOSS_TIME_STAGE_FOUR = 21;
    private const int BOSS_SHOOT_STR_ONE = 22;
    private const int BOSS_SHOOT_STR_TWO = 23;
    private const int BOSS_SHOOT_STR_THREE = 24;
    private const int BOSS_SHOOT_STR_FOUR = 25;
    private const int BOSS_AWARD = 26;

    /// <summary>
    /// Column 2 of a boss row, between the model string and the fire rate columns.
    /// </summary>
    private const int BOSS_ATTACK_INTERVAL = 2;

    public static BossOfEnemyCvsReader instance;
    /// <summary>
    /// Static, so it is shared across all instances. Only the first init call reads the tables;
    /// later calls on any instance return at once and leave that instance's lists as they were.
    /// </summary>
    private static bool isHaveRead;
    private List<List<string>> bossList = new List<List<string>>();
    private List<List<string>> skillList = new List<List<string>>();

    public List<WeaponDetail> weaponDetailList = new List<WeaponDetail>();
    public List<BossDetail> bossDetailList = new List<BossDetail>();

    /// <summary>
    /// //单例
    /// </summary>
    void Awake()
    {
        // Unity's bool conversion is also false for a destroyed object, so a new component takes
        // the slot after the old one is destroyed. Otherwise the first component to wake keeps it.
        if (!instance)
        {
            instance = this;
        }
    }

    /// <summary>
    /// 获取已读武器细节
    /// </summary>
    /// <returns>The weapon detail.</returns>
    /// <param name="index">Index.</param>
    public WeaponDetail getWeaponDetail(int index) 
    {
        // The loop bound is skillList.Count because init adds exactly one WeaponDetail per skill
        // row, which keeps the two lists the same length.
        for (int i = 0; i < skillList.Count; i++)
        {
            if (weaponDetailList[i].weaponIndex == index)
            {
                return weaponDetailList[i];
            }
        }
        // An unknown index falls back to the first weapon. If no weapons are loaded, this indexing
        // throws.
        return weaponDetailList[0];
    }

    /// <summary>
    /// 读取boss表信息
    /// </summary>
    public void init() 
    {
        if (!isHaveRead) 
        { 
            isHaveRead = true;
            All_Powerful_Func.readCvs(skillList,SKILL_CVS_READER_PATH);
            All_Powerful_Func.readCvs(bossList, BOSS_CVS_READER_PATH);
            // Skills must be parsed before bosses, because the boss loop looks weapons up in
            // weaponDetailList.
            for (int i = 0;i < skillList.Count; i++) 
            {
                WeaponDetail weaponDetail = new WeaponDetail();
                weaponDetail.weaponIndex = All_Powerful_Func.parseStrToInt(skillList[i][WEAPON_INDEX]);
                weaponDetail.weaponType = All_Powerful_Func.parseStrToInt(skillList[i][WEAPON_TYPE]);
                // attackRange and weaponSpeed are float fields filled through parseStrToInt, so
                // they hold whole numbers.
                weaponDetail.attackRange = All_Powerful_Func.parseStrToInt(skillList[i][WEAPON_ATTACK_RANGE]);
                weaponDetail.weaponSpeed = All_Powerful_Func.parseStrToInt(skillList[i][WEAPON_SPEED]);
                weaponDetail.allRowCount = All_Powerful_Func.parseStrToInt(skillList[i][WEAPON_ALL_ROW_COUNT]);
                weaponDetail.everyRowCount = All_Powerful_Func.parseStrToInt(skillList[i][WEAPON_EVERY_ROW_COUNT]);
                weaponDetail.rowIntervalTime = All_Powerful_Func.parseStrToFloat(skillList[i][WEAPON_ROW_INTERVAL_TIME]);
                weaponDetailList.Add(weaponDetail);
            }
            for (int i = 0; i < bossList.Count; i++) 
            {
                BossDetail bossDetail = new BossDetail();
                bossDetail.index = All_Powerful_Func.parseStrToInt(bossList[i][BOSS_INDEX]);
                bossDetail.modelStr = bossList[i][BOSS_MODEL_STR];
                bossDetail.attackInterval = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_ATTACK_INTERVAL]);
                bossDetail.fireRate = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_FIRE_RATE]);
                bossDetail.fireTargetRate = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_FIRE_TARGET_RATE]);
                bossDetail.health = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_HEALTH]);
                bossDetail.attackCount[0] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_ATTACK_COUNT_ONE]);
                bossDetail.attackCount[1] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_ATTACK_COUNT_TWO]);
                bossDetail.attackCount[2] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_ATTACK_COUNT_THREE]);
                bossDetail.attackCount[3] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_ATTACK_COUNT_FOUR]);
                // The boss stores references, so every boss naming the same weapon, and every
                // fallback, points to one shared WeaponDetail object.
                bossDetail.weaponDetail[0] = getWeaponDetail(All_Powerful_Func.parseStrToInt(bossList[i][BOSS_WEAPON_INDEX_ONE]));
                bossDetail.weaponDetail[1] = getWeaponDetail(All_Powerful_Func.parseStrToInt(bossList[i][BOSS_WEAPON_INDEX_TWO]));
                bossDetail.weaponDetail[2] = getWeaponDetail(All_Powerful_Func.parseStrToInt(bossList[i][BOSS_WEAPON_INDEX_THREE]));
                bossDetail.weaponDetail[3] = getWeaponDetail(All_Powerful_Func.parseStrToInt(bossList[i][BOSS_WEAPON_INDEX_FOUR]));
                bossDetail.healthStage[0] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_HEALTH_STAGE_ONE]);
                bossDetail.healthStage[1] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_HEALTH_STAGE_TWO]);
                bossDetail.healthStage[2] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_HEALTH_STAGE_THREE]);
                bossDetail.healthStage[3] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_HEALTH_STAGE_FOUR]);
                bossDetail.timeStage[0] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_TIME_STAGE_ONE]);
                bossDetail.timeStage[1] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_TIME_STAGE_TWO]);
                bossDetail.timeStage[2] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_TIME_STAGE_THREE]);
                bossDetail.timeStage[3] = All_Powerful_Func.parseStrToFloat(bossList[i][BOSS_TIME_STAGE_FOUR]);
                // Shoot strings are stored with spaces removed.
                bossDetail.shootStr[0] = setBossStr(bossList[i][BOSS_SHOOT_STR_ONE]);
                bossDetail.shootStr[1] = setBossStr(bossList[i][BOSS_SHOOT_STR_TWO]);
                bossDetail.shootStr[2] = setBossStr(bossList[i][BOSS_SHOOT_STR_THREE]);
                bossDetail.shootStr[3] = setBossStr(bossList[i][BOSS_SHOOT_STR_FOUR]);
                bossDetail.award = All_Powerful_Func.parseStrToInt(bossList[i][BOSS_AWARD]);
                bossDetailList.Add(bossDetail);
            }
        }
    }

    /// <summary>
    /// Removes only space characters and keeps tabs and other whitespace. "a b  c" becomes "abc",
    /// and an empty or all-space string gives an empty result.
    /// </summary>
    public string setBossStr(string s) 
    {
        string temp = string.Empty;
        for(int i = 0; i < s.Length;i++)
        {
            if (s[i] != ' ')
            {
                temp += s[i];
            }
        }
        return temp;
    }
    /// <summary>
    /// boss详细信息
    /// </summary>
    
    [Serializable]
    public class BossDetail
    {
        public int index;
    public string modelStr;
    public float attackInterval;
    public float fireRate;
    public float fireTargetRate;
    public float health;
    /// <summary>
    /// The four-slot arrays are created with the object, so init can assign slots 0 to 3 by index
    /// without allocating them.
    /// </summary>
    public float[] attackCount = new float[4];
    public WeaponDetail[] weaponDetail = new WeaponDetail[4];
    public float[] healthStage = new float[4];
    public float[] timeStage = new float[4];
    public string[] shootStr = new string[4];
    public int award;
    }
    [Serializable]
    public class WeaponDetail 
    {
    /// <summary>
    /// The key matched by getWeaponDetail. If rows share an index, the first row wins.
    /// </summary>
    public int weaponIndex;
    public int weaponType;
    public float attackRange;
    public float weaponSpeed;
    public int allRowCount;
    public int everyRowCount;
    public float rowIntervalTime;
    }

}
