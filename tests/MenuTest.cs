/*
 * Drives the start scene and the main menu through a HostSession, which takes text commands (wait,
 * tap, key, drag) and is checked through Find, Show, Scene and Quit, and through the static save
 * and billing state. Each test gets its own temporary prefs file. NewPlayer launches with no file,
 * while Returning writes a chosen save before launch. A purchase is only queued in
 * Billing.Store.pending until a test calls pay, so the unpaid state can be checked first. Dispose
 * clears the static prefs path and deletes the file, because later tests share those statics.
 */
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// The jobs of the start and the menu scene, played through the host as a player would.
public class MenuTest : IDisposable
{
	/// <summary>
	/// A fresh GUID keeps each test's save file apart, since xUnit builds a new instance of the
	/// class for every test.
	/// </summary>
	readonly string file = Path.Combine(Path.GetTempPath(), "menutest-" + Guid.NewGuid().ToString("N") + ".json");
	HostSession s;

	public void Dispose()
	{
		// The PlayerPrefs path is static, so it is cleared here rather than left pointing at a
		// deleted file.
		PlayerPrefs.filePath = null;
		// File.Delete does nothing when the file is missing, as in the launch test, which never
		// writes one.
		File.Delete(file);
	}

	// A new player at the title screen, the daily reward popup still up.
	void NewPlayer()
	{
		s = new HostSession(file);
		// Launch reaches the title after 4 seconds of game time (0.4 plus 3.6 in the launch test),
		// so this waits just past the loading bars.
		s.Do("wait 4");
	}

	// A returning player (past level 1, today's login reward taken, no new server day) in the main menu.
	void Returning(string prefs)
	{
		// Each pref is a two-element array: a type letter ("i" is read with GetInt, "s" with
		// GetString) and the value as text. The comma is added only when extra prefs are given, so
		// Returning("") still writes valid JSON.
		File.WriteAllText(file, "{\"teachFlag\":[\"i\",\"8\"],\"boundsDay\":[\"i\",\"1\"],\"boundsTime\":[\"s\",\"99999999\"],\"serverTime\":[\"s\",\"99999999\"]"
			+ (prefs.Length > 0 ? "," : "") + prefs + "}");
		s = new HostSession(file);
		s.Do("wait 4");
		s.Do("tap startBtn");
		// Tapping start must lead to the main menu, so a popup or load that gets in the way fails
		// here rather than later.
		Assert.NotNull(s.Find("mainParentGo/storeBtn"));
	}

	/// <summary>
	/// Throws if the object is not found, so a missing label also fails the test.
	/// </summary>
	string Label(string name) { return s.Find(name).GetComponent<UILabel>().text; }

	[Fact]
	public void LaunchShowsTheLoadingBarsThenTheTitle()
	{
		s = new HostSession();
		// The bar checks read the text dump from Show: after 0.4 s scene 1 is up with a bar named
		// differently, and at 4 s the bar is gone and the title shows.
		Assert.Contains("bar progressSprite: width", s.Show());
		s.Do("wait 0.4");
		Assert.Equal(1, s.Scene);
		Assert.Contains("bar progressSpr: width", s.Show());
		s.Do("wait 3.6");
		Assert.DoesNotContain("progressSpr", s.Show());
		Assert.NotNull(s.Find("startParentGo/startBtn"));
		Assert.NotNull(s.Find("upUI/closeButton"));
	}

	[Fact]
	public void BackKeyOpensTheQuitDialogNoClosesItYesQuits()
	{
		NewPlayer();
		// The first escape only closes the daily reward popup; the quit dialog needs a second
		// escape.
		s.Do("key escape");
		Assert.Null(s.Find("closeButton"));
		s.Do("key escape");
		Assert.NotNull(s.Find("quitGameYesNoView"));
		// "No" closes the dialog without quitting, and a third escape reopens it for "Yes".
		s.Do("tap quitGameNoNoView");
		Assert.Null(s.Find("quitGameYesNoView"));
		Assert.False(s.Quit);
		s.Do("key escape");
		Assert.Contains("[the game quit]", s.Do("tap quitGameYesNoView"));
	}

