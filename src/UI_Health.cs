using UnityEngine;

/// <summary>
/// The player's health bar, and the templates of the units' health bars and map marks. Each clone
/// keeps its template's parent and scale; the unit that asked for it owns it. Update shows or hides
/// the enemies' bars by view, as SO_Health did for GUITexture bars.
/// </summary>
public class UI_Health : MonoBehaviour
{
	public static UI_Health instance;
	public SO_Controler controler;

	public UISprite warplaneHealthSpr;
	public GameObject allHealthBackgroundGo;
	public GameObject nowEnemyHealthGo;
	public GameObject nowFriendHealthGo;
	public GameObject aiFriendlySignAimGo;
	public GameObject aiEnemySignTargetGo;
	public GameObject bossSignGo;

	void Awake()
	{
		instance = this;
	}

	public void init()
	{
		NGUITools.SetActive(allHealthBackgroundGo, false);
		NGUITools.SetActive(nowEnemyHealthGo, false);
		NGUITools.SetActive(nowFriendHealthGo, false);
		NGUITools.SetActive(aiFriendlySignAimGo, false);
		NGUITools.SetActive(aiEnemySignTargetGo, false);
		NGUITools.SetActive(bossSignGo, false);
		reset();
	}

	public void reset()
	{
		warplaneHealthSpr.fillAmount = 1f;
	}

	public void setWarplaneHealth()
	{
		warplaneHealthSpr.fillAmount = controler.warplane.nowHealth / controler.warplane.allHealth;
	}

	public GameObject cloneAllHealthBackground()
	{
		return cloneTemplate(allHealthBackgroundGo);
	}

	public GameObject cloneEnemyNowHealth()
	{
		return cloneTemplate(nowEnemyHealthGo);
	}

	public GameObject cloneFriendNowHealth()
	{
		return cloneTemplate(nowFriendHealthGo);
	}

	public GameObject getAIFriendlyTargetSignAim()
	{
		return cloneTemplate(aiFriendlySignAimGo);
	}

	public GameObject getAIEnemyTargetSignTarget()
	{
		return cloneTemplate(aiEnemySignTargetGo);
	}

	public GameObject getBossTargetSign()
	{
		return cloneTemplate(bossSignGo);
	}

	GameObject cloneTemplate(GameObject template)
	{
		GameObject returnValue = Instantiate(template) as GameObject;
		returnValue.transform.localScale = template.transform.localScale;
		returnValue.transform.parent = template.transform.parent;
		return returnValue;
	}

	/// <summary>
	/// An enemy that may show a bar, active and alive, is seen when it lies in the tracking-missile
	/// bounds and less than 720 from the camera.
	/// </summary>
	public void checkIsInView()
	{
		for (int i = 0; i < controler.hostileAI.baseAIList.Count; i++)
		{
			Base_AI tmpAI = controler.hostileAI.baseAIList[i];
			if (AI_Style.checkCanShowHealth(tmpAI.type) && tmpAI.gameObject.active && !tmpAI.isDied)
			{
				bool checkIsIn = controler.warplane.isInTrackMissileShotBounds(tmpAI.cameraView);
				if (checkIsIn && (tmpAI.transform.position - controler.so_camera.transform.position).sqrMagnitude >= 720 * 720)
				{
					checkIsIn = false;
				}
				if (checkIsIn)
				{
					tmpAI.startSee();
				}
				else
				{
					tmpAI.endSee();
				}
			}
		}
	}

	void Update()
	{
		if (GunshipGameData.isGameStart)
		{
			checkIsInView();
		}
	}
}
