using UnityEngine;

/// <summary>
/// Time-slow effect slot of SO_Controler; nothing drives it.
/// </summary>
public class TimeSlowed : MonoBehaviour
{
}
