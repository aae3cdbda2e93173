using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// The player's weapons, lock-on, pickups and tilt steering in the host's scene 2, fired and flown from the HUD.
public class WeaponTest : IDisposable
{
	readonly string file = Path.Combine(Path.GetTempPath(), "weapontest-" + Guid.NewGuid().ToString("N") + ".json");
	HostSession s;

	// Plane 6 carries one weapon of each kind: gun 101, missile 201, ballistic missile 303, tracking missile 404, rockets 505.
	const string AllWeapons = ",\"havePlane\":[\"i\",\"65\"],\"choosePlaneIndex\":[\"i\",\"6\"],\"planeLoadWeaponStr\":[\"s\",\"101|201||||,,,,,,101|201|303|404|505|,\"],"
		+ "\"weaponTypeLevel\":[\"s\",\"-1|-1|-1|-1|-1|-1|-1|-1|0|-1|0|-1|0|-1|0|-1|0|-1\"],\"weaponTypeNowClip\":[\"s\",\"0|0|0|0|0|0|0|0|500|0|40|0|20|0|32|0|24|0\"],"
		+ "\"planeHealthLevel\":[\"s\",\"0|-1|-1|-1|-1|-1|0|-1\"]";

	public void Dispose()
	{
		PlayerPrefs.filePath = null;
		File.Delete(file);
	}

	string Do(string command)
	{
		string answer = s.Do(command);
		Assert.DoesNotContain("[error", answer);
		return answer;
	}

	// A returning player picks `level` on the level map, starts it and holds the phone level; then flies `seconds` toward the
	// squad ahead (about 1 s brings it under the crosshair).
	void Play(int level, string prefs, float seconds)
	{
		File.WriteAllText(file, "{\"teachFlag\":[\"i\",\"255\"],\"levelPass\":[\"i\",\"" + level + "\"]" + prefs + "}");
		s = new HostSession(file);
		foreach (string c in new[] { "wait 4", "tap startBtn", "tap battleBtn" }) Do(c);
		for (int i = 0; i < (level - 1) / 7; i++) Do("tap nextMapBtn");
		Do("tap levelInfoUnitArr" + (level - 1) % 7);
		Do("tap destribeNextBtn");
		Do("wait 2");
		Do("tilt -0.7 0 0");
		Do("wait 4");
		Assert.True(GunshipGameData.isGameStart);
		if (seconds == 0) return;
		Do("press movePadBtn");
		Do("drag movePadBtn 0 50");
		Do("wait " + seconds);
		Do("release movePadBtn");
	}

	static float EnemyHealth() { return Hostile_AI.instance.baseAIList.Where(u => u.gameObject.activeSelf).Sum(u => u.nowHealth); }

	// The player's projectile of that kind now in flight.
	static Armament Flying(Type kind)
	{
		return HostSession.Active().SelectMany(g => g.GetComponents<Armament>()).FirstOrDefault(a => a.GetType() == kind && a.baseAI == null && !a.isDamage);
	}

	// Each fire button sends its projectile at the buildings under the crosshair: it leaves the plane, flies toward them, hits
	// (goes back to the pool) and takes health off.
	[Theory]
	[InlineData(0, typeof(Pill))]
	[InlineData(1, typeof(Dejectile))]
	[InlineData(2, typeof(BallisticDejectile))]
	[InlineData(4, typeof(Roquette))]
	public void EachWeaponsShotLeavesFliesHitsAndDamages(int slot, Type kind)
	{
		Play(23, AllWeapons, 1);
		float health = EnemyHealth();
		Do("press weaponShootGoArr" + slot);
		Armament shot = Flying(kind);
		Assert.NotNull(shot);
		Vector3 target = Hostile_AI.instance.baseAIList[0].transform.position;
		float far = Vector3.Distance(shot.transform.position, target);
		s.Frames(1);
		Assert.True(Vector3.Distance(shot.transform.position, target) < far);
		Do("release weaponShootGoArr" + slot);
		for (int i = 0; i < 90 && !shot.isDamage; i++) s.Frames(1);
		Assert.True(shot.isDamage);
		Assert.False(shot.gameObject.activeSelf);
		Assert.True(EnemyHealth() < health);
	}

