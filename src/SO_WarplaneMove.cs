/*
 * Turns the speed-up and dodge GUI textures into buttons in findTransform by adding a button
 * component to each, tagging it with its sign and passing it to the shared delegate setup. The
 * tap, drag and leave handlers do nothing, and the touch handler accepts every touch.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.Serialization;//use the [FormerlySerializedAs]
public class SO_WarplaneMove : SO_BaseUILogic
{
    public SO_Controler controler;
    public GUITexture avoidPic;
    public GUITexture speedUpPic;

    public SO_ClickButton speedUpButton;
    public SO_ListButtonAcross avoidButton;
    public override void findTransform()
    {
        speedUpButton = speedUpPic.gameObject.AddComponent<SO_ClickButton>();
        speedUpButton.sign = (int)SO_BASE_BUTTON_SIGN.nguiSpeedUpButton;
        commonClickButtonDelegateSet(speedUpButton);

        avoidButton = avoidPic.gameObject.AddComponent<SO_ListButtonAcross>();
        avoidButton.sign = (int)SO_BASE_BUTTON_SIGN.nguiDodgeButton;
        commonClickButtonDelegateSet(avoidButton);
    }

    public override void commonTapButton(SO_BaseButton obj)
    {
    }

    public override bool commonTouchButton(SO_BaseButton obj)
    {
        // Returning true accepts the touch for both buttons.
        return true;
    }

    public override void commonDragButton(SO_BaseButton obj)
    {
    }

    public override void commonLeaveButton(SO_BaseButton obj)
    {
    }
}
