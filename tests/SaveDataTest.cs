/*
 * Exercises DocFileData's static save state directly, without a host session. start points
 * PlayerPrefs at a file and forces a reload, so a test can save, change the statics, start again
 * and see only what was persisted.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The saved player state (DocFileData) over PlayerPrefs.
public class SaveDataTest
{
	// A new start: PlayerPrefs read from the file, DocFileData loaded again.
	static void start(string file)
	{
		PlayerPrefs.filePath = file;
		DocFileData.isInit = false;
		DocFileData.init();
	}

	static string newFile()
	{
		// GetTempFileName creates an empty file; deleting it leaves a unique path with no save, as
		// for a new player.
		string file = Path.GetTempFileName();
		File.Delete(file);
		return file;
	}

	[Fact]
	public void SavedStateIsReadBackAfterANewStart()
	{
		string file = newFile();
		start(file);
		Assert.Equal(1, DocFileData.levelPass);
		DocFileData.saveCoin(250);
		DocFileData.levelPass = 5;
		DocFileData.choosePlaneIndex = 1;
		DocFileData.save();
		// The statics are overwritten after saving, so the asserts can pass only if the values
		// come back from the file.
		DocFileData.coinCount = 0;
		DocFileData.levelPass = 1;
		start(file);
		Assert.Equal(250, DocFileData.coinCount);
		Assert.Equal(5, DocFileData.levelPass);
		Assert.Equal(1, DocFileData.choosePlaneIndex);
	}

	[Fact]
	public void ANewPlayerOwnsOnlyTheFirstPlaneUntilOneIsBought()
	{
		start(newFile());
		Assert.True(DocFileData.checkThisWarplaneBuy(0));
		Assert.False(DocFileData.checkThisWarplaneBuy(2));
		DocFileData.buyWarplane(2);
		Assert.True(DocFileData.checkThisWarplaneBuy(2));
		// Buying plane 2 does not also give plane 1.
		Assert.False(DocFileData.checkThisWarplaneBuy(1));
	}

	[Fact]
	public void WeaponsStartOwnedWithAFullClipAndLevelUpFromNotOwned()
	{
		start(newFile());
		// table rows 8 and 9 are weapons 101 (the first plane's gun) and 102 (bought)
		Assert.True(DocFileData.checkThisWeaponIsLocked(8));
		Assert.Equal(500, DocFileData.weaponTypeNowClip[8]);
		Assert.False(DocFileData.checkThisWeaponIsLocked(9));
		// Levelling up row 9 puts it at level 0.
		DocFileData.weaponLevelUp(9);
		Assert.Equal(0, DocFileData.weaponTypeLevel[9]);
		DocFileData.setWeaponAddClip(8, -120);
		// 500 - 120 = 380: a negative amount takes rounds away.
		Assert.Equal(380, DocFileData.weaponTypeNowClip[8]);
	}

	[Fact]
	public void StarsAreBitsOfTheirLevel()
	{
		start(newFile());
		DocFileData.setLevelStar(0, 0);
		// Setting the same star twice counts it once: level 0 holds stars 0 and 2, and level 100
		// adds one, for 3 in all.
		DocFileData.setLevelStar(0, 2);
		DocFileData.setLevelStar(0, 2);
		DocFileData.setLevelStar(100, 1);
		Assert.Equal(2, DocFileData.getLevelStarCount(0));
		Assert.Equal(3, DocFileData.getAllStarCount());
	}
}
