/*
 * Holds the boss screen prefab's object references, which BossOfEnemyUI shows, hides and fills.
 * The array sizes match its loops: 3 types, 8 difficulties, 7 locks and 3 stars per difficulty.
 */
using UnityEngine;

public class BossOfEnemyUnit : MonoBehaviour {

    public GameObject bossBackgroundParent;

    public GameObject bossTypeParent;
    public GameObject bossTypeArrow;
    public GameObject bossTypeHowToGet;

    public GameObject[] bossTypeButton = new GameObject[3];

    public GameObject[] lockBossTypeObj = new GameObject[3];

    public GameObject[] bossTypeTimeBackground = new GameObject[3];

    public UILabel[] bossTypeTimeLeft = new UILabel[3];
    public UILabel[] bossTypeLastTime = new UILabel[3];

    public GameObject bossDifficultyParent;

    public GameObject bossDiffHowToGet;

    public UILabel bossDifficultyLastTimes;

    public GameObject bossDiffArrow;

    public GameObject[] bossDiffButton = new GameObject[8];
    /// <summary>
    /// Lock i covers difficulty button i + 1; difficulty 0 has no lock.
    /// </summary>
    public GameObject[] bossDiffLock = new GameObject[7];

    public UILabel bossAllStarCount;

    /// <summary>
    /// The stars for difficulty i sit at indexes i*3 to i*3+2.
    /// </summary>
    public GameObject[] bossStar = new GameObject[8 * 3];

}
