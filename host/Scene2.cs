// Scene 2 (one level): what the level's scene file holds beyond the generic fill of SceneBuilder: the prefabs its fields point to
// (projectiles, effects, units, squads, pickups, target places, planes), the plane and camera rig, and the ground.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
	public partial class SceneBuilder
	{
		T Get<T>() where T : Component { return (T)Existing(typeof(T)); }

		static GameObject Go(string name, GameObject parent, Vector3 local = default(Vector3))
		{
			GameObject g = new GameObject(name);
			if (parent != null) g.transform.parent = parent.transform;
			g.transform.localPosition = local;
			return g;
		}

		static GameObject Asset(string name) { return EngineLoop.MakePrefab(new GameObject(name)); }

		// Generic children the fill made where the scene holds a prefab or another object: dropped.
		static void Drop(params UnityEngine.Object[] items)
		{
			foreach (UnityEngine.Object o in items) if (GoOf(o) != null) UnityEngine.Object.DestroyImmediate(GoOf(o));
		}

		static GameObject Fx(GameObject parent, string name)
		{
			GameObject g = Go(name, parent);
			g.AddComponent<ParticleSystem>();
			g.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			g.AddComponent<Animation>();
			return g;
		}

		void Scene2()
		{
			SO_Controler c = Get<SO_Controler>();
			// Every scene object's controler field points at the scene's SO_Controler (also those the code sets again on its clones).
			foreach (Component k in scene.Values)
				foreach (System.Reflection.FieldInfo f in k.GetType().GetFields())
					if (f.FieldType == typeof(SO_Controler) && f.GetValue(k) == null) f.SetValue(k, c);
			Pool(c);
			Plane(c);
			Squads(c);
			Pickups(c);
			Screens(c);
		}

		static void Under(GameObject parent, params object[] items)
		{
			foreach (object o in items.SelectMany(x => x is Array ? ((Array)x).Cast<object>() : new[] { x }))
				if (GoOf(o) != null) GoOf(o).transform.parent = parent.transform;
		}

		static void Hide(params object[] items)
		{
			foreach (object o in items.SelectMany(x => x is Array ? ((Array)x).Cast<object>() : new[] { x }))
				if (GoOf(o) != null) GoOf(o).SetActive(false);
		}

		// Where each screen's parts sit and what the scene holds hidden until the code shows it.
		void Screens(SO_Controler c)
		{
			UI_Start st = c.uiStart;
			Under(st.gravitySettingGo, st.gravityButton, st.startTouchStartBtn);
			for (int i = 0; i < 2; i++) Under(st.gravityButton[i], st.gravityChoose[i], st.gravityUnChoose[i]);
			Under(st.startParentGo, st.tipsLabel, st.caculateParentGo);
			Hide(st.startParentGo);

			UI_Pause pa = c.uiPause;
			Under(pa.pauseParentGo, pa.exitBtn, pa.gravityBtnArr, pa.helpBtn, pa.exitParentGo);
			for (int i = 0; i < 2; i++) Under(pa.gravityBtnArr[i], pa.gravityChooseGoArr[i]);
			Under(pa.gameObject, pa.helpObj_upest);
			Under(pa.helpObj_upest, pa.helpCloseBtn);

			UI_End e = c.uiEnd;
			Under(e.successParentGo, e.pieceParentGo, e.calculateCoinParentGo, e.successDoubleCoinParent);
			GameObject energy = Go("enemyGo", e.warplaneDiedParentObj);
			Under(energy, e.enemyLabel);
			Hide(e.pieceParentGo, e.calculateCoinParentGo);
			// The win panel's shine tween, when it ends, shows the level's drops (nothing in the code calls pieceDisplay).
			EventDelegate.Add(e.successShineAlpha.onFinished, e.pieceDisplay);
			e.successShineAlpha.enabled = false;

			// Fire slots: the button's sprite and the siblings SO_Weapon.spriteInit looks for.
			UI_Play pl = c.uiPlay;
			UI_WeaponShoot ws = c.uiWeaponShoot;
			for (int i = 0; i < UI_WeaponShoot.SLOT_COUNT; i++)
			{
				GameObject slot = ws.weaponShootParentGo[i];
				Under(slot, ws.weaponShootGoArr[i], ws.addClipLabArr[i]);
				ws.weaponShootGoArr[i].AddComponent<UISprite>();
				ws.addClipLabArr[i].gameObject.AddComponent<TweenAlpha>();
				Go("weaponCount", slot).AddComponent<UISprite>();
				Go("weaponClipCount", slot).AddComponent<UILabel>();
				Go("countBounds", slot).AddComponent<UISprite>();
			}
			UI_WarplaneMove mv = c.uiPlaneMove;
			Under(mv.movePadBtn, mv.moveKnobGo);
			SO_CameraShotFarAndNear power = Get<SO_CameraShotFarAndNear>();

			// The tutorial raises HUD widgets above its dark background (and the blocker, depth 50, under it) so they can be used:
			// the move pad, the gun and tracking missile slots (0, 2), the health and ammo items, the power button and bar, the
			// target place progress and the fail screen's upgrade button.
			SO_Teach t = c.so_teach;
			Drop(t.moveBackgroundSpr, t.moveDragSpr, t.shotBackgroundSpr, t.shotBackgroundSpr3, t.shotBackgroundSpr4, t.shotBackgroundSpr5,
				t.shotBackground_targetSpr, t.shotBackground3_targetSpr, t.shotBackground4_targetSpr, t.shotBackground5_targetSpr, t.resumeHealthBackground1Spr,
				t.resumeHealthSpriteLab, t.resumeWeaponBackground1Spr, t.resumeWeaponSpriteLab, t.teachPowerProgressSpr, t.teachPowerColliderSpr, t.progressUpSpr,
				t.endUpgradeGo);
			t.moveBackgroundSpr = mv.movePadBtn.AddComponent<UISprite>();
			t.moveDragSpr = mv.moveKnobGo.AddComponent<UISprite>();
			Transform s0 = ws.weaponShootParentGo[0].transform, s2 = ws.weaponShootParentGo[2].transform;
			t.shotBackgroundSpr = s0.Find("weaponShootGoArr0").GetComponent<UISprite>();
			t.shotBackgroundSpr3 = s0.Find("weaponCount").GetComponent<UISprite>();
			t.shotBackgroundSpr4 = s0.Find("weaponClipCount").GetComponent<UILabel>();
			t.shotBackgroundSpr5 = s0.Find("countBounds").GetComponent<UISprite>();
			t.shotBackground_targetSpr = s2.Find("weaponShootGoArr2").GetComponent<UISprite>();
			t.shotBackground3_targetSpr = s2.Find("weaponCount").GetComponent<UISprite>();
			t.shotBackground4_targetSpr = s2.Find("weaponClipCount").GetComponent<UILabel>();
			t.shotBackground5_targetSpr = s2.Find("countBounds").GetComponent<UISprite>();
			t.resumeHealthBackground1Spr = pl.healthBtn.AddComponent<UISprite>();
			t.resumeHealthSpriteLab = pl.healthCountLab;
			t.resumeWeaponBackground1Spr = pl.weaponBtn.AddComponent<UISprite>();
			t.resumeWeaponSpriteLab = pl.weaponCountLab;
			t.teachPowerProgressSpr = power.progressSpr;
			t.teachPowerColliderSpr = power.startSwitchBtn.AddComponent<UISprite>();
			t.progressUpSpr = pl.aimPlaceProgressSpr;
			t.endUpgradeGo = e.failUpgrade.AddComponent<UISprite>();
			Get<UI_NotAllowToClick>().notAllowGo.AddComponent<UISprite>().depth = 50;
			Under(t.teachTaskGo, t.taskLabel, t.taskLabel1, t.taskBackground);
			Under(t.teachPowerGo, t.teachPowerBackgroundSpr, t.teachPowerAlphaSpr);
			Under(t.teachProgressTaskGo, t.progressDownSpr);
			Hide(t.teachParentGo, t.teachBackgroundGo, t.teachMoveDirGo, t.teachGravityGo, t.teachTaskGo, t.teachRadarGo, t.teachArrowGo, t.teachLookAtAim,
				t.teachAimTarget, t.teachAimTargetDejectile, t.teachResumeHealthGo, t.teachResumeWeaponGo, t.teachPowerGo, t.teachProgressTaskGo, t.teachUpgradeGo, t.teachCamera);
			t.weaponShot = c.uiWeaponShoot;

			Under(pl.playParentGo, ws.weaponShootParentGo, power.switchParentGo,
				c.uiHealth.warplaneHealthSpr, mv.avoidBtn, mv.speedUpBtn, mv.movePadBtn);
			Under(pl.aimPlaceProgressGo, pl.aimPlaceProgressSpr);
			Under(pl.playParentGo, c.so_weapon.weaponShotPanel);
			UI_Ani_AICoin coin = Get<UI_Ani_AICoin>();
			Under(coin.tweenAlpha.gameObject, coin.coinLab);
			UI_Task task = c.uiMission;
			task.taskLabelParentGo.AddComponent<TweenAlpha>();
			task.taskLabelParentGo.AddComponent<TweenPosition>();
			task.taskLabelParentGo.AddComponent<TweenScale>();
			foreach (UILabel l in task.taskDesLabelArr) l.gameObject.AddComponent<TweenScale>();
			foreach (UILabel l in task.taskTimeLabelArr) l.gameObject.AddComponent<TweenPosition>();
			// The top bar (coins, diamonds, energy) comes up on the death screen; a level's copy has no settings button.
			Hide(Get<UI_OneItem>().itemParentGo, Get<UI_OneItem>().settingBtn);
			// The lock-on circle shows only while the tracking missile's launcher has a target.
			Hide(c.so_aim.orbitalDejectileAimCircle);
			Drop(c.so_weapon.weaponControler);
			c.so_weapon.weaponControler = Asset("weaponControler");
		}

		// Projectiles, their effects and the unit pool (SO_Pool.init, ImpactContainer.init, Hostile_AI.init).
		void Pool(SO_Controler c)
		{
			SO_Pool pool = c.pool;
			GameObject model = Asset("armament"), effect = Asset("effect"), shooter = Asset("shooter");
			model.AddComponent<TrailRenderer>();
			model.AddComponent<ParticleSystem>();
			GameObject body = Go("body", model);
			body.AddComponent<MeshRenderer>();
			Go("track", body); Go("panelD", body);
			Go("panel", model).AddComponent<MeshRenderer>();
			Fx(model, "exhaust");
			GameObject self = Go("self", model);
			self.AddComponent<MeshRenderer>();
			SelfPillInfoUnit su = model.AddComponent<SelfPillInfoUnit>(); su.inner = body; su.shine = self;
			Dictionary<string, GameObject> fx = new[] { "bigCircle", "shine", "smoke", "waterParticle", "waterBottom", "Circle", "panel", "fire", "addFire", "splash", "shu", "middle" }
				.ToDictionary(n => n, n => Fx(effect, n));
			DejectileParticleUnit d = effect.AddComponent<DejectileParticleUnit>(); d.circle = fx["Circle"]; d.shine = fx["shine"]; d.panel = fx["panel"]; d.smallMobile = new AnimationClip();
			DejectileWaterParticleUnit w = effect.AddComponent<DejectileWaterParticleUnit>(); w.shu = fx["shu"]; w.circle = fx["Circle"]; w.middle = fx["middle"];
			TraceDejectileParticleUnit t = effect.AddComponent<TraceDejectileParticleUnit>(); t.fire = fx["fire"]; t.addFire = fx["addFire"]; t.shinePanel = fx["panel"];
			LineDejectileParticleUnit l = effect.AddComponent<LineDejectileParticleUnit>(); l.shinePanel = fx["panel"]; l.smoke = fx["smoke"]; l.splash = fx["splash"];
			RoquetteDejectileParticleUnit r = effect.AddComponent<RoquetteDejectileParticleUnit>(); r.circle = fx["Circle"]; r.splash = fx["splash"]; r.fire = fx["fire"]; r.smoke = fx["smoke"];
			for (int i = 0; i <= SO_Pool.WEAPON_MODEL_BULLET_BACK; i++) pool.armamentModelList.Add(new SO_Pool.ArmamentPart { baseObj = model, count = 3 });
			for (int i = 0; i <= SO_Pool.WEAPON_ROCKET; i++) pool.armamentList.Add(new SO_Pool.ArmamentType { baseObj = shooter });
			for (int i = 0; i <= SO_Pool.MAX_BIG_MISSILE_SMOKE; i++) pool.armamentParticleList.Add(new SO_Pool.ArmamentParticle { baseObj = effect, count = 3 });
			pool.weaponFlyList.Add(new SO_Pool.WeaponFlyEffect { baseObj = Panel<PanelBlackSetter>("black"), count = 4 });
			pool.weaponFlyList.Add(new SO_Pool.WeaponFlyEffect { baseObj = Panel<PanelFlash>("flash"), count = 4 });
			pool.weaponFlyList.Add(new SO_Pool.WeaponFlyEffect { baseObj = Panel<PanelFlash>("flashAI"), count = 4 });
			Drop(pool.smallMobilePanel);
			pool.smallMobilePanel = Asset("smallPanel");
			pool.smallMobilePanel.AddComponent<MeshRenderer>();
			pool.armamentImpactObj = Go("armamentImpactObj", pool.gameObject);
			pool.armamentImpactObj.AddComponent<ArmamentImpact>().myPool = pool;

			ImpactContainer impacts = pool.myImpactPool;
			for (int i = 0; i < impacts.aiEffectArray.Length; i++)
			{
				GameObject e = Asset("aiEffect" + i);
				ParticleSystem ps = e.AddComponent<ParticleSystem>();
				ps.startLifetime = 1.5f;
				if (i == 7) e.AddComponent<tinyBoxExplosion>().fire = ps;
				GameObject fire = Fx(e, "fire"), smoke = Fx(e, "smoke"), shine = Fx(e, "shineLight"), splash = Fx(e, "splash"), circle = Fx(e, "circle");
				ShipExplosionInfoUnit su2 = e.AddComponent<ShipExplosionInfoUnit>(); su2.fire = fire; su2.smoke = smoke; su2.shineLight = shine; su2.splash = splash;
				TankExplosionInfoUnit tu = e.AddComponent<TankExplosionInfoUnit>(); tu.smoke = smoke; tu.shineLight = shine;
				WarplaneDropExplosionInfoUnit du = e.AddComponent<WarplaneDropExplosionInfoUnit>(); du.fire = fire; du.smoke = smoke; du.shineLight = shine; du.splash = splash;
				WarplaneDropExplosionWaterInfoUnit wu = e.AddComponent<WarplaneDropExplosionWaterInfoUnit>(); wu.middle = fire; wu.circle = circle;
				impacts.aiEffectArray[i] = new ImpactContainer.AIEffectObj { baseObj = e };
			}

			AI_Container units = Go("myAIPool", pool.gameObject).AddComponent<AI_Container>();
			pool.myAIPool = units;
			units.controler = c;
			units.AIParent = pool.aiParentTran;
			for (int i = 0; i < 6; i++) units.tankBaseList.Add(Unit("tank" + i, false));
			for (int i = 0; i < 4; i++) units.shipBaseList.Add(Unit("ship" + i, true));
			for (int i = 0; i < 3; i++) units.planeBaseList.Add(Unit("plane" + i, false));
			for (int i = 0; i < 3; i++) units.personBaseList.Add(Unit("person" + i, false));
			for (int i = 0; i < 10; i++) units.buildingBaseList.Add(Unit("building" + i, false));
		}

		static GameObject Panel<TP>(string name) where TP : Component
		{
			GameObject p = Asset(name);
			Material m = new Material();
			m.SetColor("_TintColor", new Color(1f, 1f, 1f, 0.8f));
			p.AddComponent<MeshRenderer>().sharedMaterial = m;
			p.AddComponent<TP>();
			return p;
		}

		// A unit model: the children Base_AI looks up by name, and its hit box.
		static GameObject Unit(string name, bool ship)
		{
			GameObject g = Asset(name);
			Go("shotPosition", g, new Vector3(0, 2, 2));
			Go("health", g, new Vector3(0, 4, 0));
			Go("center", g, new Vector3(0, 1, 0));
			Go("collider", g).AddComponent<BoxCollider>().size = new Vector3(8, 5, 10);
			if (ship) { Go("wave", g); Go("rotate", g); }
			return g;
		}

		// The player's plane rig: planeParent carries the plane (under planeUpStroy), the camera anchor behind it and the look
		// point ahead of it, below the horizon so that at the start height (200) the centre of the screen falls on the ground
		// 350 ahead; tilting moves the look point toward planeMiddleUp/Low.
		void Plane(SO_Controler c)
		{
			SO_Plane p = c.so_plane;
			PlaneManager pm = Get<PlaneManager>();
			for (int i = 0; i < pm.warplaneFightArr.Length; i++)
			{
				Drop(pm.warplaneFightArr[i]);
				GameObject g = pm.warplaneFightArr[i] = Asset("warplane" + i);
				WarplaneModelUnit u = g.AddComponent<WarplaneModelUnit>();
				u.planeBobySelf = u.planeBodyObj = Go("body", g);
				u.planeSwingSelf = Go("swing", g);
				u.bulletShineLeft = Go("bulletShineLeft", g); u.bulletShineRight = Go("bulletShineRight", g); u.bulletShineFront = Go("bulletShineFront", g);
				u.missileShineLeft = Go("missileShineLeft", g); u.bigMissileShineLeft = Go("bigMissileShineLeft", g);
				u.bigMissileShineRight = Go("bigMissileShineRight", g); u.bigMissileSmoke = Go("bigMissileSmoke", g);
				for (int k = 0; k < u.bulletShotArray.Length; k++) u.bulletShotArray[k] = Go("gun" + k, g, new Vector3(-3 + k, 0, 2));
				for (int k = 0; k < u.missileShotArray.Length; k++) u.missileShotArray[k] = Go("mount" + k, g, new Vector3(-6 + 2 * k, -1, 0));
				GameObject hull = Go("collider", g);
				hull.AddComponent<BoxCollider>().size = new Vector3(14, 5, 14);
				u.planeColliderList.Add(hull);
			}
			GameObject pp = p.planeParent;
			Drop(p.speedLineMove);
			p.speedLineMove = p.speedLineParent.AddComponent<WaveMove>();
			p.speedLineParent.AddComponent<MeshRenderer>().sharedMaterial = p.speedLineMaterial;
			p.planeMiddle.transform.localPosition = new Vector3(0, -87, 150);
			p.planeMiddleUp.transform.localPosition = new Vector3(0, -20, 150);
			p.planeMiddleLow.transform.localPosition = new Vector3(0, -250, 150);
			GameObject trigger = Go("planeTrigger", p.planeUpStroy);
			BoxCollider box = trigger.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(16, 8, 16);
			trigger.AddComponent<Rigidbody>().isKinematic = true;
			trigger.AddComponent<WarplaneTrigger>().controler = c;

			c.so_aim.aimParentGo.transform.position = new Vector3(0.5f, 0.6f, 0f);
			SO_Camera cam = c.so_camera;
			Drop(cam.myCamera);
			cam.myCamera = cam.gameObject.AddComponent<Camera>();
			cam.myCamera.fieldOfView = 45f;
			// Where each plane model sits in front of the camera while the super weapon pulls the view back.
			WarplaneCameraRelation seats = cam.gameObject.AddComponent<WarplaneCameraRelation>();
			for (int i = 0; i < seats.plane.Length; i++) seats.plane[i] = Go("plane" + i, cam.gameObject, new Vector3(0, -3, 12));
			Drop(cam.cameraParent);
			cam.cameraParent = Go("cameraParent", pp).transform;
			cam.cameraInit = Go("cameraInit", cam.cameraParent.gameObject, new Vector3(0, 30, -60)).transform;
		}

		// The squad prefab Hostile_AI and Friendly_AI clone: Group_AI with its member list and three path movers.
		void Squads(SO_Controler c)
		{
			GameObject g = Asset("group");
			Group_AI group = g.AddComponent<Group_AI>();
			group.controler = c;
			group.listAI = g.AddComponent<List_AI>();
			group.autoPahtAI = g.AddComponent<AutoPath_AI>();
			group.autoPahtAI.groupAI = group;
			group.autoPahtAI.arrowBaseGo = Asset("arrow");
			group.randomPathAI = g.AddComponent<RandomPath_AI>();
			group.randomPathAI.groupAI = group;
			group.followTargetPathAI = g.AddComponent<FollowTargetPath_AI>();
			group.followTargetPathAI.grounp_AI = group;
			Drop(c.hostileAI.grounpAIObj);
			Drop(c.friendlyAI.grounpAIObj);
			c.hostileAI.grounpAIObj = c.friendlyAI.grounpAIObj = group;
		}

		// Pickup models (their root is the trigger the plane flies through) and the target place marker.
		void Pickups(SO_Controler c)
		{
			SO_PickUp p = c.so_pickUp;
			foreach (string f in new[] { "coinBase", "healthBase", "resumeWeaponBase", "chipBase", "messageBase", "oilBase" })
			{
				System.Reflection.FieldInfo fi = typeof(SO_PickUp).GetField(f);
				Drop((GameObject)fi.GetValue(p));
				GameObject g = Asset(f);
				BoxCollider b = g.AddComponent<BoxCollider>();
				b.isTrigger = true;
				b.size = new Vector3(20, 20, 20);
				fi.SetValue(p, g);
			}
			SO_AimPlace a = c.so_targetPlace;
			Drop(a.aimBase);
			a.aimBase = Asset("aimBase");
			GameObject t = Go("target", a.aimBase);
			BoxCollider tb = t.AddComponent<BoxCollider>();
			tb.isTrigger = true;
			tb.size = new Vector3(80, 600, 80);
			Material m = new Material();
			m.SetColor("_TintColor", new Color(1f, 1f, 0.5f, 0.5f));
			t.AddComponent<MeshRenderer>().sharedMaterial = m;
			TaskObjects(c.so_mission);
		}

		// SO_Task.taskBase[level - 1]: what each level's mission needs on the map, ahead of the start pose (0,200,0) facing +z. A place
		// task gets one child of "target" per place id, on the ground 300, 400... ahead; a collect task a child "coin", "oilbox",
		// "message" or "smallchip" (by Picker.TYPE) with one pickup per item, in the plane's flight line 150, 300... ahead.
		static void TaskObjects(SO_Task task)
		{
			string[] pick = { "coin", "oilbox", "message", "smallchip" };
			foreach (string line in ((TextAsset)Resources.Load("Table/Task")).text.Split('\n'))
			{
				string[] col = line.Trim().Split(',');
				int level = int.Parse(col[0]);
				if (level > task.taskBase.Length) continue;
				Drop(task.taskBase[level - 1]);
				GameObject g = task.taskBase[level - 1] = Asset("task" + level);
				for (int k = 7; k + 3 < col.Length; k += 6)
				{
					if (col[k] == "2")
					{
						GameObject places = Go("target", g);
						string[] ids = col[k + 2].Split('|');
						for (int i = 0; i < ids.Length; i++) Go(ids[i], places, new Vector3(0, 0, 300 + 100 * i));
					}
					else if (col[k] == "1")
					{
						GameObject items = Go(pick[int.Parse(col[k + 2])], g);
						for (int i = 0; i < int.Parse(col[k + 3]); i++) Go("item" + i, items, new Vector3(0, 200, 150 * (i + 1)));
					}
				}
			}
		}

		void Scene2Prefab(string p, GameObject g)
		{
			if (p == "prefab/ground1")
			{
				BoxCollider b = Go("collider", g, new Vector3(0, -1, 0)).AddComponent<BoxCollider>();
				b.size = new Vector3(8000, 2, 8000);
			}
		}
	}
}
