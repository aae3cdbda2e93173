/*
 * Holds an animation curve, a texture and splat alpha maps; it has no behaviour.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.Serialization;//use the [FormerlySerializedAs]
public class SO_TerrainTool : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public Texture2D copy;
    public Texture2D[] splatAlphaMaps = new Texture2D[1];
}
