using UnityEngine;

/// <summary>
/// Gun button slot of SO_Controler; the gun fires from slot 0 of UI_WeaponShoot, so this holds nothing.
/// </summary>
public class UI_BulletShoot : MonoBehaviour
{
}
