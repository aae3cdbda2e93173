/*
 * Finds a majority candidate in an int array by vote cancellation, and on start steps a fractional
 * position across POINT_LENGTH points to work out neighbouring index pairs and a blend factor.
 */
using UnityEngine;

public class BetweenNum : MonoBehaviour
{

	private int POINT_LENGTH = 7;
	private int tmpPointLen = 7;


	/// <summary>
	/// Each element that differs from key cancels one vote, and the next element becomes key once
	/// the votes reach zero. For example, {3,1,3} gives key 3, then 1 cancels it, then 3 is taken
	/// again, so the result is 3. An empty array returns -1.
	/// </summary>
	public int getBetweenNum(int[] array) {
		if (array.Length <= 0) {
			return -1;
		}

		int key = 0;
		int keyCount = 0;

		for (int  i = 0;  i < array.Length;  i++) {
			if (keyCount == 0) {
				key = array [i];
				keyCount++;
			} else if (key == array [i]) {
				keyCount++;
			} else {
				keyCount--;
			}
		}


		return key;
	}

	// Use this for initialization
	void Start ()
	{
		float pointApart = (float)(tmpPointLen - 1) / (POINT_LENGTH - 1);
		float nowApart = -pointApart;
		for (int m = 0; m < POINT_LENGTH; m++) {
			nowApart += pointApart;
			int nextIndex, preIndex;
			float nextIndexFactor = nowApart - (int)nowApart;
			if (nextIndexFactor ==  0f && nowApart != 0) {
				preIndex = (int)nowApart - 1;
				nextIndex = (int)nowApart;
				nextIndexFactor = 1f;
			} else {
				preIndex = (int)nowApart;
				nextIndex = (int)nowApart + 1;
				nextIndexFactor = nowApart - (int)nowApart;
			}
			
		}

		
	}
	

}
