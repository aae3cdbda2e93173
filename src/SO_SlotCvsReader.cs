/*
 * Loads the slot prize table from the CSV resource at SLOT_CVS_READER_PATH into slotList, one
 * SO_Slot per row. Awake registers the first object as the static instance, and init must then be
 * called to fill the list. The static isHaveRead flag limits parsing to once per process.
 */
using UnityEngine;
using System.Collections.Generic;

public class SO_SlotCvsReader : MonoBehaviour {

	[System.Serializable]
	public class SO_Slot
	{
		public GlobalDefineData.Prize_TYPE awardType;
		public int awardIndex;
		public int awardCount;

		public float freeRate;
		public float spendRate;

        public string des;
	}

    /// <summary>
    /// Column indexes into each parsed row; every row needs at least five cells (0 to 4) or
    /// indexing throws.
    /// </summary>
    private  const int SLOT_AWARD_TYPE = 0;
    private const int SLOT_AWARD_COUNT = 1;
    private  const int SLOT_DES = 2;
    private  const int SLOT_FREE_RATE = 3;
    private  const int SLOT_SPEND_RATE = 4;

    private static bool isHaveRead; //记录有没有读过数值
    private List<List<string>> typeList = new List<List<string>>();

    public List<SO_Slot> slotList = new List<SO_Slot>();

    public const string SLOT_CVS_READER_PATH = "Table/Slot";  // 配置文件存储的路径
    public static SO_SlotCvsReader instance;


	void Awake()
	{

        // Only the first object to wake becomes instance; later ones are not registered.
        if (instance == null)
        {
            instance = this;
        }
	}

	public void  init()
	{
        if (!isHaveRead)
        {
            // Set before reading so that a repeat call, even on another object, skips parsing.
            isHaveRead = true;
            All_Powerful_Func.readCvs(typeList, SLOT_CVS_READER_PATH);

            for (int i = 0; i < typeList.Count; i++)
            {
                SO_Slot tmp = new SO_Slot();

                tmp.awardType = All_Powerful_Func.getPrizeType(All_Powerful_Func.parseStrToInt(typeList[i][SLOT_AWARD_TYPE]));
                tmp.awardIndex = All_Powerful_Func.parseStrToInt(typeList[i][SLOT_AWARD_TYPE]);
                tmp.awardCount = All_Powerful_Func.parseStrToInt(typeList[i][SLOT_AWARD_COUNT]);
                tmp.des = typeList[i][SLOT_DES];

                tmp.freeRate = All_Powerful_Func.parseStrToFloat(typeList[i][SLOT_FREE_RATE]);
                tmp.spendRate = All_Powerful_Func.parseStrToFloat(typeList[i][SLOT_SPEND_RATE]);

                slotList.Add(tmp);
            }
        }
	}
}
