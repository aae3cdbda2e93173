/*
 * Holds inspector references to one background object, one NGUI texture and one NGUI sprite; it
 * has no behavior.
 */
using UnityEngine;

public class WarplaneInfoUnit : MonoBehaviour
{
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("background")]
    public GameObject backgroundGo;
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("planePic")]
    public UITexture warplanePic;
    [UnityEngine.Serialization.FormerlySerializedAsAttribute("planeLock")]
    public UISprite warplaneLock;
}
