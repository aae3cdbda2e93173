/*
 * Holds a label for lift time left and four lift purchase buttons.
 */
using UnityEngine;
using UnityEngine.Serialization;
public class AffordLiftUnit : MonoBehaviour
{
	public UILabel liftTimeLeftLabel;
	[FormerlySerializedAs("liftPurchaseButton")]
	public GameObject[] liftAffordButton = new GameObject[4];
}
