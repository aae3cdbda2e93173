/*
 * Holds scene references for one entry in a weapon selection list; it has no behaviour.
 */
using UnityEngine;

public class ArmamentChooseUnit : MonoBehaviour
{
    public GameObject chooseObj;
    public GameObject isNotifyObj;
    public UILabel weaponTxt;
    public GameObject button;
    public UISprite chooseSign;
    public GameObject euqipObj;
}
