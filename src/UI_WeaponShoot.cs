using UnityEngine;

/// <summary>
/// One fire button per weapon slot; slot i fires SO_Weapon's soWeaponList[i] on every frame it is
/// held and stops it on release. The "+clip" labels show what an ammo supply added to slots 1-4.
/// </summary>
public class UI_WeaponShoot : UI_BaseLogic
{
	public const int SLOT_COUNT = 5;

	public static UI_WeaponShoot instance;

	public GameObject[] weaponShootGoArr = new GameObject[SLOT_COUNT];
	public GameObject[] weaponShootParentGo = new GameObject[SLOT_COUNT];
	//label with a TweenAlpha on the same object, per slot
	public UILabel[] addClipLabArr = new UILabel[SLOT_COUNT];

	private bool[] isShootArr = new bool[SLOT_COUNT];
	private UI_BaseButton nguiButton;

	void Awake()
	{
		instance = this;
	}

	public void init()
	{
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			initButton(weaponShootGoArr[i], ref nguiButton, UI_Sign.SHOOT_WEAPON_ONE + i, false);
			NGUITools.SetActive(addClipLabArr[i].gameObject, false);
		}
		reset();
	}

	public void reset()
	{
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			stopShoot(i);
		}
	}

	//shows the slots the loadout fills
	public void setWeaponShootNGUI()
	{
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			NGUITools.SetActive(weaponShootParentGo[i], i < controler.so_weapon.soWeaponList.Count);
		}
	}

	public override void commonPressButton(UI_BaseButton obj)
	{
		if (obj.isPress)
		{
			isShootArr[obj.sign] = obj.sign < controler.so_weapon.soWeaponList.Count;
		}
		else
		{
			stopShoot(obj.sign);
		}
	}

	public void addClipAnimation(int countOne, int countTwo, int countThree, int countFour)
	{
		int[] countArr = {countOne, countTwo, countThree, countFour};
		for (int i = 0; i < countArr.Length; i++)
		{
			if (countArr[i] != -1)
			{
				UILabel tmpLab = addClipLabArr[i + 1];
				tmpLab.text = "+" + countArr[i];
				NGUITools.SetActive(tmpLab.gameObject, true);
				TweenAlpha tmpAlpha = tmpLab.GetComponent<TweenAlpha>();
				tmpAlpha.enabled = true;
				tmpAlpha.ResetToBeginning();
			}
		}
	}

	void stopShoot(int index)
	{
		if (isShootArr[index])
		{
			isShootArr[index] = false;
			if (index < controler.so_weapon.soWeaponList.Count)
			{
				controler.so_weapon.soWeaponList[index].stopShootWeapon();
			}
		}
	}

	void Update()
	{
		if (GunshipGameData.isGameStart && !GunshipGameData.isGameEnd && !GunshipGameData.isGamePause)
		{
			for (int i = 0; i < SLOT_COUNT && i < controler.so_weapon.soWeaponList.Count; i++)
			{
				if (isShootArr[i])
				{
					controler.so_weapon.soWeaponList[i].nguiClickShotWeapon(0f, 0f);
				}
			}
		}
	}
}
