/*
 * Holds the widget references for one weapon slot in the UI and shows its upgrade-level badge,
 * with FormerlySerializedAs keeping values saved under the old field names.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class ArmamentTypeUnit : MonoBehaviour 
{
	[FormerlySerializedAs("button")]
	public GameObject buttonGo;
	
	[FormerlySerializedAs("lockObj")]
	public GameObject lockObjGo;
	
	[FormerlySerializedAs("grayLock")]
	public GameObject grayLockGo;
	
	[FormerlySerializedAs("lightLock")]
	public GameObject lightLockGo;
	
	[FormerlySerializedAs("stageObj")]
	public UISprite stageObjGo;

	[FormerlySerializedAs("clipNumLabel")]
	public UILabel clipNumLab;

	[FormerlySerializedAs("clipUnlimitedNumLabel")]
	public UILabel clipUnlimitedNumLab;

	[FormerlySerializedAs("clipUnlimitedPic")]
	public GameObject clipUnlimitedPic;
	
	[FormerlySerializedAs("clipSign")]
	public GameObject clipSignGo;
	
	[FormerlySerializedAs("lockSign")]
	public GameObject lockSignGo;
	
	[FormerlySerializedAs("lackClipSign")]
	public UISprite lackClipSignGo;

	[FormerlySerializedAs("weanponPic")]
	public UISprite armamentPicSpr;		//造型图片
	
	[FormerlySerializedAs("canUpgrade")]
	public GameObject canUpgradedGo;

	/// <summary>
	/// Level -1 or 0 hides the badge; any other level shows the sprite named by appending the
	/// number, e.g. 3 gives wuqiqianghua3, then adds ExchangeWeaponPixelUnit if absent and calls
	/// change with the prize atlas from UI_Main.instance.
	/// </summary>
	public void setLevel(int level)
	{
		if(level == -1 || level == 0)
		{
			NGUITools.SetActive(stageObjGo.gameObject,false);
		}
		else
		{
			NGUITools.SetActive(stageObjGo.gameObject,true);
			stageObjGo.spriteName = "wuqiqianghua"+level;
			ExchangeWeaponPixelUnit ewpUnit = stageObjGo.gameObject.GetComponent<ExchangeWeaponPixelUnit>();
			if(ewpUnit == null)
			{
				ewpUnit = stageObjGo.gameObject.AddComponent<ExchangeWeaponPixelUnit>() ;
			}
			ewpUnit.change(UI_Main.instance.prizeAtlas,100f);
		}
		
	}
}
