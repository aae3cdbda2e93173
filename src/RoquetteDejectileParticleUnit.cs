/*
 * Holds references to four effect objects: circle, splash, fire and smoke.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RoquetteDejectileParticleUnit : MonoBehaviour
{
	public GameObject circle;

	public GameObject splash;

	public GameObject fire;

	public GameObject smoke;
}
