/*
 * Keeps the player's progress in static fields and mirrors them to PlayerPrefs. init fills in
 * new-player defaults, builds the starting weapon state from the weapon and plane tables, then
 * runs sync in load mode so stored values replace those defaults. save runs sync in write mode and
 * flushes. The pref helpers share the isLoad flag, which decides whether each key is read or
 * written. Most setters change one field and write only that key; several (setLevelPass,
 * setPowerCount, saveSounds, saveBounds) write a field that callers have already changed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The player's saved state. Every field is static and kept in PlayerPrefs under its own name;
/// arrays are one '|'-joined string per key (the plane loads, which hold '|', are joined by ',').
/// </summary>
public static class DocFileData
{
	const int ENEMY_MAX = 30;		//a new player's energy cap
	const int BOSS_CHANCE = 3;		//daily chances per open boss type
	const int PIECE_MAX = 100;		//pieceTypeCount length (item arrayIndex < 100)
	//bits of teachFlag
	const int TEACH_ASK_HELP = 1, TEACH_TASK_PROGRESS = 2, TEACH_USE_LIFT = 4, PASS_LEVEL_ONE = 8,
		FIRST_MORE_GAME = 16, TEACH_ADD_HEALTH = 32, TEACH_RESUME_HEALTH = 64, TEACH_RESUME_WEAPON = 128;

	public static bool isInit = false;
	/// <summary>
	/// True only inside sync(true); at every other time each pref helper writes its value.
	/// </summary>
	static bool isLoad = false;

	public static int coinCount, diamondCount, enemyCount, enemyMaxCount, resumeHealthCount, resumeWeaponCount;
	public static int isAwardDouble, isAdFree, isSlotHaveTime, isOverDisplayView, liftTimeOver, isGetLift;
	public static int havePlane, choosePlaneIndex, canBuyPlaneIndex;
	public static int levelPass, BosslevelPass_xt, isPlayBoss, bigMapLock;
	public static int powerCount, isStartPower, planeBanlanceLevel;
	public static int teachFlag, dailyTaskComplete, dailyTaskReceive, isHaveAccom;
	public static int boundsDay, monthSignData, monthSignMonth;
	public static long boundsTime;
	public static float sound, music;
	public static long serverTime;
	public static string firstLoadTime;
	public static string[] planeLoadWeaponStr;
	public static int[] planeHealthLevel, weaponTypeLevel, weaponTypeNowClip, pieceTypeCount, levelStar, bossChanLeftTimes;
	public static int[] dailyTaskData, accomplishmentStage, accomplishmentProgressData;

	/// <summary>
	/// Loads once per run. A new player starts on level 1 with plane 0 and the first weapon of each
	/// of its load slots (as UI_Shop.buyWarplaneSetLoadArmament builds them), each at level 0 with a
	/// full clip.
	/// </summary>
	public static void init()
	{
		// A second call returns at once, so the fields are never reset mid-run.
		if (isInit)
			return;
		isInit = true;
		coinCount = diamondCount = resumeHealthCount = resumeWeaponCount = isAwardDouble = isAdFree = 0;
		isOverDisplayView = liftTimeOver = isGetLift = choosePlaneIndex = canBuyPlaneIndex = 0;
		isPlayBoss = bigMapLock = powerCount = isStartPower = planeBanlanceLevel = teachFlag = dailyTaskComplete = dailyTaskReceive = isHaveAccom = 0;
		boundsDay = monthSignData = monthSignMonth = 0;
		boundsTime = 0;
		// Energy starts full, at the cap.
		enemyCount = enemyMaxCount = ENEMY_MAX;
		// havePlane 1 sets bit 0, meaning plane 0 is owned; isSlotHaveTime starts at 1 until
		// haveSlot clears it.
		havePlane = levelPass = BosslevelPass_xt = isSlotHaveTime = 1;
		sound = music = 1f;
		serverTime = 0;
		// DateTime.ToString uses the current culture, so whoever reads the value back must parse
		// it the same way.
		firstLoadTime = DateTime.Now.AddDays(3).ToString();
		// Plane 0 is owned at health level 0; -1 marks the other seven as not owned.
		planeHealthLevel = new int[] { 0, -1, -1, -1, -1, -1, -1, -1 };
		pieceTypeCount = new int[PIECE_MAX];
		levelStar = new int[124];
		// -1 keeps every boss type closed until resetBoss opens them.
		bossChanLeftTimes = new int[] { -1, -1, -1 };
		// Sized to the seven daily slots of DailyTaskUI and the fourteen achievement types, one
		// entry per type index.
		dailyTaskData = new int[7];
		accomplishmentStage = new int[14];
		accomplishmentProgressData = new int[14];

		// weapon table: 0 id, 3 capacity, 4 clip; plane table: 17..21 load slots
		List<List<string>> weapon = new List<List<string>>(), plane = new List<List<string>>();
		All_Powerful_Func.readCvs(weapon, "Table/weapon_noclip");
		All_Powerful_Func.readCvs(plane, WarplaneLoadCvsReader.PLANE_LOAD_CVS_READER_PATH);
		// Both weapon arrays are indexed by weapon table row, not by weapon id.
		weaponTypeLevel = new int[weapon.Count];
		weaponTypeNowClip = new int[weapon.Count];
		for (int i = 0; i < weapon.Count; i++)
			weaponTypeLevel[i] = -1;
		string load = "";
		// Columns 17 to 21 of the first plane row are plane 0's five load slots.
		for (int j = 17; j <= 21; j++)
		{
			// Only the first id of a cell is loaded; example: a cell "12|3" splits into two ids
			// and puts 12 in the slot.
			string[] ids = plane[0][j].Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
			if (ids.Length > 1)//WarplaneLoadCvsReader drops a one-id cell
			{
				load += ids[0];
				for (int i = 0; i < weapon.Count; i++)
				{
					if (weapon[i][0] == ids[0])
					{
						int clip = All_Powerful_Func.parseStrToInt(weapon[i][4]);
						weaponTypeLevel[i] = 0;
						// A clip of -1 keeps the weapon unlimited; otherwise the clip is capacity
						// times clip, e.g. capacity 20 and clip 3 give 60.
						weaponTypeNowClip[i] = clip == -1 ? -1 : All_Powerful_Func.parseStrToInt(weapon[i][3]) * clip;
					}
				}
			}
			// Every slot adds a '|' even when empty; example: valid ids 12 in the first slot and 7
			// in the third give "12||7|||".
			load += "|";
		}
		// Only plane 0 has a load; the other seven entries are empty.
		planeLoadWeaponStr = new string[] { load, "", "", "", "", "", "", "" };
		// Loading comes after the defaults, so stored keys win and missing keys keep them; the
		// defaults are written only when save runs.
		sync(true);
		//the gift pack's end is kept from the first start on
		prefStr("firstLoadTime", firstLoadTime);
	}

	/// <summary>
	/// Writes every field, since some are changed directly (isAdFree, choosePlaneIndex, the loads).
	/// </summary>
	public static void save()
	{
		// Writes every key through the helpers, then PlayerPrefs.Save flushes them to storage.
		sync(false);
		PlayerPrefs.Save();
	}

	static void sync(bool load)
	{
		isLoad = load;
		coinCount = prefInt("coinCount", coinCount);
		diamondCount = prefInt("diamondCount", diamondCount);
		enemyCount = prefInt("enemyCount", enemyCount);
		enemyMaxCount = prefInt("enemyMaxCount", enemyMaxCount);
		resumeHealthCount = prefInt("resumeHealthCount", resumeHealthCount);
		resumeWeaponCount = prefInt("resumeWeaponCount", resumeWeaponCount);
		isAwardDouble = prefInt("isAwardDouble", isAwardDouble);
		isAdFree = prefInt("isAdFree", isAdFree);
		isSlotHaveTime = prefInt("isSlotHaveTime", isSlotHaveTime);
		isOverDisplayView = prefInt("isOverDisplayView", isOverDisplayView);
		liftTimeOver = prefInt("liftTimeOver", liftTimeOver);
		isGetLift = prefInt("isGetLift", isGetLift);
		havePlane = prefInt("havePlane", havePlane);
		choosePlaneIndex = prefInt("choosePlaneIndex", choosePlaneIndex);
		canBuyPlaneIndex = prefInt("canBuyPlaneIndex", canBuyPlaneIndex);
		levelPass = prefInt("levelPass", levelPass);
		BosslevelPass_xt = prefInt("BosslevelPass_xt", BosslevelPass_xt);
		isPlayBoss = prefInt("isPlayBoss", isPlayBoss);
		bigMapLock = prefInt("bigMapLock", bigMapLock);
		powerCount = prefInt("powerCount", powerCount);
		isStartPower = prefInt("isStartPower", isStartPower);
		planeBanlanceLevel = prefInt("planeBanlanceLevel", planeBanlanceLevel);
		teachFlag = prefInt("teachFlag", teachFlag);
		dailyTaskComplete = prefInt("dailyTaskComplete", dailyTaskComplete);
		isHaveAccom = prefInt("isHaveAccom", isHaveAccom);
		dailyTaskReceive = prefInt("dailyTaskReceive", dailyTaskReceive);
		boundsDay = prefInt("boundsDay", boundsDay);
		// PlayerPrefs holds no long type, so the longs go through strings.
		boundsTime = long.Parse(prefStr("boundsTime", boundsTime.ToString()));
		monthSignData = prefInt("monthSignData", monthSignData);
		monthSignMonth = prefInt("monthSignMonth", monthSignMonth);
		sound = prefFloat("sound", sound);
		music = prefFloat("music", music);
		serverTime = long.Parse(prefStr("serverTime", serverTime.ToString()));
		firstLoadTime = prefStr("firstLoadTime", firstLoadTime);
		// When loading, the stored string replaces the whole array, so its length follows the
		// stored commas, not the default eight entries.
		planeLoadWeaponStr = prefStr("planeLoadWeaponStr", string.Join(GlobalDefineData.COMMA_SPERTATE_STR, planeLoadWeaponStr)).Split(GlobalDefineData.COMMA_SPERTATE_CHAR);
		// prefArr fills arrays in place, so their lengths stay fixed; stored items past the length
		// are ignored.
		prefArr("planeHealthLevel", planeHealthLevel);
		prefArr("weaponTypeLevel", weaponTypeLevel);
		prefArr("weaponTypeNowClip", weaponTypeNowClip);
		prefArr("pieceTypeCount", pieceTypeCount);
		prefArr("levelStar", levelStar);
		prefArr("bossChanLeftTimes", bossChanLeftTimes);
		prefArr("dailyTaskData", dailyTaskData);
		prefArr("accomplishmentStage", accomplishmentStage);
		prefArr("accomplishmentProgressData", accomplishmentProgressData);
		// Cleared so that later setter calls write instead of read.
		isLoad = false;
	}

	//While loading: the stored value, or v when none. Otherwise: writes v.
	static int prefInt(string key, int v)
	{
		// PlayerPrefs returns v when the key is missing, so a new player keeps the default.
		if (isLoad)
			return PlayerPrefs.GetInt(key, v);
		PlayerPrefs.SetInt(key, v);
		return v;
	}

	static float prefFloat(string key, float v)
	{
		if (isLoad)
			return PlayerPrefs.GetFloat(key, v);
		PlayerPrefs.SetFloat(key, v);
		return v;
	}

	static string prefStr(string key, string v)
	{
		if (isLoad)
			return PlayerPrefs.GetString(key, v);
		PlayerPrefs.SetString(key, v);
		return v;
	}

	//While loading: overwrites v with the stored items; missing items keep their defaults.
	static void prefArr(string key, int[] v)
	{
		if (!isLoad)
		{
			// Arrays are stored as one string with items joined by '|'.
			PlayerPrefs.SetString(key, string.Join(GlobalDefineData.VERTICAL_SPERTATE_STR, v));
			return;
		}
		// A missing key reads as "", which splits into one empty item; the s[i] != "" test stops
		// there and all defaults stay.
		string[] s = PlayerPrefs.GetString(key, "").Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
		// Example: "3|5" into the seven-item dailyTaskData sets items 0 and 1 and leaves 2 to 6
		// unchanged.
		for (int i = 0; i < s.Length && i < v.Length && s[i] != ""; i++)
			v[i] = All_Powerful_Func.parseStrToInt(s[i]);
	}

	static bool checkTeach(int bit)
	{
		return (teachFlag & bit) != 0;
	}

	static void haveTeach(int bit)
	{
		teachFlag |= bit;
		// Each tutorial bit is written as soon as it is set.
		prefInt("teachFlag", teachFlag);
	}

	//Tutorials nothing sets: the first check records them.
	static bool checkAndHaveTeach(int bit)
	{
		// Returns the state before marking, so the first call gives false and every later call
		// gives true.
		bool b = checkTeach(bit);
		haveTeach(bit);
		return b;
	}

	public static void saveCoin(int count)
	{
		// count may be negative to spend; there is no lower clamp here.
		coinCount = prefInt("coinCount", coinCount + count);
	}

	public static void saveDiamond(int count)
	{
		diamondCount = prefInt("diamondCount", diamondCount + count);
	}

	public static void saveEnemy(int count, bool isCanOverMax)
	{
		// Clamped at 0 from below; nothing caps it from above here.
		enemyCount = prefInt("enemyCount", Mathf.Max(0, enemyCount + count));
	}

	public static void addMaxEnemy()
	{
		// Example: cap 30 and energy 12 become cap 40 and energy 40; energy already above the new
		// cap is kept.
		enemyMaxCount = prefInt("enemyMaxCount", enemyMaxCount + 10);
		enemyCount = prefInt("enemyCount", Mathf.Max(enemyCount, enemyMaxCount));
	}

	public static void saveResumeHealth(int count)
	{
		resumeHealthCount = prefInt("resumeHealthCount", resumeHealthCount + count);
	}

	public static void saveResumeWeapon(int count)
	{
		resumeWeaponCount = prefInt("resumeWeaponCount", resumeWeaponCount + count);
	}

	public static void addPieceCount(int arrayIndex, int count)
	{
		// arrayIndex must be below PIECE_MAX (100), or the array indexer throws.
		pieceTypeCount[arrayIndex] += count;
		prefArr("pieceTypeCount", pieceTypeCount);
	}

	public static void setPrizeDouble()
	{
		isAwardDouble = prefInt("isAwardDouble", 1);
	}

	public static bool checkThisWarplaneBuy(int index)
	{
		// Example: havePlane 5 (binary 101) means planes 0 and 2 are owned.
		return (havePlane & 1 << index) != 0;
	}

	public static void buyWarplane(int index)
	{
		havePlane = prefInt("havePlane", havePlane | 1 << index);
	}

	public static void chooseWarplane(int index)
	{
		choosePlaneIndex = prefInt("choosePlaneIndex", index);
	}

	public static void haveCanBuyWarplane(int index)
	{
		canBuyPlaneIndex = prefInt("canBuyPlaneIndex", index);
	}

	public static void setWarplaneLoadWeaponBuy(int index, string load)
	{
		// index selects one of the plane load entries; the whole list is rewritten under one key.
		planeLoadWeaponStr[index] = load;
		prefStr("planeLoadWeaponStr", string.Join(GlobalDefineData.COMMA_SPERTATE_STR, planeLoadWeaponStr));
	}

	//-1 not owned, 0 when bought
	public static void addWarplaneHealthLevel(int index)
	{
		// A plane bought from -1 reaches level 0, so it must be bought before it is upgraded.
		planeHealthLevel[index]++;
		prefArr("planeHealthLevel", planeHealthLevel);
	}

	//true = owned (level >= 0)
	public static bool checkThisWeaponIsLocked(int arrayIndex)
	{
		return weaponTypeLevel[arrayIndex] >= 0;
	}

	public static void weaponLevelUp(int arrayIndex)
	{
		weaponTypeLevel[arrayIndex]++;
		prefArr("weaponTypeLevel", weaponTypeLevel);
	}

	//-1 (unlimited) stays; otherwise adds count, so 0 + -1 also becomes unlimited
	public static void setWeaponAddClip(int arrayIndex, int count)
	{
		if (weaponTypeNowClip[arrayIndex] != -1)
			weaponTypeNowClip[arrayIndex] += count;
		prefArr("weaponTypeNowClip", weaponTypeNowClip);
	}

	//stars: bits 0..2 of levelStar[level-1]
	public static void setLevelPass()
	{
		// Stores whatever levelPass the caller has already set.
		prefInt("levelPass", levelPass);
	}

	public static void setLevelStar(int levelIndex, int bit)
	{
		// bit is 0, 1 or 2, one per star of the level.
		levelStar[levelIndex] |= 1 << bit;
		prefArr("levelStar", levelStar);
	}

	public static int getStarCount(int star)
	{
		// Counts the three low bits; example: 5 (binary 101) gives 2 stars.
		return (star & 1) + (star >> 1 & 1) + (star >> 2 & 1);
	}

	public static int getLevelStarCount(int levelIndex)
	{
		return getStarCount(levelStar[levelIndex]);
	}

	public static int getAllStarCount()
	{
		int count = 0;
		for (int i = 0; i < levelStar.Length; i++)
			count += getStarCount(levelStar[i]);
		return count;
	}

	public static void passLevelOne()
	{
		haveTeach(PASS_LEVEL_ONE);
	}

	public static bool checkHavePassLevelOne()
	{
		return checkTeach(PASS_LEVEL_ONE);
	}

	//boss levels: 101.., 8 per type
	public static bool checkIsBossLevel(int level)
	{
		return level >= GlobalDefineData.BOSS_START_LEVEL;
	}

	public static bool checkThisBossLevelCanPlay(int level)
	{
		// Example: level BOSS_START_LEVEL + 9 gives type 1; a type whose chances are -1 or 0
		// cannot be played.
		return bossChanLeftTimes[(level - GlobalDefineData.BOSS_START_LEVEL) / 8] > 0;
	}

	public static int getBossLevelTypeCount(int type)
	{
		return bossChanLeftTimes[type];
	}

	public static void setBossData(int level)
	{
		int type = (level - GlobalDefineData.BOSS_START_LEVEL) / 8;
		// Closed (-1) and used-up (0) counts stay as they are.
		if (bossChanLeftTimes[type] > 0)
			bossChanLeftTimes[type]--;
		prefArr("bossChanLeftTimes", bossChanLeftTimes);
	}

	//type0 Mon/Thu/Sun, type1 Tue/Fri/Sun, type2 Wed/Sat/Sun (dayOfWeek 0 = Sunday)
	public static void resetBoss(int dayOfWeek)
	{
		for (int i = 0; i < bossChanLeftTimes.Length; i++)
			bossChanLeftTimes[i] = dayOfWeek == 0 || dayOfWeek % 3 == (i + 1) % 3 ? BOSS_CHANCE : -1;
		prefArr("bossChanLeftTimes", bossChanLeftTimes);
		isPlayBoss = prefInt("isPlayBoss", 1);
	}

	public static void setBossLevelPass()
	{
		prefInt("BosslevelPass_xt", BosslevelPass_xt);
	}

	public static void haveLockBigMap(int index)
	{
		// Only raises the stored index, never lowers it.
		bigMapLock = prefInt("bigMapLock", Mathf.Max(bigMapLock, index));
	}

	public static void setPowerCount()
	{
		prefInt("powerCount", powerCount);
	}

	public static void startPower()
	{
		isStartPower = prefInt("isStartPower", 1);
	}

	public static void saveSounds()
	{
		prefFloat("sound", sound);
		prefFloat("music", music);
	}

	public static void setWarplaneBalanceLevel()
	{
		prefInt("planeBanlanceLevel", planeBanlanceLevel);
	}

	//bit i of dailyTaskComplete = slot i done
	public static bool checkDailyTaskComplete(int index)
	{
		return (dailyTaskComplete & 1 << index) != 0;
	}

	public static void setDailyTaskData(int index, int data)
	{
		dailyTaskData[index] = data;
		prefArr("dailyTaskData", dailyTaskData);
	}

	public static void setDialyTaskComplete(int index)
	{
		dailyTaskComplete = prefInt("dailyTaskComplete", dailyTaskComplete | 1 << index);
	}

	//done slots except the last, whose progress is this count
	public static int getDailyTaskCompleteCount()
	{
		int count = 0;
		// Example: slots 0, 2 and 6 done gives 2, since slot 6 is left out.
		for (int i = 0; i < dailyTaskData.Length - 1; i++)
			if (checkDailyTaskComplete(i))
				count++;
		return count;
	}

	//bit i of dailyTaskReceive = slot i's award taken
	public static bool checkDailyTaskReceive(int index)
	{
		return (dailyTaskReceive & 1 << index) != 0;
	}

	//a new day: every daily task starts over
	public static void resetDailyTask()
	{
		// Clears the completion bits, the received bits and every progress value, then writes all
		// three keys.
		dailyTaskComplete = prefInt("dailyTaskComplete", 0);
		dailyTaskReceive = prefInt("dailyTaskReceive", 0);
		Array.Clear(dailyTaskData, 0, dailyTaskData.Length);
		prefArr("dailyTaskData", dailyTaskData);
	}

	public static void receiveDailyTask(int index)
	{
		dailyTaskReceive = prefInt("dailyTaskReceive", dailyTaskReceive | 1 << index);
	}

	public static void saveBounds()
	{
		prefInt("boundsDay", boundsDay);
		prefStr("boundsTime", boundsTime.ToString());
	}

	public static void saveMonthSign()
	{
		prefInt("monthSignData", monthSignData);
		prefInt("monthSignMonth", monthSignMonth);
	}

	public static void haveSlot()
	{
		// Once cleared, nothing in this class sets it back to 1.
		isSlotHaveTime = prefInt("isSlotHaveTime", 0);
	}

	public static void saveServerTime()
	{
		prefStr("serverTime", serverTime.ToString());
	}

	public static void setAccomProgressData(int typeIndex, int count)
	{
		// Adds to the stored progress rather than replacing it.
		accomplishmentProgressData[typeIndex] += count;
		prefArr("accomplishmentProgressData", accomplishmentProgressData);
	}

	public static void haveCompleteAccom()
	{
		isHaveAccom = prefInt("isHaveAccom", 1);
	}

	public static void receiveAccom(int typeIndex)
	{
		// Moves the type on to its next stage, one per award taken.
		accomplishmentStage[typeIndex]++;
		prefArr("accomplishmentStage", accomplishmentStage);
	}

	public static void setBuyLift()
	{
		isGetLift = prefInt("isGetLift", 1);
	}

	public static bool checkTeachAskHelp()
	{
		return checkTeach(TEACH_ASK_HELP);
	}

	public static void haveTeachAskHelp()
	{
		haveTeach(TEACH_ASK_HELP);
	}

	public static bool chechHaveTaskProgress()
	{
		return checkTeach(TEACH_TASK_PROGRESS);
	}

	public static void haveTaskProgress()
	{
		haveTeach(TEACH_TASK_PROGRESS);
	}

	public static bool checkCanShowLift()
	{
		// True until the lift tutorial bit is set.
		return !checkTeach(TEACH_USE_LIFT);
	}

	public static void haveTeachUseLift()
	{
		haveTeach(TEACH_USE_LIFT);
	}

	public static bool checkHaveTeachAddHealth()
	{
		return checkAndHaveTeach(TEACH_ADD_HEALTH);
	}

	public static bool checkHaveResumeHealth()
	{
		return checkAndHaveTeach(TEACH_RESUME_HEALTH);
	}

	public static bool checkHaveResumeWeapon()
	{
		return checkAndHaveTeach(TEACH_RESUME_WEAPON);
	}

	//false until the tutorial level 1 is passed: Start then goes to level 1
	public static bool checkIsTouchStart()
	{
		return checkHavePassLevelOne();
	}

	//false: the daily bonus opens by itself
	public static bool checkIsFirstMoreGame()
	{
		return checkTeach(FIRST_MORE_GAME);
	}
}
