/*
 * Holds inspector references for the diamond store: six pack buttons, each with a gained-amount
 * label and a price label, plus five adFree markers.
 */
using UnityEngine;
using UnityEngine.Serialization;
public class PurchaseDiamondUnit : MonoBehaviour
{
	[FormerlySerializedAs("diamondPurchaseButton")]
	public GameObject[] diamondAffordButton = new GameObject[6];
	[FormerlySerializedAs("diamondPurchaseGetCountLabel")]
	public UILabel[] diamondAffordGetCountLabel = new UILabel[6];
	[FormerlySerializedAs("diamondPurchaseSpendCountLabel")]
	public UILabel[] diamondAffordSpendCountLabel = new UILabel[6];
	public GameObject[] adFree = new GameObject[5];
}
