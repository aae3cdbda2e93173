using UnityEngine;

/// <summary>
/// Editor marker on a squad member, pointing back to the squad's AI root.
/// </summary>
public class MemberInfoUnit : MonoBehaviour
{
	public Transform parent;
}
