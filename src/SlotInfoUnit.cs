/*
 * Holds the UI parts of one slot prize entry; fields only.
 */
using UnityEngine;

public class SlotInfoUnit : MonoBehaviour
{
	public GameObject describe;
	public UISprite prizeType;
	public UISprite prizeTypeLight;
	public UILabel prizeCount;
	public GameObject shineGo;
}
