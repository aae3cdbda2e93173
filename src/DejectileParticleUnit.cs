using UnityEngine;

/// <summary>
/// Holds the parts of a missile hit effect; smallMobile replaces the panel animation on small
/// screens. Fields only.
/// </summary>
public class DejectileParticleUnit : MonoBehaviour
{
	public GameObject circle;

	public GameObject shine;

	public GameObject panel;

	public AnimationClip smallMobile;
}
