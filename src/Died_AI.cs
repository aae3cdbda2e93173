using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the units that have died until their stay time is over (falling planes, sinking ships,
/// burning buildings), then lets them go back to the pool through haveDied.
/// </summary>
public class Died_AI : MonoBehaviour
{
	public List<Base_AI> diedAIList = new List<Base_AI>();

	public void addToList(Base_AI ai)
	{
		diedAIList.Add(ai);
	}

	public void reset()
	{
		diedAIList.Clear();
	}

	void FixedUpdate()
	{
		if (GunshipGameData.isGamePause)
			return;
		for (int i = diedAIList.Count - 1; i >= 0; i--)
		{
			Base_AI ai = diedAIList[i];
			ai.fixedUpdateMessage();
			if (Time.time - ai.diedStartTime >= ai.diedStayedTime)
			{
				diedAIList.RemoveAt(i);
				ai.haveDied();
			}
		}
	}
}
