/*
 * Each frame fades the attached widget by its summed horizontal offset across itself, parent and
 * grandparent: alpha = 1 − |x|/575, so at x = 287.5 it is half transparent.
 */
using UnityEngine;

public class WarplaneUnitChange : MonoBehaviour
{
	private Transform tran;
	private UIWidget widget;
	private float scaleRate = 1.0f / 1150;
	public float alphaRate = 1.0f / 575;
	
	void Start ()
	{
		tran = transform;
		widget = tran.GetComponent<UIWidget> ();
		change ();
		
	}

	void Update ()
	{
		change ();
	}

	public void change ()
	{
		float dis = Mathf.Abs (tran.localPosition.x + tran.parent.localPosition.x + tran.parent.parent.localPosition.x);
	
		widget.alpha = 1 - dis * alphaRate;
	}
}
