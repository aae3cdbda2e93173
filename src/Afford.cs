/*
 * Handles purchases keyed by an index from 0 to 13: 0-5 are coin packs, 6-11 diamond packs, 12 the
 * enemy add, and 13 the award double. affordStart records the calling UI, asks PlatformCenter to
 * bill, and reports the start with flag 0. affordSuccess maps the returned sign to an index by
 * substring, and doAddCoin grants the goods, saves, and reports with flag 1. Only one instance
 * survives across scenes, and init fills the pack amounts.
 */
using UnityEngine;
public class Afford : MonoBehaviour
{
	public UI_OneItem itemUI;
	public static Afford instance;
	public int[] addCoin = new int[6];
	public int[] addDiamond = new int[6];
	/// <summary>
	/// Each position matches a purchase index, and affordSuccess takes the first entry contained in
	/// the sign.
	/// </summary>
	private string[] COIN_SIGN = new string[]
	{
		"coin_0",
		"coin_1",
		"coin_2",
		"coin_3",
		"coin_4",
		"coin_5",
		"diamond_0",
		"diamond_1",
		"diamond_2",
		"diamond_3",
		"diamond_4",
		"diamond_5",
		"enemgy_add",
		"award_double"
	};

	public void doAddCoin(int index)
	{
		if (index < 6)
		{
			DocFileData.saveCoin(addCoin[index]);
			if (itemUI != null)
			{
				itemUI.show();
				itemUI.postUI();
			}
			// Every pack except the first also turns on ad-free mode and hides the feature view;
			// the diamond branch applies the same rule at index-6.
			if (index >= 1)
			{
				PlatformCenter.hideFreatureView();
				DocFileData.isAdFree = 1;
				if (itemUI != null)
				{
					itemUI.adFreePost();
				}
			}
		}
		else if (index < 12)
		{
			DocFileData.saveDiamond(addDiamond[index - 6]);
			if (itemUI != null)
			{
				itemUI.show();
				itemUI.postUI();
			}
			if (index - 6 >= 1)
			{
				PlatformCenter.hideFreatureView();
				DocFileData.isAdFree = 1;
				if (itemUI != null)
				{
					itemUI.adFreePost();
				}
			}
		}
		else if (index == 12)
		{
			DocFileData.addMaxEnemy();
			if (itemUI != null)
			{
				itemUI.show();
				itemUI.extraPurchaseOk();
			}
		}
		else
		{
			DocFileData.setPrizeDouble();
			if (itemUI != null)
			{
				itemUI.show();
				itemUI.extraPurchaseOk();
			}
		}
		DocFileData.save();
		if (index >= 0 && index <= 5)
		{
			PlatformCenter.buyCoin(index, 1);
		}
		else if (index >= 6 && index <= 11)
		{
			PlatformCenter.buyDiamond(index - 6, 1);
		}
		else if (index == 12)
		{
			PlatformCenter.buyEnemyAdd(1);
		}
		else
		{
			PlatformCenter.buyGoldDouble(1);
		}
	}

	public void init()
	{
		addCoin[0] = 50000;
		addCoin[1] = 125000;
		addCoin[2] = 262500;
		addCoin[3] = 550000;
		addCoin[4] = 1500000;
		addCoin[5] = 3250000;
		addDiamond[0] = 200;
		addDiamond[1] = 500;
		addDiamond[2] = 1050;
		addDiamond[3] = 2200;
		addDiamond[4] = 6000;
		addDiamond[5] = 13000;
	}

	public void affordStart(int id, UI_OneItem itemUI)
	{
		this.itemUI = itemUI;
		if (id >= 0 && id < this.COIN_SIGN.Length)
		{
			PlatformCenter.callBilling(id);
			if (id >= 0 && id <= 5)
			{
				PlatformCenter.buyCoin(id, 0);
			}
			else if (id >= 6 && id <= 11)
			{
				PlatformCenter.buyDiamond(id - 6, 0);
			}
			else if (id == 12)
			{
				PlatformCenter.buyEnemyAdd(0);
			}
			else
			{
				PlatformCenter.buyGoldDouble(0);
			}
		}
	}

	public void affordSuccess(string sign)
	{
		bool isFound = false;
		int signIndex = 0;
		for (int i = 0; i < this.COIN_SIGN.Length; i++)
		{
			if (sign.Contains(this.COIN_SIGN[i]))
			{
				isFound = true;
				signIndex = i;
				break;
			}
		}
		// signIndex stays 0 when nothing matched, so the log then shows 0 even though no grant
		// follows.
		Debug.Log("unity purchaseSuccess sign " + signIndex);
		if (isFound)
		{
			this.doAddCoin(signIndex);
		}
	}

	private void Start()
	{
		// A second copy destroys its own GameObject, so only the first keeps running.
		if (Afford.instance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			this.init();
			Afford.instance = this;
			base.gameObject.name = base.GetType().ToString();
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
	}
}
