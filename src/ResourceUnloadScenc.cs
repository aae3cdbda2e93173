/*
 * Keeps a single instance alive across scene loads; the survivor renames itself after its type.
 * loadScene parents the task and weapon-choice objects under it and hides them, so they share this
 * object's lifetime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ResourceUnloadScenc : MonoBehaviour
{
	public List<Texture> TextureList = new List<Texture>();

	[UnityEngine.Serialization.FormerlySerializedAs("MissionUnit")]
	public GameObject TaskUnit;

	[UnityEngine.Serialization.FormerlySerializedAs("MissionUnitUI")]
	public GameObject TaskUnitUI;

	[UnityEngine.Serialization.FormerlySerializedAs("upgradeChooseWeaponType")]
	public GameObject upgradeChooseArmamentType;

	public static ResourceUnloadScenc instance;

	private void Awake()
	{
		// Any later instance destroys itself, so instance keeps pointing at the first one.
		if (instance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			instance = this;
			base.gameObject.name = GetType().ToString();
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
	}

	public void loadScene()
	{
		upgradeChooseArmamentType.transform.parent = base.transform;
		TaskUnit.transform.parent = base.transform;
		TaskUnitUI.transform.parent = base.transform;
		NGUITools.SetActive(upgradeChooseArmamentType, false);
		NGUITools.SetActive(TaskUnitUI, false);
		NGUITools.SetActive(TaskUnit, false);
	}
}
