using UnityEngine;

/// <summary>
/// Gravity effect slot of SO_Controler; nothing drives it.
/// </summary>
public class GravityList : MonoBehaviour
{
}
