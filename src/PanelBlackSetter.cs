using UnityEngine;

/// <summary>
/// A scorch mark left by a hit on the ground. SO_Pool places it, then init fades it out over the
/// given time and hides it. The root must carry the Renderer.
/// </summary>
public class PanelBlackSetter : MonoBehaviour
{
	private Material material;

	private Color orgColor;

	private float startTime;

	private float lifeTime;

	/// <summary>
	/// Gives this mark its own material copy, so fading one mark leaves the others alone.
	/// </summary>
	public void setMat()
	{
		material = renderer.material;
		orgColor = material.GetColor("_TintColor");
	}

	public void init(float time)
	{
		startTime = Time.time;
		lifeTime = time;
		material.SetColor("_TintColor", orgColor);
	}

	private void Update()
	{
		float percent = (Time.time - startTime) / lifeTime;
		if (percent >= 1f)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		material.SetColor("_TintColor", new Color(orgColor.r, orgColor.g, orgColor.b, orgColor.a * (1f - percent)));
	}
}
