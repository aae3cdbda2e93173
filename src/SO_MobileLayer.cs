using UnityEngine;

/// <summary>
/// Device tier switches. init picks the tier and every check answers from it. LOW (0) is the
/// cheapest and loads the fewest scene and UI resources; ArmamentImpact reads layer 0 as a weak
/// device.
/// </summary>
public class SO_MobileLayer : MonoBehaviour
{
	public const int LOW = 0;

	public const int HIGH = 2;

	public static int layer = LOW;

	public static void init()
	{
		layer = LOW;
	}

	//scene cuts and gameplay help for slow devices: LOW only
	public static bool checkStageDeleteAll() { return layer == LOW; }
	public static bool checkStageTreeDeleteAll() { return layer == LOW; }
	public static bool checkObjDelete() { return layer == LOW; }
	public static bool checkUseSamllTerrain() { return layer == LOW; }
	public static bool checkUseEasyWaterShade() { return layer == LOW; }
	public static bool checkStageNotHaveAni() { return layer == LOW; }
	public static bool checkIsNoUseMobile() { return layer == LOW; }
	public static bool checkNotHaveShadow() { return layer == LOW; }
	public static bool checkBuildingShadowDelete() { return layer == LOW; }
	public static bool checkAIDataFix() { return layer == LOW; }
	public static bool checkPlaneSlow() { return layer == LOW; }
	public static bool checkAIRotateSpeedUp() { return layer == LOW; }
	public static bool checkAIAttackNotRotate() { return layer == LOW; }
	public static bool checkCanDeletePerson() { return layer == LOW; }
	public static bool checkColliderNotAllRight() { return layer == LOW; }

	//fewer effects, bigger sizes: all but HIGH
	public static bool checkParticleNotHaveSplash() { return layer != HIGH; }
	public static bool checkParticleNotHaveSmoke() { return layer != HIGH; }
	public static bool checkAISmokeNotHave() { return layer != HIGH; }
	public static bool checkStageAddExtraFire() { return layer != HIGH; }
	public static bool checkStageExplosionNotHaveSmoke() { return layer != HIGH; }
	public static bool checkBigMissileTrailNotHaveRender() { return layer != HIGH; }
	public static bool checkBigMissileTrailNotHaveSmoke() { return layer != HIGH; }
	public static bool checkWeaponShinePanelDelete() { return layer != HIGH; }
	public static bool checkSelfWeaponPanelShineNotUpdate() { return layer != HIGH; }
	public static bool checkAIBulletNotHaveDoublePanel() { return layer != HIGH; }
	public static bool checkSelfBulletNotHave() { return layer != HIGH; }
	public static bool checkSelfShotNotHaveShine() { return layer != HIGH; }
	public static bool checkSelfBulletClipParticle() { return layer != HIGH; }
	public static bool checkMissileSmokeParticle() { return layer != HIGH; }
	public static bool checkBigMissileSmokeParticle() { return layer != HIGH; }
	public static bool checkParticleChangeBigger() { return layer != HIGH; }
	public static bool checkMobileLimitScale() { return layer != HIGH; }
	public static bool checkAIChangeBigger() { return layer != HIGH; }
	public static bool checkLabelChangeBiggest() { return layer != HIGH; }
	public static bool checkLableChangeBig() { return layer != HIGH; }

	//richer looks: all but LOW, fog and speed lines HIGH only
	public static bool checkShineBackPanelHave() { return layer != LOW; }
	public static bool checkLanghuaHaveBest() { return layer != LOW; }
	public static bool checkPlaneShaderBest() { return layer != LOW; }
	public static bool checkUIHaveParticle() { return layer != LOW; }
	public static bool checkUIHaveAni() { return layer != LOW; }
	public static bool checkAIEveryFrameUpdate() { return layer != LOW; }
	public static bool checkPlayGameHaveBackgroundAudio() { return layer != LOW; }
	public static bool checkHaveFog() { return layer == HIGH; }
	public static bool checkHaveSpeedLine() { return layer == HIGH; }

	//health bars drawn as scaled quads, not GUITexture insets
	public static bool checkHealthIsGui() { return false; }
}
