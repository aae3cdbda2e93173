using UnityEngine;

/// <summary>
/// Holds the parts of a tracking missile hit; fire and addFire carry particle systems. Fields only.
/// </summary>
public class TraceDejectileParticleUnit : MonoBehaviour
{
	public GameObject fire;

	public GameObject addFire;

	public GameObject shinePanel;
}
