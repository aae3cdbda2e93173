using UnityEngine;

/// <summary>
/// Holds the parts of a missile hit on water; middle carries the splash particle system. Fields
/// only.
/// </summary>
public class DejectileWaterParticleUnit : MonoBehaviour
{
	public GameObject shu;

	public GameObject circle;

	public GameObject middle;
}
