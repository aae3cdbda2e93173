/*
 * Saves player data, zeroes progress, records current and requested scene indexes, then always
 * loads scene 0.
 */
using UnityEngine;

public class AppLoadWithMessage : MonoBehaviour {
	public static int fromLevel=0;
	public const int MIDDLE_SCENE=0;
	public const int UI_SCENE=1;
	public const int PLAY_SCENE=2;
	public static int toLevel=1;

	public static void load(int level)
	{
		DocFileData.save();
		GunshipGameData.progress=0;
		toLevel=level;
		fromLevel=Application.loadedLevel;
		Application.LoadLevel(0);
	}
}