	[Fact]
	public void SettingsChangeMusicSoundGravityAndAreSaved()
	{
		NewPlayer();
		// Escape closes the reward popup so that the title's settings button can be tapped.
		s.Do("key escape");
		s.Do("tap startParentGo/settingBtn");
		// The drags move left from the default of 1 used in the reads below: -100 takes music to 0
		// and -50 takes sound to 0.5.
		s.Do("drag musicSlider -100 0");
		s.Do("drag soundSlider -50 0");
		s.Do("tap gravityBtnArr1");
		s.Do("tap exitButton");
		Assert.Null(s.Find("exitButton"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("music", 1f));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("sound", 1f));
		Assert.Equal(1, PlayerPrefs.GetInt("planeBanlanceLevel"));
		// The key in the JSON file shows that the settings were written to disk, not only held in
		// memory.
		Assert.Contains("\"music\"", File.ReadAllText(file));
	}

	[Fact]
	public void FirstTapOfANewGameLoadsTutorialLevelOne()
	{
		NewPlayer();
		s.Do("key escape");
		// A new player's first start loads scene 2 directly into level 1, with no level map in
		// between.
		Assert.Contains("[scene 2 loaded", s.Do("tap startBtn"));
		Assert.Equal(1, GunshipGameData.level);
	}

	[Fact]
	public void StoreBuysAPlaneWithCoinsRefusesALockedOneAndChoosesAnOwnedOne()
	{
		// levelPass 3 and 5000 coins: enough to buy the second plane outright, but not to unlock
		// the third.
		Returning("\"levelPass\":[\"i\",\"3\"],\"coinCount\":[\"i\",\"5000\"]");
		s.Do("tap storeBtn");
		Assert.Equal("Falcon", Label("warplaneName"));
		Assert.NotNull(s.Find("warplaneWeaponDesButton1"));
		Assert.Null(s.Find("warplaneWeaponDesButton2"));
		s.Do("tap nextWarplaneButton");
		Assert.Equal("Hawk", Label("warplaneName"));
		Assert.Equal("5000", Label("warplaneCostCount"));
		// Buying spends the whole 5000 price, leaving 0, and the upgrade button then appears for
		// the owned plane.
		s.Do("tap buybtn");
		Assert.True(DocFileData.checkThisWarplaneBuy(1));
		Assert.Equal(0, PlayerPrefs.GetInt("coinCount"));
		Assert.NotNull(s.Find("shopParentGo/upgradeBtn"));
		s.Do("tap nextWarplaneButton");
		// With levelPass 3 the third plane is locked, and the buy tap below is refused.
		Assert.Equal("pass 6 to unlock!", Label("warplaneLockReason"));
		s.Do("tap buybtn");
		Assert.False(DocFileData.checkThisWarplaneBuy(2));
		// Browsing back to the owned Hawk selects it and stores its index 1 as the chosen plane.
		s.Do("tap beforeWarplaneButton");
		Assert.Equal(1, PlayerPrefs.GetInt("choosePlaneIndex"));
		s.Do("key escape");
		Assert.NotNull(s.Find("mainParentGo/storeBtn"));
	}

	[Fact]
	public void StoreRefusesAPlaneShortOfDiamondsThenBuysItAfterADiamondPack()
	{
		// levelPass 15 reaches the fifth plane (index 4, four taps on next), but 100 diamonds fall
		// short of its price.
		Returning("\"levelPass\":[\"i\",\"15\"],\"diamondCount\":[\"i\",\"100\"]");
		s.Do("tap storeBtn");
		for (int i = 0; i < 4; i++) s.Do("tap nextWarplaneButton");
		Assert.Equal("Vulture", Label("warplaneName"));
		s.Do("tap buybtn");
		Assert.False(DocFileData.checkThisWarplaneBuy(4));
		s.Do("tap diamondAffordButton0");
		// The pack tap only queues the product; the balance stays 100 until pay is called, which
		// returns true here.
		Assert.Equal("diamond_0", Billing.Store.pending);
		Assert.Equal(100, DocFileData.diamondCount);
		Assert.True(Billing.Store.pay());
		s.Do("key escape");
		s.Do("tap buybtn");
		Assert.True(DocFileData.checkThisWarplaneBuy(4));
		// The pack's diamonds and the plane's price cancel out, so the saved balance is back at
		// 100.
		Assert.Equal(100, PlayerPrefs.GetInt("diamondCount"));
	}

