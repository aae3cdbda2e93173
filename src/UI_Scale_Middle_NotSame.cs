/*
 * Scales a GUITexture's width and height by screenScale separately and centres the resulting rect
 * on its position.
 */
using UnityEngine;

public class UI_Scale_Middle_NotSame : MonoBehaviour {

	// Use this for initialization
	void Awake ()
	{
		GlobalDefineData.init();
		float width=this.guiTexture.pixelInset.width*GlobalDefineData.screenScale.x;
		float height=this.guiTexture.pixelInset.height*GlobalDefineData.screenScale.y;
		
		this.guiTexture.pixelInset=new Rect(-width/2,-height/2,width,height);
	}
}
