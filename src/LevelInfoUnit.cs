/*
 * Holds inspector references for one level entry: a map sprite, a star parent, a padlock and three
 * slots each for shining, plain and animated stars. FormerlySerializedAs lets values saved under
 * the old field names load into the renamed fields.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Xml.Serialization;

public class LevelInfoUnit : MonoBehaviour
{
    public UISprite mapSprite;
	[FormerlySerializedAs("starParent")]
    public GameObject starParentGo;
	[FormerlySerializedAs("suo")]
    public GameObject padlock;
	[FormerlySerializedAs("shineStar")]
    public GameObject[] shineStarArr = new GameObject[3];
	[FormerlySerializedAs("star")]
    public GameObject[] starArr = new GameObject[3];
	[FormerlySerializedAs("starAni")]
    public GameObject[] starAniArr = new GameObject[3];
}
