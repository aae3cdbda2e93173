/*
 * Holds inspector references for the store's two tabs, coin and diamond. Each two-element array
 * has one entry per tab, giving the panels, the chosen and unchosen visuals, and the tab buttons.
 */
using UnityEngine;
using UnityEngine.Serialization;
public class AffordItemUnit : MonoBehaviour
{
	[FormerlySerializedAs("coinPurchaseParentObj")]
	public GameObject coinAffordParentObj;
	[FormerlySerializedAs("diamondPurchaseParentObj")]
	public GameObject diamondAffordParentObj;
	[FormerlySerializedAs("purchaseChooseObj")]
	public GameObject[] affordChooseObjArr = new GameObject[2];
	[FormerlySerializedAs("purchaseUnChooseObj")]
	public GameObject[] affordUnChooseObjArr = new GameObject[2];
	[FormerlySerializedAs("purchaseChooseButton")]
	public GameObject[] affordChooseBtnArr = new GameObject[2];
}
