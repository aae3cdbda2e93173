/*
 * Scales a GUITexture's size by GlobalDefineData.screenScale, with each side clamped to at least 1
 * pixel and the origin at 0,0.
 */
using UnityEngine;

public class UI_Scale : MonoBehaviour {

	// Use this for initialization
	void Awake ()
	{
		GlobalDefineData.init();
		this.guiTexture.pixelInset=new Rect(0,0,this.guiTexture.pixelInset.width*GlobalDefineData.screenScale.x>=1?this.guiTexture.pixelInset.width*GlobalDefineData.screenScale.x:1,this.guiTexture.pixelInset.height*GlobalDefineData.screenScale.y>=1?this.guiTexture.pixelInset.height*GlobalDefineData.screenScale.y:1);
	}
}
