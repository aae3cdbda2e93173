using UnityEngine;

/// <summary>
/// On the main camera: one anchor per plane model (8), where the body copy is hung in full state.
/// </summary>
public class WarplaneCameraRelation : MonoBehaviour
{
	public GameObject[] plane = new GameObject[8];
}
