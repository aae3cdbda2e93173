/*
 * Loads the item table once into ItemProperty records and answers lookups by item id. Awake makes
 * the first instance the shared one; init reads the rows at Table/Item through All_Powerful_Func
 * and builds one record per row from the column constants. A static flag stops any later init, on
 * any instance, from reading again, so a second instance keeps an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneItemCvsReader : MonoBehaviour
{
	/// <summary>
	/// Column positions in each row; a row with fewer than eight cells makes init throw when
	/// indexed.
	/// </summary>
	private const int ITEM_INDEX = 0;
	private const int ITEM_TYPE = 1;
	private const int ITEM_NAME = 2;
	private const int ITEM_DES = 3;
	private const int ITEM_ICON = 4;
	private const int ITEM_ICON_LIGHT = 5;
	private const int ITEM_COLOR = 6;
	private const int ITEM_PARA_ONE = 7;
	public const string ITEM_CVS_READER_PATH = "Table/Item";
	public static OneItemCvsReader instance;

	/// <summary>
	/// Values match GlobalDefineData.Prize_TYPE where both have the member.
	/// </summary>
	public enum ItemType
	{
		COIN = 1,
		RESUME_HEALTH = 4,
		RESUME_WEAPON = 5,
		PIECE = 6,
		OIL_BOX = 7,
		MESSAGE = 8,
	}

	public enum COLOR
	{
		none,
		blue,
		green,

	}

	[System.Serializable]
	public class ItemProperty
	{
		public int itemIndex;
		public int arrayIndex;
		public string itemName;
		public string itemDestribe;
		public string iconStr;
		public string iconLightStr;
		public ItemType myItemType;
		public COLOR itemColor;
		public int paraOne;
	}

	private static bool isHaveRead;
	private List<List<string>> typeList = new List<List<string>>();
	private List<ItemProperty> itemList = new List<ItemProperty>();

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
			All_Powerful_Func.readCvs(typeList, ITEM_CVS_READER_PATH);

			for (int i = 0; i < typeList.Count; i++)
			{
				ItemProperty tmp = new ItemProperty();
				tmp.itemIndex = All_Powerful_Func.parseStrToInt(typeList[i][ITEM_INDEX]);
				// Row position, unlike itemIndex, which is the table's own id.
				tmp.arrayIndex = i;
				// A number outside ItemType still casts, giving an unnamed value rather than an
				// error.
				tmp.myItemType = (ItemType)All_Powerful_Func.parseStrToInt(typeList[i][ITEM_TYPE]);
				tmp.itemName = typeList[i][ITEM_NAME];
				tmp.itemDestribe = typeList[i][ITEM_DES];
				tmp.iconStr = typeList[i][ITEM_ICON];
				tmp.iconLightStr = typeList[i][ITEM_ICON_LIGHT];
				tmp.itemColor = (COLOR)All_Powerful_Func.parseStrToInt(typeList[i][ITEM_COLOR]);
				tmp.paraOne = All_Powerful_Func.parseStrToInt(typeList[i][ITEM_PARA_ONE]);
				itemList.Add(tmp);
			}
		}
	}

	/// <summary>
	/// Looks up by item id, not by row; null when no row has that id.
	/// </summary>
	public ItemProperty getItemProperty(int itemIndex)
	{
		// On duplicate ids the earliest row wins.
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemIndex == itemIndex)
			{
				return itemList[i];
			}
		}
		return null;
	}
}
