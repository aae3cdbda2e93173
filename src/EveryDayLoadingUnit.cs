/*
 * Holds inspector references for a panel: a top object, a close button, and three arrays of five
 * tweens or objects. It has no logic of its own.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class EveryDayLoadingUnit : MonoBehaviour {
    [FormerlySerializedAs("upNGUI")]
    public GameObject upUI;
    public GameObject closeButton;
    [FormerlySerializedAs("awardObj")]
    public TweenAlpha [] prizeObj = new TweenAlpha [5];
    [FormerlySerializedAs("chooseObj")]
    public GameObject [] choosedObj = new GameObject[5];
    [FormerlySerializedAs("nowCanReciveObj")]
    public GameObject [] nowCanReceiveObj = new GameObject[5];
}