	[Fact]
	public void UpgradeLevelsUpBuysEquipsAddsClipsAndRaisesPlaneHealth()
	{
		// The machine gun at level 7 has an unlimited clip (its table row); the missile is worked on.
		Returning("\"coinCount\":[\"i\",\"10000\"],\"weaponTypeLevel\":[\"s\",\"-1|-1|-1|-1|-1|-1|-1|-1|7|-1|0\"],\"weaponTypeNowClip\":[\"s\",\"0|0|0|0|0|0|0|0|-1|0|20\"]");
		s.Do("tap storeBtn");
		s.Do("tap shopParentGo/upgradeBtn");
		// The unlimited clip shows its own label in place of a count.
		Assert.Null(s.Find("armamentTypeUnitArr0/clipNumLab"));
		Assert.NotNull(s.Find("armamentTypeUnitArr0/clipUnlimitedNumLab"));
		s.Do("tap armamentTypeUnitArr1/buttonGo");
		Assert.Equal("Missile Lv 0", Label("weaponLab"));
		s.Do("tap upgradeBtn");
		Assert.Equal("Missile Lv 1", Label("weaponLab"));
		Assert.Equal(1, DocFileData.weaponTypeLevel[10]);
		// Adding a clip takes the missile from 20 to 40 rounds.
		s.Do("tap addClipBtn");
		Assert.Equal(40, DocFileData.weaponTypeNowClip[10]);
		s.Do("tap armamentChooseUnitArr1/button");
		s.Do("tap equipBtn");
		// Equipping a weapon that has not been bought is refused with a tip; after buying, the
		// same tap succeeds.
		Assert.Equal("Buy it first!", Label("easyTipsLab"));
		s.Do("tap buyBtn");
		s.Do("tap equipBtn");
		Assert.StartsWith("101|202", PlayerPrefs.GetString("planeLoadWeaponStr"));
		s.Do("tap addHealthBtn");
		Assert.Equal(1, DocFileData.planeHealthLevel[0]);
		// The paid taps cost 4700 in all, leaving 4300 of the 10000.
		Assert.Equal(10000 - 500 - 200 - 3000 - 1000, PlayerPrefs.GetInt("coinCount"));
		s.Do("key escape");
		Assert.Equal("1100", Label("warplaneHp"));
	}

	[Fact]
	public void LevelSelectOpensTheBriefAndStartChecksTheEnergy()
	{
		// levelPass 3 opens the first three levels, and enemyCount 3 is below the 6 energy that
		// level 3 needs.
		Returning("\"levelPass\":[\"i\",\"3\"],\"enemyCount\":[\"i\",\"3\"]");
		s.Do("tap battleBtn");
		Assert.Equal("Map 1", Label("mapLab"));
		// Level slots are 0-based, so slot 4 is level 5, past levelPass 3, and tapping it opens no
		// brief.
		s.Do("tap levelInfoUnitArr4");
		Assert.Null(s.Find("levelLab"));
		s.Do("tap levelInfoUnitArr2");
		Assert.Equal("Level 3", Label("levelLab"));
		Assert.Equal("6", Label("energyLab"));
		s.Do("tap destribeNextBtn");
		// Start is refused: the scene stays 1, and a not-enough-energy dialog offers a purchase.
		Assert.Equal(1, s.Scene);
		Assert.StartsWith("Not enough energy", Label("addPurchaseDesLabel"));
		s.Do("tap addPurchaseOKButton");
		Assert.Equal("enemgy_add", Billing.Store.pending);
		Billing.Store.pay();
		// Both answers are joined, so the load message counts whether it comes with the tap or
		// during the second after it.
		Assert.Contains("[scene 2 loaded", s.Do("tap destribeNextBtn") + s.Do("wait 1"));
		Assert.Equal(3, GunshipGameData.level);
	}

	[Fact]
	public void BossScreenOpensTodaysBossAndItsBriefAndComesBack()
	{
		// The first entry, 3, is what the first boss type shows as its remaining tries.
		Returning("\"levelPass\":[\"i\",\"10\"],\"bossChanLeftTimes\":[\"s\",\"3|-1|-1\"]");
		s.Do("tap bossBtn");
		// The wait lets the boss screen open before its buttons are tapped.
		s.Do("wait 1");
		s.Do("tap bossTypeButton1");
		Assert.StartsWith("Closed", Label("easyTipsLab"));
		s.Do("tap bossTypeButton0");
		Assert.Contains("3", Label("bossDifficultyLastTimes"));
		s.Do("tap bossDiffButton1");
		// Difficulty 1 is locked behind a star count, so only difficulty 0 opens the brief below.
		Assert.Equal("30 stars are required to unlock!", Label("easyTipsLab"));
		s.Do("key escape");
		s.Do("tap bossTypeButton0");
		s.Do("tap bossDiffButton0");
		Assert.Equal("Boss", Label("levelLab"));
		// Picking difficulty 0 opens the brief and sets the level to 101 before any start.
		Assert.Equal(101, GunshipGameData.level);
		s.Do("key escape");
		s.Do("tap bossBtn");
		Assert.NotNull(s.Find("bossTypeButton0"));
	}

