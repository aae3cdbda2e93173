/*
 * Sets up two shot buttons: findTransform adds a click button to each picture and registers it
 * through the base class delegates. The drag, leave and tap handlers do nothing, and the touch
 * handler always accepts. weaponShootinit runs the base init.
 */
using UnityEngine;
public class SO_WeaponShoot : SO_BaseUILogic
{
    public SO_Controler controler;

    public GUITexture missileShootPic;

    public SO_ClickButton missileShootButton;

    public GUITexture trackMissileShootPic;

    public SO_ClickButton trackMissileShootButton;

    public override void commonDragButton(SO_BaseButton obj)
    {
    }

    public override void commonLeaveButton(SO_BaseButton obj)
    {
    }

    public override void commonTapButton(SO_BaseButton obj)
    {
    }

    public override bool commonTouchButton(SO_BaseButton obj)
    {
        return true;
    }

    public override void findTransform()
    {
        this.missileShootButton = this.missileShootPic.gameObject.AddComponent<SO_ClickButton>();
        base.commonClickButtonDelegateSet(this.missileShootButton);
        this.trackMissileShootButton = this.trackMissileShootPic.gameObject.AddComponent<SO_ClickButton>();
        base.commonClickButtonDelegateSet(this.trackMissileShootButton);
    }
	
	private void Update()
    {
    }

    public void weaponShootinit()
    {
        base.init();
    }
}
