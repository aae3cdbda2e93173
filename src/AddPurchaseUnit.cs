/*
 * Holds inspector references for an extra-purchase dialog: alpha and scale tween adaptors for the
 * panel, an alpha adaptor for the backdrop, two alternative pictures, count and description
 * labels, and OK and close buttons.
 */
using UnityEngine;
using UnityEngine.Serialization;
public class AddPurchaseUnit : MonoBehaviour
{
	[FormerlySerializedAs("extraPurchaseParentAlphaAdaptor")]
	public Tool_TweenAlphaAdaptor addPurchaseParentAlphaAdaptor;
	[FormerlySerializedAs("extraPurchaseParentScaleAdaptor")]
	public Tool_TweenScaleAdaptor addPurchaseParentScaleAdaptor;
	[FormerlySerializedAs("extraPurchaseBackAlphaAdaptor")]
	public Tool_TweenAlphaAdaptor addPurchaseBackAlphaAdaptor;
	[FormerlySerializedAs("extraPurchasePicDoubleCoin")]
	public GameObject addPurchasePicDoubleCoin;
	[FormerlySerializedAs("extraPurchasePicEnemy")]
	public GameObject addPurchasePicEnemy;
	[FormerlySerializedAs("extraPurchaseCountLabel")]
	public UILabel addPurchaseCountLabel;
	[FormerlySerializedAs("extraPurchaseDesLabel")]
	public UILabel addPurchaseDesLabel;
	[FormerlySerializedAs("extraPurchaseOKButton")]
	public GameObject addPurchaseOKButton;
	[FormerlySerializedAs("extraPurchaseCloseButton")]
	public GameObject addPurchaseCloseButton;
}
