/*
 * Holds inspector references for the coin store: six pack buttons, each with a gained-amount label
 * and a price label, plus five adFree markers.
 */
using UnityEngine;
using UnityEngine.Serialization;
public class AffordCoinUnit : MonoBehaviour
{
	[FormerlySerializedAs("coinPurchaseButton")]
	public GameObject[] coinAffordButton = new GameObject[6];
	[FormerlySerializedAs("coinPurchaseGetCountLabel")]
	public UILabel[] coinAffordGetCountLabel = new UILabel[6];
	[FormerlySerializedAs("coinPurchaseSpendCountLabel")]
	public UILabel[] coinAffordSpendCountLabel = new UILabel[6];
	public GameObject[] adFree = new GameObject[5];
}
