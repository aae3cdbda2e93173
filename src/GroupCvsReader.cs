/*
 * Loads the group table once into a static list of string rows. For the current level, it hands
 * each row's settings to the hostile or the friendly AI manager, chosen by the friendly column.
 * init reads GunshipGameData.level when it is called. The two message methods only read rows that
 * init has already loaded, so they return empty strings before that; they build pipe-separated
 * summaries of member weapons and model names for debugging.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroupCvsReader : MonoBehaviour
{
    public const string GROUNP_CVS_READER_PATH = "Table/Grounp_adjust";
    
    /// <summary>
    /// Rows of column strings, shared by every instance and indexed with the column constants
    /// below.
    /// </summary>
    public static List<List<string>> grounpList = new List<List<string>>();
    /// <summary>
    /// Static and set before reading, so the table is read at most once per run, however many times
    /// init is called.
    /// </summary>
    private static bool isHaveRead = false;

    /// <summary>
    /// Only the first instance to wake is kept; later ones do not replace it.
    /// </summary>
    public static GroupCvsReader instance;
    /// <summary>
    /// Column positions in each row. The attack distance sits before the prepare distance in the
    /// table, and every column from 14 on holds one member entry.
    /// </summary>
    private const int GROUNP_LEVEL_INDEX = 0;
    private const int GROUNP_INDEX = 1;
    private const int GROUNP_MAP_INDEX = 2;
    private const int GROUNP_DIRECTION = 3;
    private const int GROUNP_SPEED = 4;
    private const int GROUNP_PREPARE_DISTANCE = 6;
    private const int GROUNP_ATTACK_DISTANCE = 5;
    private const int GROUNP_FLUSH_TIME = 7;
    private const int GROUNP_WAIT_AVOID_RATE = 8;
    private const int GROUNP_ATTACK_AVOID_RATE = 9;
    private const int GROUNP_FRIENDLY_TYPE = 10;
    private const int GROUNP_FLUSH_DUETO_MISSION = 11;
    private const int GROUNP_IS_FLUSH_FROM_DISTANCE = 12;
    private const int GROUNP_MEMBER_COUNT = 13;
    private const int GROUNP_MEMBER_DETAIL_START = 14;

    /// <summary>
    /// Reset by each init call and set when any row for the level is friendly.
    /// </summary>
    public bool haveFriendly = false;

    public SO_Controler controler;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    //初始化

    public void init()
    {
        if (!isHaveRead)
        {
            isHaveRead = true;
			All_Powerful_Func.readCvs(grounpList, GROUNP_CVS_READER_PATH);
        }
        haveFriendly = false;
        for (int i = 0; i < grounpList.Count; i++)
        {
            // Rows are filtered by the level column; at level 3, only rows whose first column
            // parses to 3 are sent.
            if (All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_LEVEL_INDEX]) == GunshipGameData.level)
            {
                // The member columns are copied into a fresh list for each row, so each manager
                // call gets its own list.
                List<string> list = new List<string>();
                for (int j = GROUNP_MEMBER_DETAIL_START; j < grounpList[i].Count; j++)
                {
                    list.Add(grounpList[i][j]);
                }
                
				// A friendly column of 0 marks a hostile group. Any other value goes to the
				// friendly manager, whose call takes no flush-from-distance value.
				if(All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_FRIENDLY_TYPE]) == 0)
				{
	                Hostile_AI.instance.setGrounpData(
	                    All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_INDEX]),
	                    All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_MAP_INDEX]),
	                    All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_DIRECTION]),
	                    All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_SPEED]),
	                    All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_ATTACK_DISTANCE]),
	                    All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_PREPARE_DISTANCE]),
	                    All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_FLUSH_TIME]),
	                    All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_WAIT_AVOID_RATE]),
	                    All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_ATTACK_AVOID_RATE]),
	                    All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_IS_FLUSH_FROM_DISTANCE]),
	                    All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_FLUSH_DUETO_MISSION]),
	                    All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_MEMBER_COUNT]),
	                    list
	                );
				}
				else
				{
					haveFriendly = true;
					Friendly_AI.instance.setGrounpData(
                        All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_INDEX]),
                        All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_MAP_INDEX]),
                        All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_DIRECTION]),
                        All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_SPEED]),
                        All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_ATTACK_DISTANCE]),
                        All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_PREPARE_DISTANCE]),
                        All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_FLUSH_TIME]),
                        All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_WAIT_AVOID_RATE]),
                        All_Powerful_Func.parseStrToFloat(grounpList[i][GROUNP_ATTACK_AVOID_RATE]),
                        All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_FLUSH_DUETO_MISSION]),
                        All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_MEMBER_COUNT]),
                        list
                        );
				}
            }
        }
    }

    //Debug用

    public string getGrounpTypeMessage()
    {
        string s = string.Empty;
        for (int i = 0; i < grounpList.Count; i++)
        {
            if (All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_LEVEL_INDEX]) == GunshipGameData.level)
            {
                List<string> list = new List<string>();
                for (int j = GROUNP_MEMBER_DETAIL_START; j < grounpList[i].Count; j++)
                {
                    list.Add(grounpList[i][j]);
                }
                for (int j = 0; j < list.Count; j++)
                {
                    char[] c1 = new char[]{'|'};
                    string[] s1 = list[j].Split(c1);
                    // Each member cell is split on '|', and its first field is the style id looked
                    // up in the style table.
                    AI_StyleCvsReader.TypeDetail typeDetail = AI_StyleCvsReader.instance.getTypeDetail(All_Powerful_Func.parseStrToInt(s1[0]));
                    // Bosses report four weapons, each with twice the row product; other members
                    // report one weapon. With allRowCount 3 and everyRowCount 4, a normal member
                    // gives "w:12|" and each boss weapon gives "w:24|", where w is the weapon
                    // index or weapon type.
                    if (typeDetail.isBoss)
                    {
                        for (int k = 0; k < 4; k++)
                        {
                            s = s + typeDetail.bossDetail.weaponDetail[k].weaponType + ":"
                                + (typeDetail.bossDetail.weaponDetail[k].allRowCount
                                * typeDetail.bossDetail.weaponDetail[k].everyRowCount * 2)
                                    + "|";
                        }
                    }
                    else
                    {
                        s = s + typeDetail.weaponIndex + ":"
                            + typeDetail.allRowCount * typeDetail.everyRowCount + "|";
                    }
                }
            }
        }
        return s;
    }

    public string getGrounpAIMessage()
    {
        string s = string.Empty;
        for (int i = 0; i < grounpList.Count; i++)
        {
            if (All_Powerful_Func.parseStrToInt(grounpList[i][GROUNP_LEVEL_INDEX]) == GunshipGameData.level)
            {
                List<string> list = new List<string>();
                for (int j = GROUNP_MEMBER_DETAIL_START; j < grounpList[i].Count; j++)
                {
                    list.Add(grounpList[i][j]);
                }
                for (int j = 0; j < list.Count; j++)
                {
                    char[] c = new char[]{'|'};
                    string[] s1 = list[j].Split(c);
                    // Appends the model name for each member's style id, so the result ends with a
                    // '|' whenever any member exists.
                    s = s + AI_StyleCvsReader.instance.getModelName(s1[0] + string.Empty) + "|";
                }
            }
        }
        return s;
    }

}
