/*
 * Removes its object on wake when SO_MobileLayer.checkObjDelete is true.
 */
using UnityEngine;

public class RemoveModel : MonoBehaviour
{
	void Awake()
	{
		if (SO_MobileLayer.checkObjDelete())
		{
			DestroyImmediate(this.gameObject);
		}
	}
}
