/*
 * Holds inspector references to the objects, sprites, labels and tweens of a result panel, and has
 * no logic of its own. Each field's FormerlySerializedAs attribute lets scenes and prefabs saved
 * under the older field name still load their value into the renamed field.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class EndWithSuccUnit : MonoBehaviour {
    /// <summary>
    /// Sets the starting length of the four per-coin arrays below, so they begin with matching slot
    /// counts and index i refers to the same coin in each.
    /// </summary>
    private const int PIECE_COUNT = 4;

    [FormerlySerializedAs("successDoubleCoinParent")]
    public GameObject successWithDoubleCoinParent;
    [FormerlySerializedAs("successShine")]
    public UISprite succShine;
    [FormerlySerializedAs("successShineBack")]
    public GameObject succShineBack;
    [FormerlySerializedAs("successShineAlpha")]
    public TweenAlpha succShineAlpha;

    [FormerlySerializedAs("successParentObj")]
    public GameObject succParentObj;
    [FormerlySerializedAs("successNext")]
    public GameObject succToNext;
    [FormerlySerializedAs("successRetry")]
    public GameObject succToRetry;
    [FormerlySerializedAs("successNextLevel")]
    public GameObject succToNextLevel;

    [FormerlySerializedAs("pieceParent")]
    public GameObject coinParent;

    /// <summary>
    /// These lengths are only defaults for new components; serialized scene or prefab data replaces
    /// the arrays, and their lengths, when an existing object loads.
    /// </summary>
    [FormerlySerializedAs("star")]
    public GameObject [] succStar = new GameObject [3];
    [FormerlySerializedAs("starBackScale")]
    public GameObject [] succStarBackScale = new GameObject [3];

    [FormerlySerializedAs("successAwardCount")]
    public UILabel [] succPrizeCount = new UILabel [2];
    [FormerlySerializedAs("successAllAwardCount")]
    public UILabel succAllPrizeCount;

    [FormerlySerializedAs("piece")]
    public UISprite [] coin = new UISprite [PIECE_COUNT];
    [FormerlySerializedAs("pieceLight")]
    public UISprite [] coinLight = new UISprite[PIECE_COUNT];
    [FormerlySerializedAs("pieceCount")]
    public UILabel [] coinCount = new UILabel [PIECE_COUNT];
    [FormerlySerializedAs("pieceBackground")]
    public GameObject [] coinBackground = new GameObject[PIECE_COUNT];
}
