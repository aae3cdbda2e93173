/*
 * Keeps a static reference to the component, set in Awake, so other code can reach it without a
 * lookup.
 */
using UnityEngine;

public class SO_GroupDie : MonoBehaviour {
	public static SO_GroupDie instance;
	void Awake() {
		instance = this;
	}
	public void dieGrounp(Group_AI grounpAI) {
	}
}
