/*
 * Holds layer names and collision bitmasks as constants. Each single-bit value is 1 shifted by a
 * layer index, so 0x100 is layer 8 and 0x40000 is layer 18.
 */
using UnityEngine;
using System.Xml.Serialization;

public class LayerColliderData : MonoBehaviour
{
    public const string DEFAULT_LAYER_NAME = "Default";
    public const int DIXING = 0x40000;
    public const string ENEMY_BULLET_LAYER_NAME = "EnemyWeapon";
    /// <summary>
    /// This mask combines PLANE, FRIENDLY and DEFAULT: 0x10000 + 0x200 + 1.
    /// </summary>
    public const int ENEMY_BULLET_COLLIDER = 0x10201; // 66049
    public const string ENEMY_LAYER_NAME = "Enemy";
    public const string FRIENDLY_BULLET_LAYER_NAME = "FriendlyWeapon";
    public const string FRIENDLY_LAYER_NAME = "Friendly";
    public const string PLANE_LAYER_NAME = "Plane";
    public const int DEFAULT = 1;
    public const int ENEMY = 0x100; // 256
    /// <summary>
    /// This mask combines ENEMY and DEFAULT: 0x100 + 1.
    /// </summary>
    public const int FRIENDLY_BULLET_COLLIDER = 0x101; // 257
    public const int FRIENDLY = 0x200; // 512
	public const int PLANE = 0x10000; // 65536
    public const int TARGET = 0x4000; // 16384
}
