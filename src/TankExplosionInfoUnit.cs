using UnityEngine;

/// <summary>
/// Holds the effect parts of a tank explosion. Fields only.
/// </summary>
public class TankExplosionInfoUnit : MonoBehaviour
{
	public GameObject smoke;

	public GameObject shineLight;
}
