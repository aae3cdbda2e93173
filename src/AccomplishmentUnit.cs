/*
 * Holds the inspector references for one achievement row. AccomplishmentUI fills its labels and
 * sprites and switches between three states: in progress (take button), ready (receive button) and
 * finished (received sign).
 */
using UnityEngine;
using UnityEngine.Serialization;
public class AccomplishmentUnit : MonoBehaviour
{
	[FormerlySerializedAs("typeIndex")]
	public int styleIndex;
	[FormerlySerializedAs("destribe")]
	public UILabel description;
	[FormerlySerializedAs("recive")]
	public GameObject receive;
	[FormerlySerializedAs("go")]
	public GameObject takeOnce;
	[FormerlySerializedAs("goLabel")]
	public GameObject takeLabel;
	[FormerlySerializedAs("reciveLabel")]
	public GameObject receiveLabel;
	[FormerlySerializedAs("awardCount")]
	public UILabel prizeCount;
	[FormerlySerializedAs("awardType")]
	public UISprite prizeStyle;
	[FormerlySerializedAs("awardTypeLight")]
	public UISprite prizeStyleLight;
	[FormerlySerializedAs("dailyMissionSign")]
	public UISprite dailyTaskSign;
	[FormerlySerializedAs("dailyMissionSignBackground")]
	public UISprite dailyTaskSignBackground;
	[FormerlySerializedAs("progress")]
	public UILabel progressLabel;
	[FormerlySerializedAs("progressDown")]
	public UISprite progressBase;
	[FormerlySerializedAs("progressUp")]
	public UISprite progressSuface;
	/// <summary>
	/// Set by showUnit to progress/target, capped at 1, or to -1 once every stage is claimed;
	/// sortUnit orders rows by it.
	/// </summary>
	public float pro;
	[FormerlySerializedAs("backgroundNoRecive")]
	public GameObject backgroundNoReceived;
	[FormerlySerializedAs("backgroundReadyRecive")]
	public GameObject backgroundReadyReceived;
	[FormerlySerializedAs("reviceSign")]
	public GameObject receivedSign;
}
