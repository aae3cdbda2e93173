/*
 * Holds references to the settings panel's exit button, music and sound sliders, and two-element
 * arrays of gravity buttons and their choice markers; it has no logic.
 */
using UnityEngine;
using UnityEngine.Serialization;
public class SettingInfoUnit : MonoBehaviour
{
    [FormerlySerializedAs("closeButton")]
    public GameObject exitButton;

    public UISlider musicSlider;

    public UISlider soundSlider;

    [FormerlySerializedAs("gravityButton")]
    public GameObject[] gravityBtnArr = new GameObject[2];

    [FormerlySerializedAs("gravityChooseSign")]
    public GameObject[] gravityChooseSignGoArr = new GameObject[2];
}
