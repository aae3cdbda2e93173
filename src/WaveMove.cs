using UnityEngine;

/// <summary>
/// Scrolls the speed lines' texture at speed, which SO_Plane sets from the plane's speed. The
/// shared material is scrolled, so SO_Plane's tint on it still shows.
/// </summary>
public class WaveMove : MonoBehaviour
{
	public float speed;

	private void Update()
	{
		Material material = renderer.sharedMaterial;
		Vector2 offset = material.mainTextureOffset - new Vector2(0f, speed * Time.deltaTime);
		// Wrapped so the offset stays small.
		if (offset.y <= -10f)
		{
			offset.y += 10f;
		}
		material.mainTextureOffset = offset;
	}
}
