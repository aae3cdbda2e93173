/*
 * Runs the player's own warplane: it spawns the chosen plane model, derives speed, auto-aim, turn
 * rate, health and aim-box sizes from the loaded plane table and the screen size, and turns an aim
 * offset into shots for each weapon type. Every firing method lights muzzle flashes, passes a
 * launch-point array to setShotPosition, casts a ray from the camera through a viewport point near
 * the aim, and hands the direction and the hit point to the given SO_Weapon. bringBack refills
 * health and starts a flashing window that Update animates on the plane material until startNormal
 * restores its saved colour.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class WarplaneMine : BaseWarplane
{
	public bool isNormal = true;
	public SO_Controler controler;
	public Vector3 planeForward;
	public float changeScale;
	public float forwardSpeed;
	public float rightLeftSpeed;
	public float backSpeed;
	public float accTime;
	public float scanDistance;
	public float allHealth;
	public float nowHealth;
	public int autoAim;
	public int speed;
	public Material planeMaterial;
	public int bringBackCount = 0;
	public float bringBackTime = 0.0f;
	public float bringBackNoMatchTime = 10f;
	public AnimationCurve bringBackCurve;
	private float bringBackShineCycle = 0.8f;
	public Vector3 currentSpeed;
	private float autoAimMax = 700;
	private float autoAimMin = 450;
	private float changeScaleMax = 2.5f;
	private float changeScaleMin = 2;
	private float speedMax = 90;
	private float speedMin = 70;
	private float planeParentRotateFiexibilitySpeedMax = 100;
	private float planeParentRotateFiexibilitySpeedMin = 75;
	public Vector3 targetAimPosition;
	public float stabilityRadiuDistanceX;
	public float stabilityRadiuDistanceY;
	public float bulletDiffDistanceX;
	public float bulletDiffDistanceY;
	public float trackMissileDistanceX;
	public float trackMissileDistanceY;
	private float colorStart = 255f;
	private float colorEnd = 10f;
	private float now;
	private float percent;
	private RaycastHit ray;
	private Color selfColor;
    /// <summary>
    /// Set in Awake, so the most recently awakened plane is the one other code reaches through this
    /// field.
    /// </summary>
    public static WarplaneMine instance;
    void Awake()
    {
        instance = this;
    }

	public void bigMissileStartShine ()
	{
		if (!SO_MobileLayer.checkSelfShotNotHaveShine ()) {
			bigMissileShineLeft.active = true;
			bigMissileShineRight.active = true;
		}
	}
	
	public void bringBack ()
	{
		// A bringBackCount above zero together with bringBackTime opens the flashing window in
		// Update, which lasts bringBackNoMatchTime seconds (10 by default) from this call.
		bringBackCount++;
		bringBackTime = Time.time;
		nowHealth = allHealth;
		// The colour is saved only while isNormal is still true, so a second bringBack inside a
		// flashing window does not store the flashed gray as the colour startNormal later
		// restores.
		if (isNormal && SO_MobileLayer.checkPlaneShaderBest ()) {
			selfColor = planeMaterial.GetColor ("_Color");
		}
		isNormal = false;
		controler.uiHealth.setWarplaneHealth ();
		SO_Pool.instance.bringBack ();
		bulletShineLeft.active = false;
		bulletShineRight.active = false;
		bulletShineFront.active = false;
		missileShineLeft.active = false;
		bigMissileShineLeft.active = false;
		bigMissileShineRight.active = false;
		bigMissileSmoke.active = false;
	}

	public void bulletEndShine ()
	{
		if (!SO_MobileLayer.checkSelfShotNotHaveShine ()) {
			bulletShineLeft.active = false;
			bulletShineFront.active = false;
			bulletShineRight.active = false;
		}
	}
	
	public void bulletStartShine (int freCount)
	{
		if (!SO_MobileLayer.checkSelfShotNotHaveShine ()) {
			// A single-barrel burst lights only the front flash; any other count lights the left
			// and right ones.
			if (freCount == 1) {
				bulletShineFront.active = true;
			}
			else {
				bulletShineLeft.active = true;
				bulletShineRight.active = true;
			}
		}
	}

	public GameObject createPlane (int index)
	{
		// In teach mode the first plane model is always used, whatever index was passed.
		if (GunshipGameData.isTeach) {
			index = 0;
		}

		// Indexes 0 to 7 shrink the model by a set factor; any other index keeps the prefab's
		// scale, but it must still be valid for warplaneFightArr.
		float scale = 1f;
		if (index == 0) {
			scale = 0.95f;
		}
		else if (index == 1) {
			scale = 0.9f;
		}
		else if (index == 2) {
			scale = 0.9f;
		}
		else if (index == 3) {
			scale = 0.75f;
		}
		else if (index == 4) {
			scale = 0.89f;
		}
		else if (index == 5) {
			scale = 0.82f;
		}
		else if (index == 6) {
			scale = 0.725f;
		}
		else if (index == 7) {
			scale = 0.7f;
		}

		GameObject warplaneObj = PlaneManager._instance.warplaneFightArr[index];
		warplane = GameObject.Instantiate (warplaneObj) as GameObject;
		Transform warplaneTran = warplane.transform;
		warplaneTran.localScale *= scale;
		All_Powerful_Func.setLayer (warplane, "Friendly");
		findMessage ();
		setObjMessage ();
		// Stats come from the table row at DocFileData.choosePlaneIndex, not from index, so they
		// follow the chosen plane even when teach mode forced model 0.
		setPlaneBaseMessage ();

		return warplane;
	}

	public void die ()
	{
		// Ends the run at once: the end screen starts, the plane hierarchy is switched off,
		// reachStartTime is cleared and all audio gives way to the explosion sound.
		controler.uiEnd.endStart ();
		controler.so_plane.planeParent.SetActiveRecursively (false);
		SO_AimPlace.instance.reachStartTime = 0;
		SO_Scene.instance.disappearBounds ();
		SO_Audio.instance.stopAll ();
		SO_Audio.instance.play (SO_Audio.AUDIO_TYPE.GAMING_MISSILE_EXPLOSION);
		AI_Impact impact = controler.pool.myImpactPool.useTankExplosion ();
		impact.transform.position = controler.so_plane.planeSelf.transform.position;
		impact.play ();
		// The end state is only set after 2 s so the explosion can play; diedEnd skips it if the
		// end screen has already left its first state, nothing.
		base.Invoke ("diedEnd", 2);
	}

	public void diedEnd ()
	{
		if (controler.uiEnd.myState == UI_End.STATE.nothing) {
			controler.uiEnd.endStart (UI_End.STATE.Plane_Die);
		}
	}

	/// <summary>
	/// Returns -1 when the point has z not above zero or lies outside the stability box around
	/// so_aim.position; inside, it returns the vertical offset as a fraction of the half-height,
	/// from 0 to 1. For example, aim y 0.5, half-height 0.1 and point y 0.55 give 0.5.
	/// </summary>
	public float getInStabilityBoundsPercentX (Vector3 position)
	{
		float minX = controler.so_aim.position.x - stabilityRadiuDistanceX;
		float maxX = controler.so_aim.position.x + stabilityRadiuDistanceX;
		float minY = controler.so_aim.position.y - stabilityRadiuDistanceY;
		float maxY = controler.so_aim.position.y + stabilityRadiuDistanceY;

		if (position.z > 0) {
			if ((position.x >= minX) && (position.x <= maxX) && (position.y >= minY) && (position.y <= maxY)) {
				return Mathf.Abs ((position.y - controler.so_aim.position.y) / stabilityRadiuDistanceY);
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Same box test as the method above, but inside it returns the horizontal offset over the
	/// half-width: 0 at the aim's x and 1 at either side edge.
	/// </summary>
	public float getInStabilityBoundsPercentY (Vector3 position)
	{
		float minX = controler.so_aim.position.x - stabilityRadiuDistanceX;
		float maxX = controler.so_aim.position.x + stabilityRadiuDistanceX;
		float minY = controler.so_aim.position.y - stabilityRadiuDistanceY;
		float maxY = controler.so_aim.position.y + stabilityRadiuDistanceY;

		if (position.z > 0) {
			if ((position.x >= minX) && (position.x <= maxX) && (position.y >= minY) && (position.y <= maxY)) {
				return Mathf.Abs ((position.x - controler.so_aim.position.x) / stabilityRadiuDistanceX);
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Unlike the stability and track-missile tests, this box is centred on aimParentGo's transform
	/// and uses the bullet half-sizes; only a point inside overwrites targetAimPosition.
	/// </summary>
	public bool isInMissileShotBounds (Vector3 position)
	{
		float minX = controler.so_aim.aimParentGo.transform.position.x - bulletDiffDistanceX;
		float maxX = controler.so_aim.aimParentGo.transform.position.x + bulletDiffDistanceX;
		float minY = controler.so_aim.aimParentGo.transform.position.y - bulletDiffDistanceY;
		float maxY = controler.so_aim.aimParentGo.transform.position.y + bulletDiffDistanceY;

		if (position.z > 0) {
			if ((position.x >= minX) && (position.x <= maxX) && (position.y >= minY) && (position.y <= maxY)) {
				targetAimPosition = position;
				return true;
			}
		}
		return false;
	}
	
	public bool isInTrackMissileShotBounds (Vector3 position)
	{
		return isInTrackMissileShotBounds (position, false);
	}
	
	/// <summary>
	/// Big rockets get a box 1.5 times wider and taller than the normal track-missile box, both
	/// centred on so_aim.position; a point exactly on an edge counts as inside.
	/// </summary>
	public bool isInTrackMissileShotBounds (Vector3 position, bool isBig)
	{
		float minX = 0;
		float maxX = 0;
		float minY = 0;
		float maxY = 0;

		//大火箭
		if (isBig) {
			minX = controler.so_aim.position.x - trackMissileDistanceX * 1.5f;
			maxX = controler.so_aim.position.x + trackMissileDistanceX * 1.5f;
			minY = controler.so_aim.position.y - trackMissileDistanceY * 1.5f;
			maxY = controler.so_aim.position.y + trackMissileDistanceY * 1.5f;
		}
		//普通战机 
		else {
			minX = controler.so_aim.position.x - trackMissileDistanceX;
			maxX = controler.so_aim.position.x + trackMissileDistanceX;
			minY = controler.so_aim.position.y - trackMissileDistanceY;
			maxY = controler.so_aim.position.y + trackMissileDistanceY;
		}
		
		if (position.z > 0) {
            return ((position.x >= minX) && (position.x <= maxX) && (position.y >= minY) && (position.y <= maxY));
		}
		return false;
	}

	public void missileStartShine ()
	{
		if (!SO_MobileLayer.checkSelfShotNotHaveShine ()) {
			missileShineLeft.active = true;
		}
	}

	public void reset ()
	{
		nowHealth = allHealth;
		bringBackCount = 0;
		controler.uiHealth.setWarplaneHealth ();
	}

	public void setPlaneBaseMessage ()
	{
		accTime = 4;
		scanDistance = GlobalDefineData.MAX_RADAR_DISTANCE;
		nowHealth = allHealth = WarplaneLoadCvsReader.instance.planeDesList [DocFileData.choosePlaneIndex].planeHealth;
		float planeSpeedPercent = WarplaneLoadCvsReader.instance.planeDesList [DocFileData.choosePlaneIndex].planeSpeedPercent;
		// Each stat here interpolates between its private min and max by a 0-to-1 percent from the
		// table row; a speed percent of 0.5 gives forwardSpeed 80, sideways 60, backwards 72 and
		// changeScale 2.25.
		forwardSpeed = (speedMax - speedMin) * planeSpeedPercent + speedMin;
		rightLeftSpeed = forwardSpeed * 0.75f;
		backSpeed = forwardSpeed * 0.9f;
		changeScale = (changeScaleMax - changeScaleMin) * planeSpeedPercent + changeScaleMin;
		float planeAutoAimPercent = WarplaneLoadCvsReader.instance.planeDesList [DocFileData.choosePlaneIndex].planeAutoAimPercent;
		// An auto-aim percent of 0.5 gives 575; teach mode adds 360 for 935, and the cast to int
		// drops any fraction before that.
		autoAim = (int)((autoAimMax - autoAimMin) * planeAutoAimPercent + autoAimMin);
		if (GunshipGameData.isTeach) {
			autoAim += 360;
		}
		float planeFiexibilityPercent = WarplaneLoadCvsReader.instance.planeDesList [DocFileData.choosePlaneIndex].planeFiexibilityPercent;
		SO_Plane.instance.planeParentRotateSpeedMax = (planeParentRotateFiexibilitySpeedMax - planeParentRotateFiexibilitySpeedMin) * planeFiexibilityPercent + planeParentRotateFiexibilitySpeedMin;
		// Box half-sizes are viewport fractions: half the pixel setting on a 480-high reference,
		// and X is further scaled by height over width so the box is as wide on screen as it is
		// tall. On a 960×480 screen a setting of 100 gives Y 50/480 ≈ 0.104 and X 50/960 ≈ 0.052.
		bulletDiffDistanceX = GlobalDefineData.AUTO_SHOT_CENTER / 2f * Screen.height / (480f * Screen.width);
		bulletDiffDistanceY = GlobalDefineData.AUTO_SHOT_CENTER / 2f / 480f;
		stabilityRadiuDistanceX = GlobalDefineData.STABILITY_MOVE_RADIU / 2f * Screen.height / (480f * Screen.width);
		// The stability box is then flattened to 0.4 of that height.
		stabilityRadiuDistanceY = GlobalDefineData.STABILITY_MOVE_RADIU / 2f / 480f * 0.4f;
		trackMissileDistanceX = 200f * Screen.height / (480f * Screen.width);
		trackMissileDistanceY = 200.0f / 768.0f;
		controler.uiHealth.setWarplaneHealth ();
	}
	
	public void shootBullet (float percentX, float percentY, SO_Weapon ctWeapon, int freCount)
	{
		bulletStartShine (freCount);
		// This jitter, up to a fifth of the box width and a tenth of its height, moves the whole
		// burst together before the per-barrel spread is added.
		percentX += Random.Range (-0.2f, 0.2f);
		percentY += Random.Range (-0.1f, 0.1f);
		int count = freCount;
		Vector3[] shotArray = new Vector3[count];
		setShotPosition (ref shotArray, Armament.TYPE.bullet, 0);
		
		for (int i = 0; i < count; i++) {
			Vector3 localPlace = Vector3.zero;
			// Outside a four-barrel burst, odd barrels go right and even ones left, stepping 0.1
			// box widths per pair: barrels 0, 1, 2, 3 land at -0.1, +0.1, -0.2, +0.2. With exactly
			// four, barrels 0 and 1 both land at -0.1 and barrels 2 and 3 both at +0.1.
			if (count != 4) {
				if (i % 2 == 1) {
					localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (0.1f * (i / 2 + 1) * bulletDiffDistanceX, 0, 0);
				}
				else {
					localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (-0.1f * (i / 2 + 1) * bulletDiffDistanceX, 0, 0);
				}
			}
			else {
				if (i < 2) {
					if (i % 2 == 1) {
						localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (-0.1f * (i / 2 + 1) * bulletDiffDistanceX, 0, 0);
					}
					else {
						localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (-0.1f * (i / 2 + 1) * bulletDiffDistanceX, 0, 0);
					}
				}
				else {
					if (i % 2 == 1) {
						localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (0.1f * ((i - 2) / 2 + 1) * bulletDiffDistanceX, 0, 0);
					}
					else {
						localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (0.1f * ((i - 2) / 2 + 1) * bulletDiffDistanceX, 0, 0);
					}
				}
			}
			// The viewport point is pushed 200 units plus the camera's zCurrent into the scene and
			// the ray through it is cast up to 1100 units; the bullet then flies from its launch
			// point toward the point checkRay leaves in m_MouseAim.
			Vector3 worldPlace = controler.so_camera.myCamera.ViewportToWorldPoint (localPlace + new Vector3 (0, 0, 200 + SO_CameraShotFarAndNear.instance.zCurrent));
			Vector3 origin = controler.so_camera.transform.position;
			Vector3 dir = worldPlace - origin;
			Vector3 direction = dir.normalized;
			Vector3 m_MouseAim = Vector3.zero;
			var ifCheckRay = All_Powerful_Func.checkRay (origin, direction, ref m_MouseAim, 1100, 257);
			Vector3 bulletDirection = m_MouseAim - shotArray [i];
			ctWeapon.startShotBullet (bulletDirection.normalized, shotArray [i], m_MouseAim, ifCheckRay, currentSpeed);
		}
	}

	public void shootMissile (float percentX, float percentY, SO_Weapon ctWeapon, int freCount, int shootNumber)
	{
		missileStartShine ();
		int count = freCount;
		Vector3[] shotArray = new Vector3[count];
		setShotPosition (ref shotArray, Armament.TYPE.missile, shootNumber);
		Transform[] targetArray = new Transform[freCount];
	
		for (int i = 0; i < count; i++) {
			// Each missile aims at its own random point within 0.3 box sizes of the aim, so a
			// salvo spreads out.
			Vector3 localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (Random.Range (-0.3f, 0.3f) * bulletDiffDistanceX, Random.Range (-0.3f, 0.3f) * bulletDiffDistanceY, 0);
			Vector3 worldPlace = controler.so_camera.myCamera.ViewportToWorldPoint (localPlace + new Vector3 (0, 0, 200 + SO_CameraShotFarAndNear.instance.zCurrent * 10));
			Vector3 origin = controler.so_camera.transform.position;
			Vector3 dir = worldPlace - origin;
			Vector3 direction = dir.normalized;
			Vector3 m_MouseAim = Vector3.zero;
			var ifCheckRay = All_Powerful_Func.checkRay (origin, direction, ref m_MouseAim, 1100, 257);

			float tmpRangeX;
			float tmpRangeY;
			// A coin flip sends the launch heading toward a point 0.5 to 1.5 box widths left or
			// right and 3 to 5 box heights above the missile's aim point; that normalized heading
			// is what startShootMissile receives first.
			if (Random.Range (0, 2) == 0) {
				tmpRangeX = Random.Range (-1.5f, -0.5f);
				tmpRangeY = Random.Range (3f, 5f);
			}
			else {
				tmpRangeX = Random.Range (0.5f, 1.5f);
				tmpRangeY = Random.Range (3f, 5f);
			}

			Vector3 maxPlace = localPlace + new Vector3 (tmpRangeX * bulletDiffDistanceX, tmpRangeY * bulletDiffDistanceY, 0);
			Vector3 maxWorldPlace = controler.so_camera.myCamera.ViewportToWorldPoint (maxPlace + new Vector3 (0, 0, 200 + SO_CameraShotFarAndNear.instance.zCurrent)) - origin;
			Vector3 listDirection = maxWorldPlace.normalized;
			Vector3 m_MouseAim1 = Vector3.zero;
			ctWeapon.startShootMissile (listDirection, shotArray [i], m_MouseAim, currentSpeed, ifCheckRay);
		}
	}

	public void shootRocket (float percentX, float percentY, SO_Weapon ctWeapon, int freCount, int shootCount, int other)
	{
		bigMissileStartShine ();
		shotShake (true);
		// Rockets scatter up to 1.2 box sizes; in a pair the first goes to the left half and the
		// second to the right, while single or larger volleys all scatter to the right.
		float bulletPercent = 1.2f;
		Vector3[] shotArray = new Vector3[freCount];
		setShotPosition (ref shotArray, Armament.TYPE.rocket, shootCount);
		for (int i = 0; i < freCount; i++) {
			Vector3 localPlace = Vector3.zero;
			if (i == 0 && freCount == 2) {
				localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (Random.Range (-bulletPercent, 0) * bulletDiffDistanceX, Random.Range (-bulletPercent, bulletPercent) * bulletDiffDistanceY, 0);
			}
			else {
				localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (Random.Range (0, bulletPercent) * bulletDiffDistanceX, Random.Range (-bulletPercent, bulletPercent) * bulletDiffDistanceY, 0);
			}

			Vector3 worldPlace = controler.so_camera.myCamera.ViewportToWorldPoint (localPlace + new Vector3 (0, 0, 200));
			Vector3 origin = controler.so_camera.transform.position;
			Vector3 dir = worldPlace - origin;
			Vector3 direction = dir.normalized;
			Vector3 m_MouseAim = Vector3.zero;
			var ifCheckRay = All_Powerful_Func.checkRay (origin, direction, ref m_MouseAim, 1100, 257);
			
			// Only the first rocket passes false for this flag to startShotRocket; every later one
			// passes true.
			if (i == 0) {
				ctWeapon.startShotRocket (m_MouseAim - shotArray [i], shotArray [i], m_MouseAim, currentSpeed, false, other);
			}
			else {
				ctWeapon.startShotRocket (m_MouseAim - shotArray [i], shotArray [i], m_MouseAim, currentSpeed, true, other);
			}
		}
	}

	public void shootTrackMissile (SO_Weapon ctWeapon, GameObject trackObj, int freCount, int shotCount)
	{
		bigMissileStartShine ();
		shotShake (true);
		int count = freCount;
		Vector3[] shotArray = new Vector3[count];
		setShotPosition (ref shotArray, Armament.TYPE.targetMissile, shotCount);

		for (int i = 0; i < count; i++) {
			// Every track missile aims through the aim centre with no offset, and ifUseTrack is
			// true only when a trackObj is given.
			Vector3 localPlace = controler.so_aim.aimParentGo.transform.position;
			Vector3 worldPlace = controler.so_camera.myCamera.ViewportToWorldPoint (localPlace + new Vector3 (0, 0, 200));
			Vector3 origin = controler.so_camera.transform.position;
			Vector3 dir = worldPlace - origin;
			Vector3 direction = dir.normalized;
			Vector3 m_MouseAim = Vector3.zero;
			var ifCheckRay = All_Powerful_Func.checkRay (origin, direction, ref m_MouseAim, 1100, 257);
			bool ifUseTrack = trackObj != null;
			Vector3 missileDirection = m_MouseAim - shotArray [i];
			Vector3 missileDirectionOne = missileDirection.normalized;
			Vector3 listDirection = Vector3.zero;

			// The launch push goes left or right at up to rightLeftSpeed along the plane parent's
			// right axis, plus up to 10 upward.
			if (Random.Range (0, 2) == 0) {
				listDirection = controler.so_plane.planeParent.transform.right * Random.Range (0, rightLeftSpeed);
			}
			else {
				listDirection = -controler.so_plane.planeParent.transform.right * Random.Range (0, rightLeftSpeed);
			}
			listDirection += Vector3.up * Random.Range (0f, 10f);
			ctWeapon.startShootTrackMissile (missileDirectionOne, shotArray [i], m_MouseAim, trackObj, listDirection, ifUseTrack, ifCheckRay);

		}
	}

	public void shotBallisticMissile (float percentX, float percentY, SO_Weapon ctWeapon, int freCount, int shootNumber)
	{
		shotShake (false);
		bigMissileStartShine ();
		int count = freCount;
		// Ballistic missiles scatter up to 0.5 box sizes; in a pair the second goes left and the
		// first right, the reverse of shootRocket's order.
		float bulletPercent = 0.5f;
		Vector3[] shotArray = new Vector3[count];
		setShotPosition (ref shotArray, Armament.TYPE.ballisticMissile, shootNumber);

		for (int i = 0; i < count; i++) {
			Vector3 localPlace = Vector3.zero;
			if (i == 1 && count == 2) {
				localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (Random.Range (-bulletPercent, 0) * bulletDiffDistanceX, Random.Range (-bulletPercent, bulletPercent) * bulletDiffDistanceY, 0);
			}
			else {
				localPlace = controler.so_aim.aimParentGo.transform.position + new Vector3 (percentX * bulletDiffDistanceX, percentY * bulletDiffDistanceY, 0) + new Vector3 (Random.Range (0, bulletPercent) * bulletDiffDistanceX, Random.Range (-bulletPercent, bulletPercent) * bulletDiffDistanceY, 0);
			}

			Vector3 worldPlace = controler.so_camera.myCamera.ViewportToWorldPoint (localPlace + new Vector3 (0, 0, 200));
			Vector3 origin = controler.so_camera.transform.position;
			Vector3 dir = worldPlace - origin;
			Vector3 direction = dir.normalized;
			Vector3 m_MouseAim = Vector3.zero;
			var ifCheckRay = All_Powerful_Func.checkRay (origin, direction, ref m_MouseAim, 1100, 257);
			
			Vector3 missileDirection = m_MouseAim - shotArray [i];
			ctWeapon.startShotBallisticMissile (missileDirection.normalized, shotArray [i], m_MouseAim, ifCheckRay);

		}
	}
	
	public void shotShake (bool isMax)
	{
		// Plays the body's Shake clip and has the pool spawn the launch effect at
		// bigMissileSmoke's position, passing isMax through: rockets and track missiles pass true,
		// ballistic missiles false.
		warplaneBodyObj.animation.Play ("Shake");
		SO_Pool.instance.shotBigMissileEffect (bigMissileSmoke.transform.position, isMax);
	}
	public void startNormal ()
	{
		// isNormal flips back even when the shader check fails; the colour is restored only where
		// the shader check passes, the same check bringBack used to save it.
		if (isNormal == false) {
			isNormal = true;
			if (SO_MobileLayer.checkPlaneShaderBest ()) {
				planeMaterial.SetColor ("_Color", selfColor);
			}
		}
	}

	void Update ()
	{
		if (isNormal == false) {
			// Flashing lasts while a bring-back has happened and fewer than bringBackNoMatchTime
			// seconds have passed; otherwise, including isNormal false with no bring-back yet, the
			// plane returns to normal at once.
			if (bringBackCount > 0 && Time.time - bringBackTime < bringBackNoMatchTime) {
				if (SO_MobileLayer.checkPlaneShaderBest ()) {
					// A triangle wave: time is taken modulo the 0.8 s cycle and folded at the
					// half, so percent climbs from 0 to 1 over 0.4 s and falls back;
					// bringBackCurve reshapes it and brightness moves from 255 toward 10 out of
					// 255. At 0.2 s or 0.6 s percent is 0.5, and with a straight curve brightness
					// is (255 - 245 × 0.5)/255 ≈ 0.52.
					float tmpMod=(Time.time - bringBackTime) % bringBackShineCycle;
					if(tmpMod>bringBackShineCycle/2f){
						tmpMod=bringBackShineCycle-tmpMod;
					}
					percent = tmpMod / (bringBackShineCycle/2f);
					percent = bringBackCurve.Evaluate (percent);
					now = ((colorEnd - colorStart) * percent + colorStart) / 255f;
					
					planeMaterial.SetColor ("_Color", new Color (now, now,now, 1));
				}
			}
			else {
				startNormal ();
			}
		}
	}
}
