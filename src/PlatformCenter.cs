using System;
using Billing;

/// <summary>
/// The game's bridge to the phone. Server time and the day of week come from the local clock;
/// notification, analytics and platform-view calls record nothing; billing goes to the store.
/// </summary>
public static class PlatformCenter
{
	static readonly DateTime EPOCH = new DateTime(1970, 1, 1);

	public static string[] notification = new string[] { "", "", "" };

	//days since 1970; 0 would mean no network time
	public static long serverTime
	{
		get { return (long)(DateTime.Now - EPOCH).TotalDays; }
	}

	//seconds since 1970, local time, so % 86400 gives the seconds into today
	public static long serverBossTime
	{
		get { return (long)(DateTime.Now - EPOCH).TotalSeconds; }
	}

	public static int weeklyDayIndex
	{
		get { return (int)DateTime.Now.DayOfWeek; }
	}

	public static int getNowPhoneDay()
	{
		return (int)DateTime.Now.DayOfWeek;
	}

	/// <summary>
	/// Asks the store for product id (Afford's ids 0..13). A payment the store reports reaches
	/// Afford.affordSuccess with the product id, which holds Afford's sign.
	/// </summary>
	public static void callBilling(int id)
	{
		string product = id < 6 ? "coin_" + id : id < 12 ? "diamond_" + (id - 6) : id == 12 ? "enemgy_add" : "award_double";
		Store.purchase(product, Afford.instance.affordSuccess);
	}

	public static void setNotification(int id, int type, long delay, string title, string text) { }
	public static void hideFreatureView() { }
	public static void overScreenShowView() { }
	public static bool checkScreenViewIsShowing() { return false; }
	public static void closeScreenView() { }
	public static void hideFakeLoading() { }

	//analytics
	public static void buyCoin(int index, int state) { }
	public static void buyDiamond(int index, int state) { }
	public static void buyEnemyAdd(int state) { }
	public static void buyGoldDouble(int state) { }
	public static void buyPlane(int index) { }
	public static void levelDiff(int state, int level) { }
	public static void openAim(int level) { }
	public static void diamondSpendType(int type, int count) { }
	public static void bossLock(int index) { }
	public static void slot(int awardIndex, int awardCount, bool isFree) { }
}
