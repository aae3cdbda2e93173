/*
 * Plays a fly-in effect for awarded coins and diamonds and hands the amounts to UI_OneItem bit by
 * bit as the sprites land. A call to setCoinAni or setDiaAni adds to a pending total. If that kind
 * of animation is idle, the call places a group of five sprites at the touch or mouse point and
 * gives each a random offset, size, arc width and duration. Update then moves both groups each
 * frame. Each sprite that finishes is hidden and credits an even share; when all have finished,
 * the remainder is credited and the state resets. Calls made while a group is flying only raise
 * the pending total.
 */
using UnityEngine;

public class GetPrizeItemAniUI : MonoBehaviour
{
    private const int COIN_COUNT = 5;

    private const int DIAMOND_COUNT = 5;

    [UnityEngine.Serialization.FormerlySerializedAs("itemUIPanel")]
    public GameObject itemUIPanelGo;

    [UnityEngine.Serialization.FormerlySerializedAs("curve")]
    public AnimationCurve aniCurve;

    [UnityEngine.Serialization.FormerlySerializedAs("diamondParent")]
    public GameObject diamondParentGo;

    [UnityEngine.Serialization.FormerlySerializedAs("diamondSprite")]
    public UISprite[] diamondSpriteArr = new UISprite[DIAMOND_COUNT];

    public TweenScale diamondTweenScale;

    public TweenAlpha diamondTweenAlpha;

    [UnityEngine.Serialization.FormerlySerializedAs("coinParent")]
    public GameObject coinParentGo;

    [UnityEngine.Serialization.FormerlySerializedAs("coinSprite")]
    public UISprite[] coinSpriteArr = new UISprite[COIN_COUNT];

    public TweenScale coinTweenScale;

    public TweenAlpha coinTweenAlpha;

    [UnityEngine.Serialization.FormerlySerializedAs("orgCoinWidth")]
    public int[] orgCoinWidthArr = new int[COIN_COUNT];

    /// <summary>
    /// Pending coin total for the running animation. Each setCoinAni call adds to it, and it is set
    /// back to zero after the last sprite lands.
    /// </summary>
    private int addCoin;

    /// <summary>
    /// Coins already passed to UI_OneItem as per-sprite shares. The final credit is addCoin minus
    /// this, so the whole total is paid even when it doesn't divide evenly.
    /// </summary>
    private int addCoinToItemCount;

    private int addDiamond;

    private int addDiamondToItemCount;

    private bool coinAniStart = false;

    private int coinCount;

    private Vector3 coinEndVec;

    /// <summary>
    /// DocFileData.coinCount minus the amount of the call that started the animation. Every
    /// UI_OneItem.addCoin credit in this run passes it unchanged.
    /// </summary>
    private int coinStartCount;

    /// <summary>
    /// Moment the sprites begin to move, set 0.35 s after the starting call; until then they hold
    /// their start positions.
    /// </summary>
    private float coinStartTime;

    /// <summary>
    /// Per-sprite flight time, drawn from 0.35 to 0.8 s when the animation starts.
    /// </summary>
    private float[] coinAllTime = new float[COIN_COUNT];

    /// <summary>
    /// Per-sprite sideways arc amplitude, drawn from 10 to 80 when the animation starts.
    /// </summary>
    private float[] coinMathSinScale = new float[COIN_COUNT];

    private float coinRandomBounds = 50;

    private int coinRandomWidth = 5;

    private bool diamondAniStart = false;

    private float[] diamondAllTime = new float[DIAMOND_COUNT];

    private int diamondCount;

    private Vector3 diamondEndDiamondVec;

    private int diamondStartCount;

    private float diamondStartTime;

    /// <summary>
    /// Only the first Awake sets this, so later instances leave it pointing at the first one.
    /// </summary>
    public static GetPrizeItemAniUI instance;

    private bool isCoinOver;

    private bool isDiamondOver;

    private float[] diamondMathSinScale = new float[DIAMOND_COUNT];

    private float diamondRandomBounds = 50;

    private int diamondRandomWidth = 5;

    private int[] orgDiamondWidth = new int[DIAMOND_COUNT];

    private Vector3[] startCoinVec = new Vector3[COIN_COUNT];

