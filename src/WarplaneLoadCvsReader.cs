/*
 * Reads the plane table once per run into rows, then builds one PlaneDes per row by column index.
 * Each PlaneDes gets ownership from a DocFileData bit mask, health from the saved upgrade level
 * and five loadout lists split from cells. Speed, flexibility and auto-aim are then rescaled to
 * 0–1 across all planes. ArmamentPropertyCvsReader.instance must exist before init runs, because
 * setWarplaneHealth reads it. isHaveRead is static but planeDesList belongs to the instance, so an
 * init call on a later instance leaves that instance's list empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WarplaneLoadCvsReader : MonoBehaviour
{
    public static WarplaneLoadCvsReader instance;

    /// <summary>
    /// One table row; the Rate fields hold cell values divided by 100, and the Percent fields are
    /// filled by setWarplanePercent.
    /// </summary>
    [System.Serializable]
    public class PlaneDes
    {
        public int planeIndex;
        public int planeBuyLevel;
        public GlobalDefineData.Prize_TYPE planeBuyType;
        public int planeBuyCount;
        public GlobalDefineData.Prize_TYPE planeBuyTypeEarly;
        public int planeBuyCountEarly;
        public string planeName;
        public string planeDes;
        public int planeHealth;
        public int planeSpeed;
        public int planeFiexibility;
        public int planeAutoAim;
        public float planeHealthMinRate;
        public float planeHealthMaxRate;
        public float planeSpeedRate;
        public float planeFiexibilityRate;
        public float planeAutoAimRate;
        public bool isHavePlane;
        public bool isCanBuy;
        public bool isCanUpgrade;
        public float planeSpeedPercent;
        public float planeAutoAimPercent;
        public float planeFiexibilityPercent;

        public List<List<string>> planeLoad = new List<List<string>>();

        /// <summary>
        /// Creates five empty lists so that init can fill loadout slots 0–4 by index.
        /// </summary>
        public PlaneDes()
        {
            for (int i = 0; i < 5; i++)
            {
                List<string> tp_list = new List<string>();

                planeLoad.Add(tp_list);
            }
        }
    }

    /// <summary>
    /// Raw rows as read; each inner list holds one row's cells, addressed by the column constants
    /// below.
    /// </summary>
    List<List<string>> planeList = new List<List<string>>();

    /// <summary>
    /// Column indices within a row; the highest is 21, so each row needs at least 22 cells.
    /// </summary>
    const int PLANE_AIM_RATE = 16;
    const int PLANE_AUTO_AIM = 11;
    const int PLANE_BUY_COIN_COUNT = 2;
    const int PLANE_BUY_COUNT_EARLY = 5;
    const int PLANE_BUY_DIAOND_COUNT = 3;
    const int PLANE_BUY_LEVEL = 0;
    const int PLANE_BUY_TYPE = 1;
    const int PLANE_BUY_TYPE_EARLY = 4;
    const int PLANE_DES = 7;
    const int PLANE_FIEXIBILITY = 10;
    const int PLANE_FIEXIBILITY_RATE = 15;
    const int PLANE_HEALTH = 8;
    const int PLANE_HEALTH_MAX_RATE = 13;
    const int PLANE_HEALTH_MIN_RATE = 12;
    public const string PLANE_LOAD_CVS_READER_PATH = "Table/gunship";
    const int PLANE_LOAD_FIVE = 21;
    const int PLANE_LOAD_FOUR = 20;
    const int PLANE_LOAD_ONE = 17;
    const int PLANE_LOAD_THREE = 19;
    const int PLANE_LOAD_TWO = 18;
    const int PLANE_NAME = 6;
    const int PLANE_SPEED = 9;
    const int PLANE_SPEED_RATE = 14;

    /// <summary>
    /// Static, so it persists across instances and scenes; the table is read at most once per run.
    /// </summary>
    static bool isHaveRead;

    public List<PlaneDes> planeDesList = new List<PlaneDes>();

    /// <summary>
    /// Splits a cell on the separator char and appends each piece. A cell with two items joined by
    /// the separator adds both, while a cell with no separator, including an empty one, adds
    /// nothing.
    /// </summary>
    public void assignWarplaneLoad(string s, List<string> list)
    {
        string[] tp_str = s.Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
        if (tp_str.Length != 1)
        {
            for (int i = 0; i < tp_str.Length; i++)
            {
                list.Add(tp_str[i]);
            }
        }
    }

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
            // The flag is set before parsing, so a failure while parsing does not cause a retry.
            isHaveRead = true;

            All_Powerful_Func.readCvs(planeList, PLANE_LOAD_CVS_READER_PATH);

            for (int i = 0; i < planeList.Count; i++)
            {
                PlaneDes tp_planeDes = new PlaneDes();

                // The row position is the plane's identity: it selects the ownership bit and the
                // health-level slot, and plus one it gives the armament id.
                tp_planeDes.planeIndex = i;

                tp_planeDes.planeBuyLevel = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_BUY_LEVEL]);

                tp_planeDes.planeBuyType = All_Powerful_Func.getPrizeType(All_Powerful_Func.parseStrToInt(planeList[i][PLANE_BUY_TYPE]));

                // The buy count comes from column 2 for COIN and from column 3 for any other prize
                // type.
                if (tp_planeDes.planeBuyType == GlobalDefineData.Prize_TYPE.COIN)
                {
                    tp_planeDes.planeBuyCount = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_BUY_COIN_COUNT]);
                }
                else
                {
                    tp_planeDes.planeBuyCount = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_BUY_DIAOND_COUNT]);
                }

                tp_planeDes.planeBuyTypeEarly = All_Powerful_Func.getPrizeType(All_Powerful_Func.parseStrToInt(planeList[i][PLANE_BUY_TYPE_EARLY]));

                tp_planeDes.planeBuyCountEarly = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_BUY_COUNT_EARLY]);

                tp_planeDes.planeName = planeList[i][PLANE_NAME];

                tp_planeDes.planeDes = planeList[i][PLANE_DES];

                tp_planeDes.planeHealth = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_HEALTH]);

                tp_planeDes.planeSpeed = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_SPEED]);

                tp_planeDes.planeFiexibility = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_FIEXIBILITY]);

                tp_planeDes.planeAutoAim = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_AUTO_AIM]);

                // A cell of 150 gives 1.5.
                tp_planeDes.planeHealthMinRate = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_HEALTH_MIN_RATE]) / 100f;

                tp_planeDes.planeHealthMaxRate = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_HEALTH_MAX_RATE]) / 100f;

                tp_planeDes.planeSpeedRate = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_SPEED_RATE]) / 100f;

                tp_planeDes.planeFiexibilityRate = All_Powerful_Func.parseStrToInt(planeList[i][PLANE_FIEXIBILITY_RATE]) / 100f;

                // This is the only rate read with the float parser.
                tp_planeDes.planeAutoAimRate = All_Powerful_Func.parseStrToFloat(planeList[i][PLANE_AIM_RATE]) / 100f;

                // Shift binds tighter than &, so this tests bit i; havePlane 5 (binary 101) marks
                // planes 0 and 2 as owned.
                tp_planeDes.isHavePlane = !((DocFileData.havePlane & 1 << i) == 0);

                // This replaces the table health before the loadouts are read; health is not
                // rescaled later.
                setWarplaneHealth(tp_planeDes);

                assignWarplaneLoad(planeList[i][PLANE_LOAD_ONE], tp_planeDes.planeLoad[0]);
                assignWarplaneLoad(planeList[i][PLANE_LOAD_TWO], tp_planeDes.planeLoad[1]);
                assignWarplaneLoad(planeList[i][PLANE_LOAD_THREE], tp_planeDes.planeLoad[2]);
                assignWarplaneLoad(planeList[i][PLANE_LOAD_FOUR], tp_planeDes.planeLoad[3]);
                assignWarplaneLoad(planeList[i][PLANE_LOAD_FIVE], tp_planeDes.planeLoad[4]);

                planeDesList.Add(tp_planeDes);
            }

            // Runs after every row is added, because the minimum and maximum need the whole list.
            setWarplanePercent();
        }
    }

    /// <summary>
    /// Upgrade level 0 keeps the table health; level n uses damageLevelUp[n-1], so level 2 reads
    /// element 1. The armament id is planeIndex + 1.
    /// </summary>
    public void setWarplaneHealth(PlaneDes planeDes)
    {
        ArmamentPropertyCvsReader.ArmamentProperty tp_warplane = ArmamentPropertyCvsReader.instance.getWeaponProperty(planeDes.planeIndex + 1);
        if (DocFileData.planeHealthLevel[planeDes.planeIndex] >= 1)
            planeDes.planeHealth = tp_warplane.damageLevelUp[DocFileData.planeHealthLevel[planeDes.planeIndex] - 1];
    }

    /// <summary>
    /// Min-max rescaling per stat: speeds 40, 60 and 80 give 0, 0.5 and 1. The 10000 and 0 seeds
    /// are replaced by the first plane's values.
    /// </summary>
    public void setWarplanePercent()
    {
        int tp_speedMin = 10000;

        int tp_speedMax = 0;

        int tp_autoAimMin = 10000;

        int tp_autoAimMax = 0;

        int tp_fiexibilityMin = 10000;

        int tp_fiexibilityMax = 0;

        for (int i = 0; i < planeDesList.Count; i++)
        {
            if (planeDesList[i].planeSpeed < tp_speedMin)
            {
                tp_speedMin = planeDesList[i].planeSpeed;
            }
            if (planeDesList[i].planeSpeed > tp_speedMax)
            {
                tp_speedMax = planeDesList[i].planeSpeed;
            }

            if (planeDesList[i].planeFiexibility < tp_fiexibilityMin)
            {
                tp_fiexibilityMin = planeDesList[i].planeFiexibility;
            }
            if (planeDesList[i].planeFiexibility > tp_fiexibilityMax)
            {
                tp_fiexibilityMax = planeDesList[i].planeFiexibility;
            }

            if (planeDesList[i].planeAutoAim < tp_autoAimMin)
            {
                tp_autoAimMin = planeDesList[i].planeAutoAim;
            }
            if (planeDesList[i].planeAutoAim > tp_autoAimMax)
            {
                tp_autoAimMax = planeDesList[i].planeAutoAim;
            }
        }

        for (int i = 0; i < planeDesList.Count; i++)
        {
            // When every plane has the same value, this is 0/0 in float and yields NaN; with an
            // empty list, neither loop runs.
            planeDesList[i].planeSpeedPercent = (float)(planeDesList[i].planeSpeed - tp_speedMin) / (float)(tp_speedMax - tp_speedMin);
            planeDesList[i].planeAutoAimPercent = (float)(planeDesList[i].planeAutoAim - tp_autoAimMin) / (float)(tp_autoAimMax - tp_autoAimMin);
            planeDesList[i].planeFiexibilityPercent = (float)(planeDesList[i].planeFiexibility - tp_fiexibilityMin) / (float)(tp_fiexibilityMax - tp_fiexibilityMin);
        }
    }
}
