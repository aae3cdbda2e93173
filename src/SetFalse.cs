/*
 * Draws two buttons every GUI pass: one toggles this object's children on or off, the other frees
 * unused assets and forces garbage collection.
 */
using UnityEngine;

public class SetFalse : MonoBehaviour
{
	public
	bool	flag1;
    public
    bool    flag = true;

    private void OnGUI()
	{
        if (GUI.Button(new Rect( 100, 100, 100, 100), "" + flag))
        {
            flag = !flag;
            gameObject.SetActiveRecursively( flag);
            // Reactivates this object after the recursive call so OnGUI keeps running and the
            // toggle button stays on screen.
            gameObject.active = true;
        }

		if(GUI.Button(new Rect( 300, 100, 100, 100), ""+flag1))
		{
			Resources.UnloadUnusedAssets();
			System.GC.Collect();

		}

    }
}
