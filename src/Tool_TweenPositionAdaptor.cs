/*
 * An empty component with no fields or methods; it does nothing.
 */
using UnityEngine;

public class Tool_TweenPositionAdaptor : MonoBehaviour {

}