    private Vector3[] startDiamondVec = new Vector3[DIAMOND_COUNT];

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void setCoinAni(int addCoin)
    {
        // Passes finger id 0 as the touch to follow.
        this.setCoinAni(addCoin, 0);
    }

    public void setCoinAni(int addCoin, int finger)
    {
        // The amount is added before the idle check, so a call during a running animation still
        // counts toward the credits paid at its end.
        this.addCoin += addCoin;
        if (!this.coinAniStart)
        {
            this.coinStartCount = DocFileData.coinCount - addCoin;
            if (!NGUITools.GetActive(this.itemUIPanelGo.gameObject))
            {
                NGUITools.SetActiveSelf(this.itemUIPanelGo.gameObject, true);
            }

            // Original widths are read only once, while the first entry is still zero. Later
            // randomising therefore always starts from the original size instead of building on
            // the last random one.
            if (this.orgCoinWidthArr[0] == 0)
            {
                for (int i = 0; i < COIN_COUNT; i++)
                {
                    this.orgCoinWidthArr[i] = this.coinSpriteArr[i].width;
                }
            }

            this.addCoinToItemCount = 0;
            this.coinCount = COIN_COUNT;
            NGUITools.SetActive(this.coinParentGo, true);
            this.coinAniStart = true;
            this.coinTweenAlpha.enabled = true;
            this.coinTweenScale.enabled = true;
            this.coinTweenAlpha.ResetToBeginning();
            this.coinTweenScale.ResetToBeginning();
            this.coinStartTime = Time.time + 0.35f;
            this.coinParentGo.transform.localPosition = Vector3.zero;
            // On a device, the touch with a matching fingerId is mapped from 0..Screen.width to
            // -scale.x/2..+scale.x/2, and likewise for y. For example, a touch at mid-screen gives
            // 0. If no touch matches, the parent stays at the zero set just above.
            if (!GunshipGameData.isEditor)
            {
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    if (Input.touches[i].fingerId == finger)
                    {
                        var x = Input.touches[i].position.x / (Screen.width)
                                * GunshipGameData.ngui_scale_vec.x - GunshipGameData.ngui_scale_vec.x / 2;
                        var y = Input.touches[i].position.y / (Screen.height)
                                * GunshipGameData.ngui_scale_vec.y - GunshipGameData.ngui_scale_vec.y / 2;
                        this.coinParentGo.transform.localPosition = new Vector3(x, y, 0);
                    }
                }
            }
            else
            {
                // In the editor, the mouse position is centred by subtracting half the screen size
                // in pixels, with no NGUI scale applied.
                this.coinParentGo.transform.localPosition = Input.mousePosition -
                                                            new Vector3(Screen.width/2, Screen.height /2, 0);
            }

            for (int i = 0; i < this.coinCount; i++)
            {
                if (this.coinCount == 1)
                {
                    this.startCoinVec[i] = Vector3.zero;
                }
                else
                {
                    this.startCoinVec[i] = new Vector3(Random.Range(-this.coinRandomBounds, this.coinRandomBounds),
                        Random.Range(-this.coinRandomBounds, this.coinRandomBounds), 0);
                }

                this.coinSpriteArr[i].transform.localPosition = this.startCoinVec[i];
                // Unity's int Random.Range leaves out its upper bound, so with coinRandomWidth 5
                // the width changes by -10 to +4. Height is then 80% of the width, truncated: a
                // width of 40 gives a height of 32.
                this.coinSpriteArr[i].width = this.orgCoinWidthArr[i] +
                                              Random.Range(-2*this.coinRandomWidth, this.coinRandomWidth);
                this.coinSpriteArr[i].height = (int) (0.8f*this.coinSpriteArr[i].width);
                // Arc amplitude and flight time are drawn per sprite, so the sprites spread out
                // and land at different moments.
                this.coinMathSinScale[i] = Random.Range(10f, 80f);
                this.coinAllTime[i] = Random.Range(0.35f, 0.8f);
            }

            for (int i = this.coinCount; i < COIN_COUNT; i++)
            {
                NGUITools.SetActive(this.coinSpriteArr[i].gameObject, false);
            }

            // The target has a fixed y of 220 and an x that scales with ngui_scale_vec.x/800. The
            // local position of the first sprite's parent is subtracted from it, so wherever the
            // group was placed, the sprites head for the same spot.
            this.coinEndVec = new Vector3(-30*GunshipGameData.ngui_scale_vec.x/800,220, 0) -
                              this.coinSpriteArr[0].transform.parent.localPosition;
        }

    }

    public void setDiaAni(int addCount)
    {
        setDiaAni(addCount, 0);
    }

    /// <summary>
    /// Same flow as setCoinAni, using the diamond fields. It differs in three ways: the parent is
    /// not reset to zero first, so if no touch matches it keeps its last position; every sprite
    /// gets a random start offset; and the target x is 270 * scale.x / 800.
    /// </summary>
    public void setDiaAni(int addDiamond, int fingerId)
    {
        this.addDiamond += addDiamond;
        if (!this.diamondAniStart)
        {
            this.diamondStartCount = DocFileData.diamondCount - addDiamond;
            if (!NGUITools.GetActive(this.itemUIPanelGo.gameObject))
            {
                NGUITools.SetActiveSelf(this.itemUIPanelGo.gameObject, true);
            }

            if (this.orgDiamondWidth[0] == 0)
            {
                for (int i = 0; i < DIAMOND_COUNT; i++)
                {
                    this.orgDiamondWidth[i] = this.diamondSpriteArr[i].width;
                }
            }

            this.addDiamondToItemCount = 0;
            this.diamondCount = DIAMOND_COUNT;
            NGUITools.SetActive(this.diamondParentGo, true);
            this.diamondAniStart = true;
            this.diamondTweenAlpha.enabled = true;
            this.diamondTweenScale.enabled = true;
            this.diamondTweenAlpha.ResetToBeginning();
            this.diamondTweenScale.ResetToBeginning();
            this.diamondStartTime = Time.time + 0.35f;
            if (!GunshipGameData.isEditor)
            {
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    if (Input.touches[i].fingerId == fingerId)
                    {
                        var x = Input.touches[i].position.x / (Screen.width)
                                * GunshipGameData.ngui_scale_vec.x - GunshipGameData.ngui_scale_vec.x / 2;
                        var y = Input.touches[i].position.y / (Screen.height)
                                * GunshipGameData.ngui_scale_vec.y - GunshipGameData.ngui_scale_vec.y / 2;
                        this.diamondParentGo.transform.localPosition = new Vector3(x, y, 0);
                    }
                }
            }
            else
            {
                this.diamondParentGo.transform.localPosition = Input.mousePosition -
                                                               new Vector3(Screen.width/2, Screen.height /2, 0);
            }

            for (int i = 0; i < this.diamondCount; i++)
            {
                this.startDiamondVec[i] = new Vector3(Random.Range(-this.diamondRandomBounds, this.diamondRandomBounds),
                    Random.Range(-this.diamondRandomBounds, this.diamondRandomBounds), 0);
                this.diamondSpriteArr[i].transform.localPosition = this.startDiamondVec[i];
                this.diamondSpriteArr[i].width = this.orgDiamondWidth[i] +
                                                 Random.Range(-2*this.diamondRandomWidth, this.diamondRandomWidth);
                this.diamondSpriteArr[i].height = (int) (0.8f*this.diamondSpriteArr[i].width);
                this.diamondMathSinScale[i] = Random.Range(10f, 80f);
                this.diamondAllTime[i] = Random.Range(0.35f, 0.8f);
            }

            for (int i = this.diamondCount; i < DIAMOND_COUNT; i++)
            {
                NGUITools.SetActive(this.diamondSpriteArr[i].gameObject, false);
            }

            this.diamondEndDiamondVec = new Vector3(270*GunshipGameData.ngui_scale_vec.x/800, 220, 0) -
                                        this.diamondSpriteArr[0].transform.parent.localPosition;
        }

    }

    private void Update()
    {
        // Diamonds are updated before coins in each frame. The two animations share only aniCurve
        // and itemUIPanelGo.
        if (this.diamondAniStart)
        {
            this.updateDiamondAni();
        }

        if (this.coinAniStart)
        {
            this.updateCoinAni();
        }

    }

    private void updateCoinAni()
    {
        if (Time.time >= this.coinStartTime)
        {
            // isCoinOver starts each frame as true, and any sprite still in flight clears it. The
            // group therefore ends only on the first frame in which every sprite's duration has
            // passed.
            this.isCoinOver = true;
            for (int i = 0; i < this.coinCount; i++)
            {
                if ((Time.time - this.coinStartTime) <= this.coinAllTime[i])
                {
                    // t goes from 0 to 1 over this sprite's own duration, counted from
                    // coinStartTime.
                    float t = (Time.time - this.coinStartTime)/this.coinAllTime[i];
                    // The sprite moves along aniCurve from its start to the target, plus a
                    // sideways x offset of amplitude times sin(pi times c). Here c is the curve
                    // value clamped to 0..1 by Mathf.Lerp. The offset is zero at c=0 and c=1 and
                    // largest at c=0.5, which bends the path into an arc.
                    this.coinSpriteArr[i].transform.localPosition = Vector3.Lerp(this.startCoinVec[i], this.coinEndVec,
                        this.aniCurve.Evaluate(t)) +
                                                                    new Vector3(
                                                                        this.coinMathSinScale[i]*
                                                                        Mathf.Sin(3.14159274f*
                                                                                  Mathf.Lerp(0, 1,
                                                                                      this.aniCurve.Evaluate(t))), 0, 0);
                    this.isCoinOver = false;
                }
                else if (NGUITools.GetActive(this.coinSpriteArr[i].gameObject))
                {
                    NGUITools.SetActive(this.coinSpriteArr[i].gameObject, false);
                    // This is integer division. With addCoin 23 and five sprites, each credits 4,
                    // for 20 in all, and the final step adds the remaining 3.
                    this.addCoinToItemCount += this.addCoin/(this.coinCount);
                    UI_OneItem.instance.addCoin(this.addCoin/this.coinCount, this.coinStartCount);
                }
            }

            if (this.isCoinOver)
            {
                NGUITools.SetActive(this.coinParentGo, false);
                this.coinAniStart = false;
                // This uses the current addCoin, so coins added while the sprites were flying are
                // paid here too. The total credited then equals everything that was accumulated.
                UI_OneItem.instance.addCoin(this.addCoin - this.addCoinToItemCount, this.coinStartCount);
                this.addCoin = 0;
            }
        }

    }

    private void updateDiamondAni()
    {
        // Same steps as updateCoinAni, using the diamond fields and UI_OneItem.addDiamond,
        // including the integer share per sprite and the remainder at the end.
        if (Time.time >= this.diamondStartTime)
        {
            this.isDiamondOver = true;
            for (int i = 0; i < this.diamondCount; i++)
            {
                if ((Time.time - this.diamondStartTime) <= this.diamondAllTime[i])
                {
                    float t = (Time.time - this.diamondStartTime)/this.diamondAllTime[i];
                    this.diamondSpriteArr[i].transform.localPosition = Vector3.Lerp(this.startDiamondVec[i],
                        this.diamondEndDiamondVec,
                        this.aniCurve.Evaluate(t)) +
                                                                       new Vector3(
                                                                           this.diamondMathSinScale[i]*
                                                                           Mathf.Sin(3.14159274f*
                                                                                     Mathf.Lerp(0, 1,
                                                                                         this.aniCurve.Evaluate(t))), 0,
                                                                           0);
                    this.isDiamondOver = false;
                }
                else if (NGUITools.GetActive(this.diamondSpriteArr[i].gameObject))
                {
                    NGUITools.SetActive(this.diamondSpriteArr[i].gameObject, false);
                    this.addDiamondToItemCount += this.addDiamond/this.diamondCount;
                    UI_OneItem.instance.addDiamond(this.addDiamond/this.diamondCount, this.diamondStartCount);
                }
            }

            if (this.isDiamondOver)
            {
                NGUITools.SetActive(this.diamondParentGo, false);
                this.diamondAniStart = false;
                UI_OneItem.instance.addDiamond(this.addDiamond - this.addDiamondToItemCount, this.diamondStartCount);
                this.addDiamond = 0;
            }
        }

    }
}
