/*
 * Holds game-wide state as static fields that any code can read or write without holding an
 * instance. init fills platform, map, screen and plane values from other classes. The four jumpTo
 * methods each raise exactly one of the isToLevel, isToUpgrade, isToMain and isToNextLevel flags
 * and lower the other three, so at most one of these destinations is set after any of them runs.
 */
using System.Xml.Serialization;
using UnityEngine.Serialization;
using UnityEngine;

public class GunshipGameData : MonoBehaviour
{
    public static int howToGetIndex;
    public static int progress;
    public static float startLoadingTime;

	[FormerlySerializedAs("checkNetLinkTime")]
	public static float checkNetLinkingTime = 0f;

	[FormerlySerializedAs("firstLoading")]
    public static bool isFirstTimeLoading = true;

    [FormerlySerializedAs("gameEnd")]
    public static bool isGameEnd = false;

    [FormerlySerializedAs("gameMissionComplete")]
    public static int gameCompleteTask = 0;

    [FormerlySerializedAs("gamePause")]
    public static bool isGamePause = false;

    [FormerlySerializedAs("gameStart")]
    public static bool isGameStart = false;

    /// <summary>
    /// These three start at -1 and are not changed anywhere in this class.
    /// </summary>
    public static int howToGetBossDiff = -1;
    public static int howToGetBossType = -1;
    public static int howToGetCommonLevel = -1;

    [FormerlySerializedAs("isAddLevelMap")]
    public static bool hasAddLevelMap = false;

    public static bool isAddTreeShanPic = false;
    public static bool isBuyPlaneWeaponCombine = false;
    public static bool isEditor = true;
    public static bool isFirstTimeLoadGame = false;
    public static bool isFullState = false;
    public static bool isGounpMake = true;
    public static bool isInit = false;
    public static bool isNetLink = false;
    public static bool isTeach = false;
    public static bool isToLevel = false;
    public static bool isToLift = false;
    public static bool isToMain = false;
    public static bool isToNextLevel = false;
    public static bool isToUpgrade = false;
    public static bool isUpgradeHealth = false;
    public static bool isWantonlyMove = false;
    public static int level = 1;
    /// <summary>
    /// This default of 2 is overwritten in init with the value derived from level.
    /// </summary>
    public static int mapIndex = 2;
    public static Vector2 ngui_scale_vec = Vector2.zero;
    public static int planeIndex = 0;
    public static string s = "103|202|303|404|505";

    /// <summary>
    /// Call this before relying on isEditor, mapIndex, ngui_scale_vec or planeIndex. Every platform
    /// other than Android, including desktop and iOS, leaves isEditor true. mapIndex comes from the
    /// current level, so set level first. ngui_scale_vec is fixed at 1280 by 720, and planeIndex
    /// copies the choice stored in DocFileData.
    /// </summary>
    public static void init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            isEditor = false;
        }
        else
        {
            isEditor = true;
        }

        isInit = true;
        mapIndex = All_Powerful_Func.getMapIndexByLevel(level);
        ngui_scale_vec = new Vector2(1280f, 720f);
        planeIndex = DocFileData.choosePlaneIndex;
    }

    public static void jumpToLevel()
    {
        isToLevel = true;
        isToUpgrade = false;
        isToMain = false;
        isToNextLevel = false;
    }

    /// <summary>
    /// This differs from the other jumps in also clearing isFirstTimeLoadGame. isToLift is left
    /// unchanged by all four jumps.
    /// </summary>
    public static void jumpToMain()
    {
        isFirstTimeLoadGame = false;
        isToLevel = false;
        isToUpgrade = false;
        isToMain = true;
        isToNextLevel = false;
    }

    public static void jumpToNextLevel()
    {
        isToLevel = false;
        isToUpgrade = false;
        isToMain = false;
        isToNextLevel = true;
    }

    public static void jumpToUpgrade()
    {
        isToLevel = false;
        isToUpgrade = true;
        isToMain = false;
        isToNextLevel = false;
    }
}