	[Fact]
	public void RewardHubClaimsACompletedAchievementAndDailyTask()
	{
		// Achievement 9 has progress 1 and daily task 2 has progress 2; the labels show
		// progress/target inside NGUI colour markup.
		Returning("\"accomplishmentProgressData\":[\"s\",\"0|0|0|0|0|0|0|0|0|1\"],\"dailyTaskComplete\":[\"i\",\"4\"],\"dailyTaskData\":[\"s\",\"0|0|2\"]");
		s.Do("tap awardBtn");
		s.Do("tap achButton");
		Assert.Equal("[FFFF00]1[-]/1", Label("AccomplishmentUnit9/progressLabel"));
		s.Do("tap receive");
		Assert.Equal(1, DocFileData.accomplishmentStage[9]);
		// The reward adds 1000 coins to an empty balance and hides the receive button, so it
		// cannot be claimed twice.
		Assert.Equal(1000, PlayerPrefs.GetInt("coinCount"));
		Assert.Null(s.Find("receive"));
		s.Do("tap dailyButton");
		Assert.Equal("[FFFF00]2[-]/2", Label("dailyTaskArray2/progressLabel"));
		s.Do("tap receive");
		Assert.True(DocFileData.checkDailyTaskReceive(2));
		Assert.Equal(5, PlayerPrefs.GetInt("diamondCount"));
		// Claiming the task also moves the daily-task count shown in the shared description label.
		Assert.Equal("Daily task:[FFFF00]1[-]/7", Label("commonDesSignLabel"));
		// Leaving the hub hides the open tab.
		s.Do("tap backBtn");
		Assert.NotNull(s.Find("mainParentGo/storeBtn"));
		Assert.Null(s.Find("dailyTaskArray2/progressLabel"));
		// The next day the daily tasks start over.
		PlayerPrefs.SetString("serverTime", (PlatformCenter.serverTime - 1).ToString());
		s = new HostSession(file);
		s.Do("wait 4");
		s.Do("tap startBtn");
		s.Do("tap awardBtn");
		s.Do("tap dailyButton");
		Assert.Equal("[FFFF00]0[-]/2", Label("dailyTaskArray2/progressLabel"));
		Assert.False(DocFileData.checkDailyTaskReceive(2));
	}

	[Fact]
	public void SignInPaysOncePerDay()
	{
		Returning("");
		s.Do("tap awardBtn");
		// A save with no sign-in data starts at 0 days; one tap signs in, pays 100 coins and
		// removes the button.
		Assert.Equal("Sign in:[FFFF00]0[-] days", Label("commonDesSignLabel"));
		s.Do("tap monthSignParentObj/signButton");
		Assert.Equal("Sign in:[FFFF00]1[-] days", Label("commonDesSignLabel"));
		Assert.Null(s.Find("monthSignParentObj/signButton"));
		Assert.Equal(100, PlayerPrefs.GetInt("coinCount"));
	}

	[Fact]
	public void SlotMachineSpinsFreeThenForDiamonds()
	{
		// 30 diamonds cover one paid spin of 20 after the free one.
		Returning("\"diamondCount\":[\"i\",\"30\"]");
		s.Do("tap awardBtn");
		s.Do("tap slotButton");
		s.Do("tap slotParentGo/startBtn");
		// slotIsNotStart returning false means that a spin is running.
		Assert.False(UI_Slot.instance.slotIsNotStart());
		s.Do("wait 8");
		// Once the free spin has run, isSlotHaveTime is stored as 0 (the read's default is 1), so
		// the next spin is paid.
		Assert.Equal(0, PlayerPrefs.GetInt("isSlotHaveTime", 1));
		int diamonds = DocFileData.diamondCount;
		s.Do("tap slotParentGo/startBtn");
		// The paid spin takes 20 from whatever balance the free spin left.
		Assert.Equal(diamonds - 20, PlayerPrefs.GetInt("diamondCount"));
		Assert.False(UI_Slot.instance.slotIsNotStart());
	}

