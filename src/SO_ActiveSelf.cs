/*
 * Deactivates its own object and all its children when called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SO_ActiveSelf : MonoBehaviour
{
	public void setSelfFalse()
	{
		base.gameObject.SetActiveRecursively(false);
	}
}
