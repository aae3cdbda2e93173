using UnityEngine;

public class SO_FPS : MonoBehaviour {
	private int frameCount;			//统计每一秒绘制的帧数
	private float startTime;										
	// Use this for initialization
	void Start () {
		startTime = Time.time;
		frameCount = 0;
		// Caps the frame rate at 60.
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
		frameCount ++;
			// Refreshes the readout every half second, so fps is frames divided by the true
			// elapsed time, e.g. 29 frames in 0.5 s gives 58.
			if(Time.time - startTime >= 0.5f) {
			float fps = frameCount / (Time.time - startTime);					
			// Keeps the first two characters, so a value of 100 or more shows as "10" and a value
			// below 10 such as 9.5 shows as "9.".
			string str = fps.ToString().Substring(0,2);
			// Also shows graphics memory and system memory sizes next to the fps.
			this.guiText.text = "" +str + " _ " + SystemInfo.graphicsMemorySize + "  _   " + SystemInfo.systemMemorySize;		//绘制FPS信息和内存信息
			startTime = Time.time;
			frameCount = 0;
		}
	}
}
