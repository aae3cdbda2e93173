/*
 * Tallies destroyed targets, collected coins and their prizes in a single static instance assigned
 * in Awake, and in the editor lets F2 and F3 force the current task to succeed or fail.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class SO_Result : MonoBehaviour {

	/// <summary>
	/// These attributes let values saved under the older field names load into the renamed fields.
	/// </summary>
	[FormerlySerializedAsAttribute("destroyCount")]
	public int destroyedNum = 0;
	[FormerlySerializedAsAttribute("destroyAward")]
    public int destroyedPrize = 0;

	[FormerlySerializedAsAttribute("pickUpItemCoinCount")]
	public int pickUpItemCoinNum = 0;
	[FormerlySerializedAsAttribute("pickUpItemCoinAward")]
    public int pickUpItemCoinPrize = 0;

	public static SO_Result instance;

	void Awake(){
		instance = this;
	}

	public void reset(){
        // Zeroes all four counters and prizes together.
        destroyedPrize = destroyedNum = pickUpItemCoinPrize = pickUpItemCoinNum = 0;
	}

	void Update () {
		if (GunshipGameData.isEditor) {
			if(Input.GetKeyDown(KeyCode.F2)){
				SO_Task.instance.taskSuccess ();
			}
			if(Input.GetKeyDown(KeyCode.F3)){
				SO_Task.instance.taskFail ();
			}
		}
	}
}
