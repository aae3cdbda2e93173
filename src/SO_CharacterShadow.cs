using UnityEngine;

/// <summary>
/// The plane's shadow; SO_CharacterShadowHelper on its child camera passes the camera's render
/// callbacks here. It draws nothing.
/// </summary>
public class SO_CharacterShadow : MonoBehaviour
{
	public void OnPreCull()
	{
	}

	public void OnPostRender()
	{
	}
}
