/*
 * Acts as a persistent singleton hub for ads, a purchase flow and a cross-promotion panel. Start
 * calls OnInit, which runs the pay, Unity Ads, Google rewarded-video and Android interstitial
 * setup once per process (guarded by the static IsAdInitDone), then instantiates the more-games
 * prefab if one is assigned. Rewarded video requests try the Unity Ads "rewardedVideo" placement
 * first and fall back to the Google rewarded client, which reports completion through a stored
 * static callback. Interstitial requests that find no loaded ad may show a house ad instead, with
 * a chance that drops as more SpecialURL promo entries are marked clicked. Ad clients, callbacks
 * and the video cooldown deadline are static, so they are shared across scenes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Android;
using UnityEngine.Advertisements;

public class CytarenSdk : MonoBehaviour
{
    public GameObject moregameObj;
    public string UCAppId;
    public string UCAppName;
    public string uMengKey;
    public const int POS_TOP = 0;
    public const int POS_BTOM = 1;
    public const int TYPE_BIG = 0;
    public const int TYPE_SMALL = 1;
    private const int AD_DURATION = 120;
    public const string SpecialURL = "SpecialURL";
    public List<string> iapItemIntegrateId;
    public List<string> intouchIapItemOriginId;
    public List<string> iapItemOriginId;
    private GameObject curMoreGameObj;
    private string _log;
    public string logInfo { get { return _log; } }


    /// <summary>
    /// Static coin total changed only by TestPaySuc.
    /// </summary>
    private static int curCoin;
    private AndroidJavaObject mActivity;
    /// <summary>
    /// Number of promo entries (0 to 3) marked clicked, cached from PlayerPrefs in Start;
    /// ShowLocalAd re-reads storage while this is below 3.
    /// </summary>
    private static int pop_localAd_times = 0;
    /// <summary>
    /// House ads shown this session; ShowLocalAd stops at 3 and Start resets it to 0.
    /// </summary>
    private int curPopTimes = 0;
    private bool isFirst;
    public string intouchAppId = string.Empty;
    public string intouchAppKey = string.Empty;
    public string curGamePackage = string.Empty;
    private static int pause_index = 0;
    private static int resume_index = 0;
    private static bool homeAd = false;
    private static bool handAd = false;

    private void InitMoreGame()
    {
            if (moregameObj != null)
            {
                curMoreGameObj = Instantiate(moregameObj) as GameObject;
            }
    }

    public void OpenMoreGame()
    {
        MoreGames.Instance.OpenMoreGames();
    }

    public void CloseMoreGame()
    {
        MoreGames.Instance.CloseMoreGames();
    }

    public void OpenQuitGame()
    {
        MoreGames.Instance.OpenQuitGame();
    }

    public void CloseQuitGame()
    {
        MoreGames.Instance.CloseQuitGame();
    }
    public static event Action VideoComplete;
    public static event Action<string> PaySuccess;

    /// <summary>
    /// The setup inside the guard runs once per process because IsAdInitDone is static, but
    /// InitMoreGame is outside it, so each call instantiates another copy of an assigned prefab.
    /// </summary>
    public void OnInit()
    {
        if (IsAdInitDone == false)
        {   
            IsAdInitDone = true;
            InitPay();
            InitVideoAd();
            InitAd();
        }
        InitMoreGame();
    }

    /// <summary>
    /// Static clients outlive scene loads and are shared by the static helpers below.
    /// </summary>
    private static GoogleMobileAds.Android.InterstitialClient interstitialAd;
    private static GoogleMobileAds.Android.BannerClient bannerAd;
    private static GoogleMobileAds.Android.RewardBasedVideoAdClient videoAd;

    private static GoogleMobileAds.Api.BannerView bannerView;
    private static String admobVideoId="YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";
    #region unity ad video 

    public void InitVideoAd()
    {
        Advertisement.Initialize(unityVideoId, false);
        // Restores the deadline written by SetLastWatchTime; with nothing saved the default is the
        // current time, so IsCoolingDownOver turns true almost at once.
        nextWatchDateTime = DateTime.Parse(PlayerPrefs.GetString(watchVideoTimeTag, DateTime.Now.ToString()));
        // CreateVideoAd also issues the first rewarded-video load, so a video can be ready before
        // the first request.
        CreateVideoAd();
    }

    public void TestVideoSuc()
    {

    }

    #endregion


    #region admob

    private string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    private string adBannerId = "YOUR_ADMOB_BANNER_UNIT_ID";

    #endregion

    #region unity

    private string unityVideoId = "YOUR_UNITY_ADS_GAME_ID";
    #endregion

    private static Action admobVideoComplete;
    private static string lastWatchVideoTime=string.Empty;
    private static string watchVideoTimeTag = "watchVideoTime";

    private static float collingDownTime = 60 * 60;
    private static DateTime lastWatchDateTime;
    private static DateTime nextWatchDateTime;

    private static Action _handleFinished;
    private static Action _handleSkipped;
    private static Action _handleFailed;
    private static Action _onContinue;

    private AndroidJavaObject currentActivity;
    private AndroidJavaClass jc;

    private static CytarenSdk _instance = null;

    private static string debug_test = String.Empty;
    /// <summary>
    /// The interstitial is reloaded after each close so the next ShowInterstitial can find a loaded
    /// ad.
    /// </summary>
    private void OnAdClosed(object sender, EventArgs e)
    {

        LoadInterstitialAd();
    }

    /// <summary>
    /// Invokes whatever callback ShowVideoAd stored last; the field is not cleared afterwards, so a
    /// later reward runs the same callback again unless it is replaced.
    /// </summary>
    private static void OnRewardedVideoComplete(object sender, GoogleMobileAds.Api.Reward _reward)
    {
        if (admobVideoComplete != null)
        {
            admobVideoComplete();
        }
    }
    private static void CreateVideoAd()
    {
        videoAd = (GoogleMobileAds.Android.RewardBasedVideoAdClient)GoogleMobileAds.GoogleMobileAdsClientFactory.BuildRewardBasedVideoAdClient();
        videoAd.CreateRewardBasedVideoAd();
        videoAd.OnAdRewarded -= OnRewardedVideoComplete;
        videoAd.OnAdRewarded += OnRewardedVideoComplete;
        LoadAdmobVideoAd();

    }

    private static void LoadAdmobVideoAd()
    {
        GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder();
        GoogleMobileAds.Api.AdRequest request = builder.Build();

        videoAd.LoadAd(request, CytarenSdk.admobVideoId);
    }
    /// <summary>
    /// When nothing is loaded this only requests a load; the caller has to try again later.
    /// </summary>
    private static void PlayAdmobVideoAd()
    {
        if (videoAd.IsLoaded()==true)
        {
            videoAd.ShowRewardBasedVideoAd();
        }
        else
        {
            LoadAdmobVideoAd();
        }
        
    }

    /// <summary>
    /// Builds a smart-size banner at the screen bottom and loads it right away.
    /// </summary>
    private void CreateBannerAd()
    {
        bannerView = new GoogleMobileAds.Api.BannerView(adBannerId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }
    public void LoadBannerAd()
    {
        GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder();
        GoogleMobileAds.Api.AdRequest request = builder.Build();

        // The first call only creates the view, which loads its own request; later calls reload
        // the existing view with the request built above.
        if (bannerView == null) CreateBannerAd();
        else bannerView.LoadAd(request);
    }

    public void HideBannerAd()
    {
        if (bannerView != null) bannerView.Hide();
    }

    public void ShowBannerAd()
    {
        // The first call creates and loads the view; later calls only Show the existing one.
        if (bannerView == null) CreateBannerAd();
        else bannerView.Show();
    }

    /// <summary>
    /// Creates the client without loading it, so the first ShowAdmobInterstitialAd finds nothing
    /// loaded and takes its fallback path.
    /// </summary>
    private void CreateInterstitialAd()
    {
        interstitialAd = (GoogleMobileAds.Android.InterstitialClient)GoogleMobileAds.GoogleMobileAdsClientFactory.BuildInterstitialClient();
        interstitialAd.CreateInterstitialAd(adUnitId);
        interstitialAd.OnAdClosed -= OnAdClosed;
        interstitialAd.OnAdClosed += OnAdClosed;
    }


    private void LoadInterstitialAd()
    {
        GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder();
        GoogleMobileAds.Api.AdRequest request = builder.Build();
        interstitialAd.LoadAd(request);
    }

    /// <summary>
    /// Counts which of the keys SpecialURL0 to SpecialURL2 hold 5, the value
    /// UISdkInterstitial.OpenBigURL writes on a click, giving 0 to 3.
    /// </summary>
    private int PopLocalAdTimes()
    {
        int sum_popTimes = 0;
        for (int i = 0; i < 3; i++)
        {
            int curTimes = PlayerPrefs.GetInt(CytarenSdk.SpecialURL + i, 0);
            if (curTimes == 5)
            {
                sum_popTimes++;
            }
        }
        return sum_popTimes;
    }
    /// <summary>
    /// Picks the house-ad chance from the clicked count: 0 gives 50%, 1 gives 30%, 2 gives 20%, 3
    /// gives 0%. With one entry clicked, Random.Range(0, 100) yields 0 to 99 and only the 30 values
    /// below 30 show the ad, at most three times per session.
    /// </summary>
    private void ShowLocalAd()
    {
        int popPerc = 50;
        int cur_pop_times = pop_localAd_times;
        // Below 3 the count is re-read so clicks made since Start lower the chance at once; at 3
        // the cached value already means 0%.
        if (cur_pop_times < 3)
        {
            cur_pop_times = PopLocalAdTimes();
        }
        if (cur_pop_times == 0)
        {
            popPerc = 50;
        }
        else if (cur_pop_times == 1)
        {
            popPerc = 30;
        }
        else if (cur_pop_times == 2)
        {
            popPerc = 20;
        }
        else if (cur_pop_times > 2)
        {
            popPerc = 0;
        }
        int rand = UnityEngine.Random.Range(0, 100);
        if (rand < popPerc && curPopTimes < 3)
        {
            curPopTimes++;
            if (MoreGames.Instance != null)
            {
                MoreGames.Instance.ShowLocalAd();
            }
        }
    }

    public static void PlayVideo(Action _videoComplete = null)
    {
        ShowVideoAd(_videoComplete);

    }
    private string adTag()
    {
        // curTag starts empty, so this always returns "default".
        string curTag = string.Empty;
        if (curTag == null || curTag.Trim().Length == 0)
        {
            return "default";
        }
        return curTag;
    }

    /// <summary>
    /// When no ad is loaded it requests one for next time and may show a house ad in its place.
    /// </summary>
    private void ShowAdmobInterstitialAd()
    {
        if (interstitialAd.IsLoaded())
        {
            interstitialAd.ShowInterstitial();
        }
        else
        {
            LoadInterstitialAd();
            ShowLocalAd();
        }
    }
    private float curTime;

    public static bool IsInitSuc = false;

    public static bool IsAdInitDone = false;
    /// <summary>
    /// Lazily looks up a scene instance; returns null if none exists and Awake has not run.
    /// </summary>
    public static CytarenSdk Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(CytarenSdk)) as CytarenSdk;
            }
            return _instance;
        }
    }

    void Awake()
    {

        // Setting the component's name renames its GameObject.
        this.name = "CytarenSdk";
        // Any later copy destroys itself so only the first instance survives scene loads.
        if (_instance != null)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }

    }

    private void InitPay()
    {
        Debug.Log("Start InitSDK!");
    }

    public void InitPaySucess()
    {
        IsInitSuc = true;
    }

    public void OnPaySuccess(String _id)
    {
        if (PaySuccess != null) PaySuccess(_id);
    }

    /// <summary>
    /// Expects "itemId;orderId": "coin100;A1" fires PaySuccess("coin100") and then
    /// DeleteOrderId("A1"). Input with no ';' is ignored, and parts after the second are dropped.
    /// </summary>
    public void PaySuccessInTouch(string _goods_id)
    {
        String[] strArry = _goods_id.Split(';');
        if (strArry == null)
        {
            return;
        }
        if (strArry.Length < 2)
        {
            return;
        }
        String iapID = strArry[0];
        PaySuccess(iapID);
        string orderID = strArry[1];
        DeleteOrderId(orderID);
    }

    /// <summary>
    /// Linear search returning the first matching index, or -1 when the name is absent.
    /// </summary>
    public int GetItemIdx(string _itemName)
    {
        for (int i = 0; i < iapItemOriginId.Count; i++)
        {
            if (_itemName.Equals(iapItemOriginId[i]))
            {
                return i;
            }
        }
        return -1;
    }

    public string GetIteamName(int _idx)
    {
        if (_idx < 0 || _idx >= iapItemOriginId.Count)
        {
            return string.Empty;
        }
        return iapItemOriginId[_idx];
    }
    public void DeleteOrderId(string _orderId)
    {
        // The Java call is made only when currentActivity has been set.
        if (currentActivity != null)
        {
            currentActivity.CallStatic("deleteOrderId", new object[] { _orderId });
        }
    }

    public void PayFor(int _idx)
    {
        string pid = string.Empty;
        // Out-of-range indexes are ignored; valid ones forward the stored id to the string
        // overload.
        if (_idx < 0 || _idx >= iapItemOriginId.Count)
        {
            return;
        }
        pid = iapItemOriginId[_idx];
        PayFor(pid);
    }

    public void PayFor(string _pId)
    {
    }
    public void ReleaseSdk()
    {
        Debug.Log("OnDestroy!");
    }

    void InitAd()
    {
        // The interstitial client is created only on Android.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        CreateInterstitialAd();
    }
    public static bool isShowing
    {
        get { return Advertisement.isShowing; }
    }

    public static bool isSupported
    {
        get { return Advertisement.isSupported; }
    }

    public static bool isInitialized
    {
        get { return Advertisement.isInitialized; }
    }

    public static bool IsReady()
    {
        return IsReady(null);
    }


   

    public static bool IsReady(string zoneID)
    {
        // Empty ids become null, which Unity Ads treats as its default placement.
        if (String.IsNullOrEmpty(zoneID))
            zoneID = null;
        return Advertisement.isReady(zoneID);
    }
 
    public static void ShowAd()
    {
        ShowAd(null, null, null, null, null);
    }

    public static void ShowAd(string zoneID)
    {
        ShowAd(zoneID, null, null, null, null);
    }

    public static void ShowAd(string zoneID, Action handleFinished)
    {
        ShowAd(zoneID, handleFinished, null, null, null);
    }

    public static void ShowAd(string zoneID, Action handleFinished, Action handleSkipped)
    {
        ShowAd(zoneID, handleFinished, handleSkipped, null, null);
    }

    public static void ShowAd(string zoneID, Action handleFinished, Action handleSkipped, Action handleFailed)
    {
        ShowAd(zoneID, handleFinished, handleSkipped, handleFailed, null);
    }


    public static void ShowAd(string zoneID, Action handleFinished, Action handleSkipped, Action handleFailed, Action onContinue)
    {
        if (String.IsNullOrEmpty(zoneID))
            zoneID = null;
        // Callbacks are stored before the readiness check, so each call replaces those of any
        // pending ad, and a call that finds no ready ad runs none of them.
        _handleFinished = handleFinished;
        _handleSkipped = handleSkipped;
        _handleFailed = handleFailed;
        _onContinue = onContinue;
        if (Advertisement.isReady(zoneID))
        {
            Debug.Log("Showing ad now...");
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            // Asks Unity Ads to pause the game while the ad plays.
            options.pause = true;
			Advertisement.Show(zoneID, options);
        }
        else
        {
            Debug.LogWarning(String.Format("Unable to show ad. The ad placement zone {0} is not ready.", (object.ReferenceEquals(zoneID, null) ? "default" : zoneID)));
        }

        
    }

    // called when ad has finished playing, even if it was skipped or misfired
    private static void HandleShowResult(ShowResult result)
    {
        // Only the handler matching the result runs; each one is optional.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (!object.ReferenceEquals(_handleFinished, null))
                    _handleFinished();
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("The ad was skipped before reaching the end.");
                if (!object.ReferenceEquals(_handleSkipped, null))
                    _handleSkipped();
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                if (!object.ReferenceEquals(_handleFailed, null))
                    _handleFailed();
                break;
        }

        // onContinue runs after every result, whatever the outcome.
        if (!object.ReferenceEquals(_onContinue, null))
            _onContinue();
    }
    public static void SetLastWatchTime()
    {
        // collingDownTime is 60 * 60 = 3600 seconds, so the next allowed watch is one hour out; it
        // is persisted so the cooldown survives restarts.
        nextWatchDateTime = DateTime.Now.AddSeconds(collingDownTime);
        PlayerPrefs.SetString(watchVideoTimeTag, nextWatchDateTime.ToString());
    }

    public static bool IsCoolingDownOver()
    {
        // True only once the current time is strictly after the deadline.
        if (DateTime.Compare(DateTime.Now, nextWatchDateTime) > 0)
        {
            return true;
        }
        return false;
    }

    public static string GetCoolingDownTime()
    {
        TimeSpan span = nextWatchDateTime - DateTime.Now;
        // Only the Minutes and Seconds parts are printed, so hours drop out: 1 h 5 min 3 s left
        // gives "05:03", and exactly one hour gives "00:00".
        return string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
    }

    /// <summary>
    /// Tries the Unity Ads "rewardedVideo" placement first; only when it is not ready does it fall
    /// back to the Google rewarded client, or just a toast if that id is empty.
    /// </summary>
    public static void ShowVideoAd(Action handleFinished)
    {
        bool isReady = IsReady("rewardedVideo");

        if (isReady == false)
        {
            if (admobVideoId == string.Empty)
            {
                showToast("Sorry,video is not ready ,please wait !");
            }
            else
            {
                if (videoAd.IsLoaded()==true)
                {
                    PlayAdmobVideoAd();
                    // The callback is stored right after the show call, and
                    // OnRewardedVideoComplete reads it when the reward arrives.
                    admobVideoComplete = handleFinished;
                }
                else
                {
                    // In this branch handleFinished is never stored, so a reward from the newly
                    // loaded video runs whatever callback was stored before.
                    LoadAdmobVideoAd();
                    showToast("Sorry,video is not ready ,please wait !");
                }

            }
            return;
        }
        ShowAd("rewardedVideo", handleFinished);
    }

    public void ShowInterstitial()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        ShowAdmobInterstitialAd();
        // Records the time of the last interstitial request; nothing shown here reads it.
        curTime = Time.time;
    }

    public void CloseBanner()
    {
        HideBannerAd();
    }

    public void OnQuit()
    {
        if (currentActivity != null)
        {
            currentActivity.CallStatic("OnQuit");
        }
    }

    private void VideoSuc()
    {
        Debug.Log("Video Suc!!!");
    }

    public void ToastTextTest(string _text)
    {
        if (currentActivity != null)
        {
            currentActivity.CallStatic("ToastText", new object[] { _text });
        }
    }
    void OnGUI()
    {
    }

    /// <summary>
    /// Caches the clicked-promo count after setup and restarts the per-session house-ad cap.
    /// </summary>
    void Start()
    {
        OnInit();
        pop_localAd_times = PopLocalAdTimes();
        curPopTimes = 0;
    }

    #region test
    public void TestPaySuc(string _id)
    {

        // Adds 100 to the static total and shows the new sum in a toast.
        curCoin += 100;
        showToast("get total coin===" + curCoin);

    }
    #endregion

    void Update()
    {
    }

    public static void showToast(string msg)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject mContext = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // Android toasts must be created on the UI thread, so the work is posted with
        // runOnUiThread; the duration argument 1 is Toast.LENGTH_LONG.
        mContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            using (AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast"))
            {
                AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", mContext, msg, 1);
                toast.Call("show");
            }
        }));
    }

    private bool IsproIdLegal(string _id)
    {
        // An id is accepted only if it appears in iapItemIntegrateId.
        if (iapItemIntegrateId.Contains(_id))
        {
            return true;
        }
        return false;
    }
    public string GetProductId(int _idx)
    {
        string _result = "id is null";
        return _result;
    }
    public string GetProductInfo(string _product_id, string _price)
    {
        string _result = _price;
        if (currentActivity != null)
        {
            _result = currentActivity.CallStatic<string>("getSkuInfo", new object[] { _product_id });
            // Falls back to the given price when the Java side returns null, empty or fewer than 2
            // characters, or when no activity is set.
            if (_result == null || _result.Equals(string.Empty) || _result == string.Empty || _result.Length < 2)
            {
                _result = _price;
            }
        }
        return _result;
    }

    public string GetProductIdentifier(string id)
    {
        string _result = string.Empty;
        return id;
    }
}
