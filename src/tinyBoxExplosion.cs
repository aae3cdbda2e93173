using UnityEngine;

/// <summary>
/// Holds the particle systems of a small box explosion; smoke may be missing. Fields only.
/// </summary>
public class tinyBoxExplosion : MonoBehaviour
{
	public ParticleSystem fire;

	public ParticleSystem smoke;
}
