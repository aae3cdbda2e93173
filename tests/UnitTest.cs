/*
 * Each test writes a save at one level, navigates to it through the host with Do, which fails on
 * any script error, and then inspects the live units through static instances: the Hostile_AI and
 * Friendly_AI group lists, the pool's in-use flags, SO_Task death counts and SO_Result. Kill goes
 * through a unit's normal damage path, and Until runs game time in quarter-second steps until a
 * condition holds.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// A level's squads in the host's scene 2 (levels 20-24 hold one squad of each unit kind): they spawn, move,
// fire, take damage, die with their effect, count for the mission and give their pool slot back.
public class UnitTest : IDisposable
{
	readonly string file = Path.Combine(Path.GetTempPath(), "unittest-" + Guid.NewGuid().ToString("N") + ".json");
	HostSession s;

	public void Dispose()
	{
		PlayerPrefs.filePath = null;
		File.Delete(file);
	}

	// One command; no script may throw.
	string Do(string command)
	{
		string answer = s.Do(command);
		// Each step's answer is checked for an error report, so a script exception fails the test
		// at that step.
		Assert.DoesNotContain("[error", answer);
		return answer;
	}

	// A returning player who has reached `level` picks it on the level map, reads the brief and starts; the countdown runs.
	void Play(int level)
	{
		// levelPass equal to the level makes it reachable on the level map.
		File.WriteAllText(file, "{\"teachFlag\":[\"i\",\"255\"],\"levelPass\":[\"i\",\"" + level + "\"]}");
		s = new HostSession(file);
		foreach (string c in new[] { "wait 4", "tap startBtn", "wait 2", "tap battleBtn", "wait 2" }) Do(c);
		// Each map holds seven levels: level 22 needs (22-1)/7 = 3 next-map taps and then slot
		// (22-1)%7 = 0.
		for (int i = 0; i < (level - 1) / 7; i++) Do("tap nextMapBtn");
		Do("tap levelInfoUnitArr" + (level - 1) % 7);
		Do("wait 1");
		Do("tap destribeNextBtn");
		Do("wait 2");
		Do("tilt -0.7 0 0");
		Do("wait 2");
		// After the tilt and two more seconds, the game must be running the chosen level in scene
		// 2.
		Assert.Equal(2, s.Scene);
		Assert.Equal(level, GunshipGameData.level);
		Assert.True(GunshipGameData.isGameStart);
	}

	/// <summary>
	/// The list is copied, so kills later in a test do not change an array already taken.
	/// </summary>
	static Group_AI[] Enemies() { return Hostile_AI.instance.grounpAIList.ToArray(); }

	static float PlayerHealth() { return SO_Plane.instance.warplane.nowHealth; }

	// Game time passes until the check holds (at most `seconds`).
	void Until(Func<bool> check, float seconds)
	{
		// With steps of 0.25 s, an 8-second limit is at most 32 waits; the last assert fails if
		// the check never held.
		for (float t = 0; t < seconds && !check(); t += 0.25f) Do("wait 0.25");
		Assert.True(check());
	}

	// The player's shot that finishes the unit (what a hit of the gun calls).
	static void Kill(Base_AI unit) { unit.reduceHealth(unit.nowHealth, null, Armament.TYPE.bullet); }

	static int Died(SO_Task.DieCount count, int id)
	{
		// A type that never died is absent from the list and counts 0.
		int i = count.dieIDList.IndexOf(id);
		return i < 0 ? 0 : count.dieCountList[i];
	}

	string TaskLabel() { return s.Find("taskDesLabelArr0").GetComponent<UILabel>().text; }

	[Fact]
	public void ShipSailsItsPathFiresMissilesSinksAndIsCounted()
	{
		Play(20);
		Group_AI g = Assert.Single(Enemies());
		Ship_AI ship = Assert.IsType<Ship_AI>(Assert.Single(g.groupAIList));
		Assert.True(ship.gameObject.activeSelf);
		// The ship's pool slot is flagged in use while the ship is active.
		Assert.True(Container().shipIsUseList[0].list[ship.poolIndex]);
		float z = ship.transform.position.z;
		Do("wait 1");
		Assert.True(ship.transform.position.z < z - 20f);
		float hp = PlayerHealth();
		// Waits until the ship's missiles have lowered the player's health.
		Until(() => PlayerHealth() < hp, 8f);

		Kill(ship);
		Assert.True(ship.isDied);
		Assert.True(ship.explosionImpact.gameObject.activeSelf);
		Assert.Equal(1, SO_Result.instance.destroyedNum);
		// The death is counted under id 21, and this one kill completes the level's task.
		Assert.Equal(1, Died(SO_Task.instance.taskAllData.enemyDie, 21));
		Assert.Empty(Enemies());
		Assert.Equal(1, GunshipGameData.gameCompleteTask);
		Do("wait 2");
		// The ship keeps sinking after death, below y -5 two seconds later.
		Assert.True(ship.transform.position.y < -5f);
		Assert.Contains("Sink the ship:1/1", TaskLabel());
		Do("wait 3");
		Assert.NotNull(s.Find("successNextGo"));
		// Winning saves levelPass as 21, one past the level played.
		Assert.Equal(21, PlayerPrefs.GetInt("levelPass"));
	}

	[Fact]
	public void PlanesComeInOnTimeFlyAtThePlayerFireFallAndFreeTheirSlot()
	{
		Play(21);
		Group_AI first = Enemies()[0], late = Enemies()[1];
		Warplane_AI plane = Assert.IsType<Warplane_AI>(Assert.Single(first.groupAIList));
		// Only the first group is in play at the start; the late group must join within 6 seconds.
		Assert.True(first.isBlush);
		Assert.False(late.isBlush);
		Until(() => late.isBlush, 6f);
		Assert.IsType<Warplane_AI>(Assert.Single(late.groupAIList));
		Vector3 at = plane.transform.position;
		float hp = PlayerHealth();
		Until(() => PlayerHealth() < hp, 8f);
		// The plane has closed more than 50 units on the player while attacking.
		Assert.True(Vector3.Distance(plane.transform.position, SO_Plane.instance.planeSelf.transform.position)
			< Vector3.Distance(at, SO_Plane.instance.planeSelf.transform.position) - 50f);

		Kill(plane);
		Assert.True(plane.explosionImpact.gameObject.activeSelf);
		Assert.Equal(1, Died(SO_Task.instance.taskAllData.enemyDie, 22));
		Assert.Contains("Shoot down the planes:1/2", TaskLabel());
		// One of two planes is down, so the task stays open and the late group remains.
		Assert.Equal(0, GunshipGameData.gameCompleteTask);
		Assert.Single(Enemies());
		Until(() => plane.dropExplosionImpact != null, 6f);
		// The wreck comes to rest at ground height, within one decimal.
		Assert.Equal(0f, plane.transform.position.y, 1);
		Do("wait 6");
		Assert.False(plane.gameObject.activeSelf);
		// Six seconds later the wreck is hidden and its pool slot freed for reuse.
		Assert.False(Container().planeIsUseList[0].list[plane.poolIndex]);
	}

	[Fact]
	public void SoldiersWalkTheirPathFireFallOverAndWinTheLevel()
	{
		Play(22);
		Group_AI g = Assert.Single(Enemies());
		// The low device tier leaves out every second soldier of a squad: 2 of the 3.
		Assert.Equal(2, g.groupAIList.Count);
		PersonOfEnemy_AI a = Assert.IsType<PersonOfEnemy_AI>(g.groupAIList[0]), b = Assert.IsType<PersonOfEnemy_AI>(g.groupAIList[1]);
		float z = a.transform.position.z;
		Do("wait 1");
		Assert.True(a.transform.position.z < z - 20f);
		float hp = PlayerHealth();
		Until(() => PlayerHealth() < hp, 8f);

		Kill(a);
		Assert.Contains("Destroy the soldiers:1/2", TaskLabel());
		Do("wait 1");
		// The fallen soldier lies at 270 degrees of pitch.
		Assert.Equal(270f, a.transform.eulerAngles.x, 0);
		Do("wait 1.5");
		Assert.False(a.gameObject.activeSelf);
		Assert.False(Container().personIsUseList[0].list[a.poolIndex]);
		Assert.Equal(0, GunshipGameData.gameCompleteTask);
		// With both soldiers down, the destroyed count is 2 and the task completes.
		Kill(b);
		Assert.Equal(2, SO_Result.instance.destroyedNum);
		Assert.Equal(1, GunshipGameData.gameCompleteTask);
	}

	[Fact]
	public void BuildingsHoldTheirGroundShellThePlayerAndAreCounted()
	{
		Play(23);
		// The pool holds every effect type, up to the base building's explosion (the last, 22).
		Assert.NotNull(SO_Pool.instance.myImpactPool.useBaseBuildingExplosion());
		Group_AI g = Assert.Single(Enemies());
		Building_AI a = Assert.IsType<Building_AI>(g.groupAIList[0]);
		Assert.Equal(2, g.groupAIList.Count);
		Vector3 at = a.transform.position;
		float hp = PlayerHealth();
		Until(() => PlayerHealth() < hp, 10f);
		// The building has not moved, even while shelling the player.
		Assert.Equal(at, a.transform.position);

		Kill(a);
		Assert.Equal(1, Died(SO_Task.instance.taskAllData.enemyDie, 24));
		Do("wait 3.5");
		Assert.False(a.gameObject.activeSelf);
		Assert.False(Container().buildingIsUseList[0].list[a.poolIndex]);
		// The dead building has left the group, so index 0 is now the second building.
		Kill(g.groupAIList[0]);
		Assert.Equal(1, GunshipGameData.gameCompleteTask);
	}

	[Fact]
	public void TanksAndAFriendlySquadFightEachOtherAndOnlyEnemiesCountForTheMission()
	{
		Play(24);
		Group_AI enemy = Assert.Single(Enemies()), friend = Assert.Single(Friendly_AI.instance.grounpAIList);
		Assert.True(friend.isFriend);
		Tank_AI tank = Assert.IsType<Tank_AI>(enemy.groupAIList[0]);
		Tank_AI ally = Assert.IsType<Tank_AI>(friend.groupAIList[0]);
		Assert.Equal(2, enemy.groupAIList.Count);
		Assert.Equal(2, friend.groupAIList.Count);
		float z = tank.transform.position.z;
		Do("wait 1");
		Assert.True(tank.transform.position.z < z - 20f);
		Until(() => enemy.groupAIList.Any(t => t.nowHealth < t.allHealth) && friend.groupAIList.Any(t => t.nowHealth < t.allHealth), 10f);
		// Hits between the two sides add nothing to the player's destroyed count.
		Assert.Equal(0, SO_Result.instance.destroyedNum);
		// The enemy tank has turned its hull to the friendly tank it shoots at, off to the side.
		Assert.Contains(tank.shotAimObj.GetComponent<Base_AI>(), friend.groupAIList);
		Vector3 to = tank.shotAimObj.transform.position - tank.transform.position;
		// The yaw is compared in whole degrees against the direction to the target flattened onto
		// the ground.
		Assert.Equal(Quaternion.LookRotation(new Vector3(to.x, 0, to.z)).eulerAngles.y, tank.transform.eulerAngles.y, 0);

		Kill(ally);
		// The ally's death counts under friendlyDie for id 25 and not under enemyDie.
		Assert.Equal(1, Died(SO_Task.instance.taskAllData.friendlyDie, 25));
		Assert.Equal(0, Died(SO_Task.instance.taskAllData.enemyDie, 25));
		Kill(tank);
		Assert.True(tank.explosionImpact.gameObject.activeSelf);
		Assert.Equal(1, Died(SO_Task.instance.taskAllData.enemyDie, 26));
		// Only the enemy tank adds to the destroyed count.
		Assert.Equal(1, SO_Result.instance.destroyedNum);
		Do("wait 3.5");
		Assert.False(tank.gameObject.activeSelf);
		Assert.False(Container().tankIsUseList[0].list[tank.poolIndex]);
		// One enemy tank remains, so the task stays open.
		Assert.Equal(0, GunshipGameData.gameCompleteTask);
	}

	/// <summary>
	/// Casts the pool's AI side to AI_Container so the per-type in-use flags can be read.
	/// </summary>
	static AI_Container Container() { return (AI_Container)SO_Pool.instance.myAIPool; }
}
