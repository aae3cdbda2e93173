/*
 * Turns a GUITexture into a square centred on its position. The side is the scaled width, capped
 * at maxWidth when that is nonzero. Example: width 200 with maxWidth 128 gives the rect
 * (-64,-64,128,128).
 */
using UnityEngine;

public class UI_Scale_Middle : MonoBehaviour {
    public int maxWidth;
	// Use this for initialization
	void Awake ()
	{
		GlobalDefineData.init();
		float width=this.guiTexture.pixelInset.width*GlobalDefineData.screenScale.x;
		float height=this.guiTexture.pixelInset.height*GlobalDefineData.screenScale.y;
		if(width>=height){
			height=width;
		}

        if (maxWidth != 0 && width >= maxWidth)
        {
            height = width = maxWidth;
        }
        this.guiTexture.pixelInset = new Rect(-width / 2, -width / 2,width,width);

	}
}
