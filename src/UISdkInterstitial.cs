/*
 * Drives a cross-promotion popup with three promo entries. Each time it is enabled, it picks
 * random review counts, copies the large promo textures from MoreGames and starts on a random
 * entry. Update rotates the featured entry every 2 seconds, which refreshes the icon, title and
 * review label and re-centers the grid. Once a second it also recolors the page dots to match the
 * current entry. Clicking a large picture opens that entry's link and writes 5 under its
 * SpecialURL key, which CytarenSdk counts to lower its house-ad chance; download opens the
 * featured entry and close hides the panel.
 */
using UnityEngine;

public class UISdkInterstitial : MonoBehaviour
{
    public GameObject thisGame;

    public GameObject[] sprites;

    public GameObject[] dots;

    public GameObject iconObj;
    public GameObject btnDownload;
    public GameObject btnClose;

    public GameObject lable_gameName;
    public GameObject lable_pinglunNum;

    public bool isQuit = false;
    private float timer = 0f;

    private string[] pinglunNum = new string[3];

    public GameObject[] bigPic;
    public string[] bigURL;

    public UIGrid uigrid;

    /// <summary>
    /// Every picture sprite opens its own link; the download and close handlers are wired only when
    /// both buttons are assigned.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            UIEventListener.Get(sprites[i]).onClick = OpenBigURL;
        }
        if ((btnDownload != null) && (btnClose != null))
        {
            UIEventListener.Get(btnDownload).onClick = OpenCurBannerUrl;
            UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        }
    }

    void Update()
    {
        UpdateCurBanner();
        CheckDot();
    }
    private int _index = 0;

    private long bigPicShowTime = 0;

    private void UpdateCurBanner()
    {
        long timeTicks = System.DateTime.UtcNow.Ticks;
        // GetDurationSec truncates, so a switch needs at least 2 full seconds; _index then cycles
        // 0, 1, 2, 0.
        if (GetDurationSec(timeTicks - bigPicShowTime) >= 2)
        {
            bigPicShowTime = timeTicks;
            _index++;
            if (_index > 2)
            {
                _index = 0;
            }
            InitNum();
        }
    }
    private void OnEnable()
    {
        for (int i = 0; i < 3; i++)
        {
            pinglunNum[i] = GetPinglunNum();
        }
        // Both timers restart on enable, so the first rotation and dot refresh come a full
        // interval after the panel opens.
        bigPicShowTime = System.DateTime.UtcNow.Ticks;
        dotShowTime = bigPicShowTime;
        Init();
    }

    private int GetDurationSec(long _curTicks)
    {
        // There are 10,000,000 ticks per second, so 25,000,000 ticks gives 2.
        int _second = (int)(_curTicks / 10000000);
        return _second;
    }
    private void Init()
    {

        Debug.Log("interstitial pop...");
        for (int i = 0; i < bigPic.Length; i++)
        {
            bigPic[i].GetComponent<UITexture>().mainTexture = MoreGames.Instance.big_sprite[i];
        }

        _index = Random.Range(0, 3);
        if (_index > 2)
        {
            _index = 0;
        }
        InitNum();
    }

    /// <summary>
    /// Indexes sprites and pinglunNum with _index, so both need at least three entries.
    /// </summary>
    private void InitNum()
    {
        uigrid.Reposition();

        if (iconObj != null)
        {
            iconObj.GetComponent<UITexture>().mainTexture = MoreGames.Instance.GetBannerIconTexture(_index);
        }

        if (lable_gameName != null)
        {
            lable_gameName.GetComponent<UILabel>().text = MoreGames.Instance.GetBannerTitle(_index);
        }
        if (lable_pinglunNum != null)
        {
            lable_pinglunNum.GetComponent<UILabel>().text = pinglunNum[_index];
        }

        uigrid.GetComponent<UICenterOnChild>().CenterOn(sprites[_index].transform);
    }

    private string GetPinglunNum()
    {
        // Range(1000, 5000) yields 1000 to 4999; 3042 gives numL 3 and numR 42, producing "(3,42)"
        // with no zero padding.
        int pinglunCount = Random.Range(1000, 5000);
        int numL = pinglunCount / 1000;
        int numR = pinglunCount % 1000;
        string result = "(" + numL + "," + numR + ")";
        return result;
    }

    private long dotShowTime = 0;
    private void CheckDot()
    {
        long timeTicks = System.DateTime.UtcNow.Ticks;
        int timeDuration = GetDurationSec(timeTicks - dotShowTime);
        // Dots refresh at most once a second, so the highlight can trail a banner switch by up to
        // a second.
        if (timeDuration >= 1)
        {
            dotShowTime = timeTicks;
            int _showDot = _index;
            for (int i = 0; i < dots.Length; i++)
            {
                if (i == _showDot)
                {
                    dots[i].GetComponent<UISprite>().color = Color.white;
                }
                else
                {
                    dots[i].GetComponent<UISprite>().color = Color.gray;
                }
            }
        }
    }

    private void OpenBigURL(GameObject obj)
    {
        // Everything after the sixth character of the clicked object's name is parsed as a 1-based
        // number, so a suffix of "2" selects entry 1.
        string bigStr = obj.name.Substring(6);
        int _index = int.Parse(bigStr) - 1;

        #region
        MoreGames.Instance.ClickSpecialUrl(_index);

        // Value 5 marks this game as clicked, which lowers the house-ad chance in
        // CytarenSdk.PopLocalAdTimes.
        PlayerPrefs.SetInt("SpecialURL" + _index, 5);
        #endregion

        Debug.Log(obj.name + "111111");
    }

    private void OpenCurBannerUrl(GameObject _obj)
    {
        // Opens the entry currently featured by the rotation.
        MoreGames.Instance.ClickSpecialUrl(_index);
    }

    public void QuitGame_BtnNo()
    {
        gameObject.SetActive(false);
    }

    public void QuitGame_BtnYes()
    {
        Application.Quit();
    }

    public void QuitGame_BtnMoreGame()
    {
        MoreGames.Instance.OpenMoreGamesFromQuit();
    }
    public void OnBtnCloseClick(GameObject _obj)
    {
        gameObject.SetActive(false);

    }
    public void OnDownloadClick()
    {

    }
}
