/*
 * Runs the host's level tools into a temporary folder and reads their output back the way the game
 * does. Level points Resources.root at the folder and builds a bare SO_Scene for a map, so
 * Resources.Load finds the written files. Dispose resets the root and deletes the folder. The
 * remaining tests drive a running host and check its answers and objects.
 */
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// The level-design tools run in the host (`tool ...`) and write files the game reads back as it does in a level.
public class ToolsTest : IDisposable
{
	/// <summary>
	/// The folder is not created here; the bad-map test relies on it not existing until a tool
	/// writes.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "toolstest-" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		Resources.root = null;
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	// The game's view of the written folder: Resources.Load finds Scene/Map/<mapIndex>_... there.
	SO_Scene Level(int map)
	{
		Resources.root = Path.Combine(dir, "Assets");
		GunshipGameData.mapIndex = map;
		GunshipGameData.isGameStart = true;
		SO_Scene so = new GameObject("SO_Scene").AddComponent<SO_Scene>();
		so.mapParentGo = new GameObject("map");
		return so;
	}

	[Theory]
	[InlineData("")]
	[InlineData(" complex")]
	public void BorderToolWritesTheBoundsSoSceneChecks(string kind)
	{
		// The plain and complex border kinds must give the same answers for the five points below.
		Assert.Contains("wrote", new HostSession().Do("tool bounds 9 100" + kind + " to " + dir));
		SO_Scene so = Level(9);
		// As SO_Scene.boundsInit loads them.
		TextAsset text_asset = Resources.Load(GlobalDefineData.MAP_LOAD_PATH + GunshipGameData.mapIndex + "_bounds") as TextAsset;
		// Each file is parsed only if it is found, as in the game's own load.
		if (text_asset != null) so.parseBoundsStr(text_asset.ToString());
		TextAsset textAssetConfig = Resources.Load(GlobalDefineData.MAP_LOAD_PATH + GunshipGameData.mapIndex + "_config") as TextAsset;
		if (textAssetConfig != null) so.parseBoundsConfigStr(textAssetConfig.ToString());
		Assert.True(so.checkThisPositioinCanReach(Vector3.zero));
		Assert.True(so.checkThisPositioinCanReach(new Vector3(95, 95, -95)));
		Assert.True(so.checkThisPositioinCanReach(new Vector3(-50, 0, -50)));
		Assert.False(so.checkThisPositioinCanReach(new Vector3(0, 110, 0)));
		Assert.False(so.checkThisPositioinCanReach(new Vector3(50, 0, 50)));
	}

	[Fact]
	public void ABadMapNumberIsRefusedBeforeTheSceneIsReplaced()
	{
		HostSession s = new HostSession();
		s.Do("wait 4");
		// The bad map number is refused before anything is written and before the running scene is
		// replaced, so the title stays.
		Assert.StartsWith("bad command", s.Do("tool bounds x9 100 complex to " + dir));
		Assert.False(Directory.Exists(dir));
		Assert.NotNull(s.Find("startParentGo/startBtn"));
	}

	[Fact]
	public void TheViewHelperTurnsLeftOnF1AndRightOnF2()
	{
		HostSession s = new HostSession();
		s.Do("wait 4");
		Assert.Equal("added WarplaneLogicTest", s.Do("tool add WarplaneLogicTest"));
		Transform view = s.Find("WarplaneLogicTest").GetComponent<WarplaneLogicTest>().cameraParentGo.transform;
		s.Do("key F1");
		// After F1 the view faces negative x; two F2 presses swing it over to positive x.
		Assert.True(view.forward.x < 0);
		s.Do("key F2");
		s.Do("key F2");
		Assert.True(view.forward.x > 0);
	}

	[Fact]
	public void RayToolWritesTheHeightMapTheHeightManagerReads()
	{
		Assert.Contains("wrote", new HostSession().Do("tool height 9 40 1 15 to " + dir));
		SO_Scene so = Level(9);
		so.loadHeightMessage();
		// The written heights are read back by position, and a point outside the mapped area
		// returns notInReach.
		Assert.Equal(0f, so.heightManager.getHeightPosition(new Vector3(-10, 0, -10)));
		Assert.Equal(15f, so.heightManager.getHeightPosition(new Vector3(10, 0, 10)));
		Assert.Equal(SO_HeightManager.notInReach, so.heightManager.getHeightPosition(new Vector3(19.9f, 0, 0)));
	}
}