	[Fact]
	public void SlotMachineRefusesAPaidSpinWithoutDiamonds()
	{
		// isSlotHaveTime 0 leaves no free spin, and 19 is one short of the 20 a spin costs.
		Returning("\"diamondCount\":[\"i\",\"19\"],\"isSlotHaveTime\":[\"i\",\"0\"]");
		s.Do("tap awardBtn");
		s.Do("tap slotButton");
		s.Do("tap slotParentGo/startBtn");
		Assert.True(UI_Slot.instance.slotIsNotStart());
		Assert.Equal(19, DocFileData.diamondCount);
		// Instead of spinning, the diamond store opens with nothing spent.
		Assert.NotNull(s.Find("diamondAffordButton0"));
	}

	[Fact]
	public void DailyLoginRewardPaysTheNextDayOnLaunch()
	{
		// No serverTime is saved and boundsTime is "1", so launch pays the reward for day 2.
		File.WriteAllText(file, "{\"teachFlag\":[\"i\",\"8\"],\"boundsDay\":[\"i\",\"1\"],\"boundsTime\":[\"s\",\"1\"]}");
		// The reward is paid and its coins still fly to the top bar when the panel is closed.
		s = new HostSession(file);
		s.Do("wait 3.5");
		Assert.Equal(400, PlayerPrefs.GetInt("coinCount"));
		Assert.Equal(2, PlayerPrefs.GetInt("boundsDay"));
		// boundsDay moves to 2 and boundsTime to the current server time, which marks today's
		// reward as taken.
		Assert.Equal(PlatformCenter.serverTime.ToString(), PlayerPrefs.GetString("boundsTime"));
		s.Do("tap closeButton");
		Assert.Null(s.Find("closeButton"));
		Assert.NotNull(s.Find("startParentGo/startBtn"));
		s.Do("wait 2");
		// The coin label reaches 400 only after the fly animation, so 2 seconds pass first.
		Assert.Equal("400", Label("coinLab"));
		// The panel opened from liftBtn brings a closeButton back, yet boundsDay stays 2, so
		// nothing is paid again.
		s.Do("tap startParentGo/liftBtn");
		s.Do("wait 1");
		Assert.NotNull(s.Find("closeButton"));
		Assert.Equal(2, PlayerPrefs.GetInt("boundsDay"));
	}

	[Fact]
	public void GiftPackBuysPlaneThreeAndItemsForDiamonds()
	{
		// 350 diamonds pay the pack's 300, leaving the 50 asserted below.
		Returning("\"diamondCount\":[\"i\",\"350\"]");
		// The offer's end, set on this first start, is saved at once.
		Assert.Contains("\"firstLoadTime\"", File.ReadAllText(file));
		s.Do("tap mainParentGo/liftBtn");
		Assert.NotNull(s.Find("liftTimeLeftLabel"));
		// Pack 3 grants plane 3 and 10 resumeHealth items, sets isGetLift, and opens the store on
		// the plane.
		s.Do("tap liftAffordButton3");
		Assert.True(DocFileData.checkThisWarplaneBuy(3));
		Assert.Equal(50, PlayerPrefs.GetInt("diamondCount"));
		Assert.Equal(10, PlayerPrefs.GetInt("resumeHealthCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("isGetLift"));
		Assert.NotNull(s.Find("warplaneName"));
		s.Do("key escape");
		Assert.NotNull(s.Find("mainParentGo/storeBtn"));
		// Once the pack is bought, the main menu no longer shows its button.
		Assert.Null(s.Find("mainParentGo/liftBtn"));
	}

	[Fact]
	public void TopBarPurchasesGoToTheStoreAndStayUnpaid()
	{
		Returning("");
		// With no energy in the save, the label shows 30.
		Assert.Equal("30", Label("enemyLab"));
		// settings close to the title, so the main menu's bar has none
		Assert.Null(s.Find("itemParentGo/settingBtn"));
		s.Do("tap addCoinBtn");
		s.Do("tap coinAffordButton2");
		Assert.Equal("coin_2", Billing.Store.pending);
		// The second tab replaces the coin list with the diamond list.
		s.Do("tap affordChooseBtnArr1");
		Assert.NotNull(s.Find("diamondAffordButton5"));
		Assert.Null(s.Find("coinAffordButton0"));
		s.Do("tap purchaseCloseBtnArr0");
		s.Do("tap addEnemyBtn");
		s.Do("tap addPurchaseOKButton");
		Assert.Equal("enemgy_add", Billing.Store.pending);
		s.Do("wait 1");
		// Nothing queued is paid without Billing.Store.pay, so a second later coins are still 0
		// and energy still 30.
		Assert.Equal("0", Label("coinLab"));
		Assert.Equal("30", Label("enemyLab"));
		Assert.Equal(0, PlayerPrefs.GetInt("coinCount"));
	}
}
