using UnityEngine;

/// <summary>
/// The glow a low missile casts on the ground below it: brightest at height 0, gone at
/// MAX_HEIGHT. An Armament keeps its panel for the whole flight, so happen shows it again after
/// dishappen. The root must carry the Renderer.
/// </summary>
public class PanelFlash : MonoBehaviour
{
	public const float MAX_HEIGHT = 100f;

	private Material material;

	private Color orgColor;

	public void happen(Vector3 hitPoint, Vector3 hitNormal, float height)
	{
		if (material == null)
		{
			material = renderer.material;
			orgColor = material.GetColor("_TintColor");
		}
		if (!gameObject.active)
		{
			gameObject.SetActiveRecursively(true);
		}
		// Lifted a little off the surface, and turned like the scorch marks in SO_Pool.
		transform.position = hitPoint + hitNormal * 0.5f;
		transform.rotation = Quaternion.LookRotation(hitNormal);
		material.SetColor("_TintColor", new Color(orgColor.r, orgColor.g, orgColor.b, orgColor.a * Mathf.Clamp01(1f - height / MAX_HEIGHT)));
	}

	public void dishappen()
	{
		gameObject.SetActiveRecursively(false);
	}
}
