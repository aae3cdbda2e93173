/*
 * Draws two on-screen buttons that raise or lower a counter by 5. Every GUI pass sets the
 * material's _Splat2 tiling to the scale read at start plus that counter on both axes. For
 * example, a start scale of (10, 10) with count 15 gives (25, 25).
 */
using UnityEngine;

public class ExchangeTextureScale : MonoBehaviour {

	public Material mat;
    public Vector2 oldScale;
    public int count;
   

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 20), "ADD " + count))
        {
            count += 5;
        }
		if (GUI.Button(new Rect(230, 100, 100, 20), "GULS " + count)) {
            count-=5;
		}
        mat.SetTextureScale("_Splat2",new Vector2(oldScale.x + count, oldScale.y + count));
    }

    void Start()
    {
        oldScale = mat.GetTextureScale("_Splat2");
    }
    void Update()
    {
	}
}
