using UnityEngine;

/// <summary>
/// Scene holder of the 8 planes: the fight prefabs WarplaneMine instantiates and the shop pictures.
/// </summary>
public class PlaneManager : MonoBehaviour
{
	public static PlaneManager _instance;

	public GameObject[] warplaneFightArr = new GameObject[8];

	public Texture[] warplaneTextureArr = new Texture[8];

	private void Awake()
	{
		_instance = this;
	}
}