	// The tracking missile's launcher locks the sailing ship (its circle on it), and the missile follows the ship to the hit.
	[Fact]
	public void TheTrackingMissileLocksOnTheSailingShipAndFollowsIt()
	{
		Play(20, AllWeapons, 1);
		Ship_AI ship = (Ship_AI)Hostile_AI.instance.baseAIList[0];
		SO_TrackDejectile launcher = (SO_TrackDejectile)SO_Weapon.instance.soWeaponList[3];
		Assert.Same(ship.underAttackCenter, launcher.target);
		Assert.True(SO_Aim.instance.orbitalDejectileAimCircle.activeSelf);
		Do("press weaponShootGoArr3");
		Armament missile = Flying(typeof(TrackDejectile));
		Assert.Same(ship.underAttackCenter, missile.target);
		Vector3 aim = missile.endExplositionPosition;
		Do("release weaponShootGoArr3");
		for (int i = 0; i < 120 && !missile.isDamage; i++) s.Frames(1);
		Assert.True(missile.isDamage);
		Assert.True(Vector3.Distance(aim, ship.transform.position) > 5f);
		Assert.True(Vector3.Distance(missile.transform.position, ship.transform.position) < 20f);
		Assert.True(ship.nowHealth < ship.allHealth);
	}

	// A destroyed building drops a coin that rises 135 over the map; the player dives to that height and flies through it.
	[Fact]
	public void ACoinDroppedByADestroyedUnitIsPickedUpByFlyingThroughIt()
	{
		Play(23, AllWeapons, 1.1f);
		Do("press weaponShootGoArr0");
		Do("wait 1");
		Do("release weaponShootGoArr0");
		Picker coin = HostSession.Active().Select(g => g.GetComponent<Picker>()).Single(p => p != null);
		Assert.Equal(Picker.TYPE.coin, coin.pickUpType);
		Assert.Equal(135f, coin.transform.position.y, 0);
		Do("press movePadBtn");
		Do("drag movePadBtn 0 50");
		Do("tilt -0.4 0 0");
		Do("wait 0.5");
		Do("tilt -0.7 0 0");
		Do("wait 1");
		Do("release movePadBtn");
		Assert.False(coin.gameObject.activeSelf);
		Assert.Equal(1, SO_Result.instance.pickUpItemCoinNum);
		Assert.Equal(100, SO_Result.instance.pickUpItemCoinPrize);
	}

	// The neutral tilt depends on the gravity setting: at level 1 the phone held at -0.35 keeps the height, tipped forward
	// the plane dives, tipped back it climbs; the crosshair's ground point moves with the nose.
	[Fact]
	public void TiltDivesAndClimbsAroundTheNeutralOfTheGravitySetting()
	{
		Play(23, ",\"planeBanlanceLevel\":[\"i\",\"1\"]", 0);
		Do("tilt -0.35 0 0");
		Transform plane = SO_Plane.instance.planeSelf.transform;
		Do("press movePadBtn");
		Do("drag movePadBtn 0 50");
		Do("wait 1");
		Assert.Equal(200f, plane.position.y, 0);
		float level = CrosshairGround();
		Do("tilt -0.05 0 0");
		Do("wait 0.5");
		Assert.True(plane.position.y < 190f);
		Assert.True(CrosshairGround() < level);
		float low = plane.position.y;
		Do("tilt -0.65 0 0");
		Do("wait 1");
		Assert.True(plane.position.y > low + 10f);
		Do("release movePadBtn");
	}

	// How far ahead of the plane the screen centre meets the ground.
	static float CrosshairGround()
	{
		Transform cam = SO_Camera.instance.myCamera.transform;
		return cam.position.y / (float)Math.Tan(cam.eulerAngles.x * Mathf.Deg2Rad) + cam.position.z - SO_Plane.instance.planeSelf.transform.position.z;
	}
}
