/*
 * Tracks achievement progress. checkAccom feeds a count into the saved progress for one
 * achievement type, and when that update completes the current stage it posts a notification and
 * refreshes the achievement or main UI while loaded level 1 is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SO_Accomplishment : MonoBehaviour
{
	[UnityEngine.Serialization.FormerlySerializedAs("achievementUI")]
	public AccomplishmentUI accomplishmentUI;

	public UI_Main mainUI;

	public static SO_Accomplishment instance;

	private int typeIndex;

	private void Awake()
	{
		instance = this;
	}

	public void checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE type)
	{
		checkAccom(type, 1);
	}

	public void checkAccom(AccomplishmentCvsReader.ACCPLISHMENT_TYPE type, int count)
	{
		// The enum is offset by one from the data index, so a type with value 1 reads index 0.
		typeIndex = (int)(type - 1);
		if (commonCheckAccom(typeIndex, count))
		{
			UI_Notify.instance.post(type);
			if (Application.loadedLevel == 1)
			{
				if (mainUI.myState == UI_Main.STATE.award)
				{
					accomplishmentUI.informUI();
				}
				else if (mainUI.myState == UI_Main.STATE.main)
				{
					mainUI.postUI();
				}
			}
		}
	}

	public bool commonCheckAccom(int typeIndex, int count)
	{
		DocFileData.setAccomProgressData(typeIndex, count);
		List<AccomplishmentCvsReader.Accplishment> accomList = AccomplishmentCvsReader.instance.getAccomList(typeIndex);
		// True only on the call that crosses the current stage's typePara: with a threshold of 10,
		// progress reading 11 with count 2 passes because 9 was below, while 12 with count 1
		// fails. Once every stage is done it returns false.
		if (DocFileData.accomplishmentStage[typeIndex] < accomList.Count && DocFileData.accomplishmentProgressData[typeIndex] >= accomList[DocFileData.accomplishmentStage[typeIndex]].typePara && DocFileData.accomplishmentProgressData[typeIndex] - count < accomList[DocFileData.accomplishmentStage[typeIndex]].typePara)
		{
			DocFileData.haveCompleteAccom();
			return true;
		}
		return false;
	}
}
