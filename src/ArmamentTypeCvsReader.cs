/*
 * Holds weapon-type records, each naming a model plus particle, model, scale and trail indices,
 * and finds one by model string. The column constants give the table layout: model string in
 * column 0, ground, water and gold particles in 1 to 3, and model, scale and trail in 4 to 6.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArmamentTypeCvsReader : MonoBehaviour 
{
	public static ArmamentTypeCvsReader instance;
	public const string PARTICLE_CVS_READER_PATH 		= "Table/weaponType";

	public List<List<string>> particleList = new List<List<string>>();

	private bool isHaveRead = false;

	private const int WEAPON_MODEL_STR						= 0;
	private const int PARTICLE_GROUND						= 1;
	private const int PARTICLE_WATER						= 2;
	private const int PARTICLE_GOLD							= 3;
	private const int MODEL_INDEX							= 4;
	private const int MODEL_SCALE							= 5;
	private const int MODEL_TRAIL							= 6;

	public enum WeaponHitType	
	{	
		Water = 0,	
		Ground, 
		Gold 	

	};
//攻击类型
	public static List<WeaponTypeProperty> weaponTypePropertyList = new List<WeaponTypeProperty>();


	[System.Serializable]
	public class WeaponTypeProperty
	{
		//所有的都需要
		public string weaponModelStr;
		public int groundParticleIndex;
		public int waterParticleIndex;
		public int goldParticleIndex;
		public int modelIndex;
		public int modelScaleIndex;
		public int modelTrailIndex;
	}

	private void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Returns the first record whose weaponModelStr contains str as a substring, so a short str
	/// can match a longer model name listed earlier; null if none matches.
	/// </summary>
	public WeaponTypeProperty getPropertyFromModelStr(string str)
	{
		for(int i = 0 ; i < weaponTypePropertyList.Count ; i++)
		{
			if(weaponTypePropertyList[i].weaponModelStr.Contains(str))
			{
				return weaponTypePropertyList[i];
			}
		}
		return null;
	}

	public void init()
	{
	}
}
