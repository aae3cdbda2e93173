using UnityEngine;

/// <summary>
/// The marker of one target place, a clone of SO_AimPlace.aimBase under the place object: its
/// light pillar turns green while the plane holds over the place, and it shows on the radar until
/// the place is done.
/// </summary>
public class TargetAimPlace : MonoBehaviour
{
	public int index;

	public GameObject radarObj;

	private Renderer[] renderers;

	private Color[] orgColors;

	/// <summary>
	/// Keeps every renderer's own material colour as the idle look.
	/// </summary>
	public void init()
	{
		renderers = GetComponentsInChildren<Renderer>();
		orgColors = new Color[renderers.Length];
		for (int i = 0; i < renderers.Length; i++)
		{
			orgColors[i] = renderers[i].material.GetColor("_TintColor");
		}
	}

	public void initRadar(int index, SO_Controler controler, GameObject placeGo)
	{
		this.index = index;
		radarObj = UI_Radiu.instance.getTargetPlace();
		radarObj.active = false;
	}

	public void setRadar(Vector3 pos)
	{
		radarObj.active = true;
		radarObj.transform.localPosition = pos + new Vector3(0f, 0f, -1f);
		radarObj.transform.rotation = Quaternion.identity;
	}

	public void enter()
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].material.SetColor("_TintColor", new Color(0.2f, 1f, 0.2f, orgColors[i].a));
		}
	}

	public void exit()
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].material.SetColor("_TintColor", orgColors[i]);
		}
	}

	/// <summary>
	/// The radar only places active markers and never hides them, so the mark is hidden here.
	/// </summary>
	public void over()
	{
		exit();
		radarObj.active = false;
		gameObject.SetActiveRecursively(false);
	}
}
