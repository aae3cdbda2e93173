/*
 * Sets up a level's scene environment. init loads the skybox materials when the mobile layer
 * allows a skybox, then assigns a lightmap chosen by level (or by boss block) and clones the map's
 * base light prefab. It then sets fog, the skybox tint or a solid camera background, and ambient
 * light for map indices 1 to 6. GunshipGameData.level and mapIndex must be set before init runs.
 */
using UnityEngine;

public class SO_Para : MonoBehaviour {
	/// <summary>
	/// Indexed by mapIndex - 1, so maps 1 to 6 use elements 0 to 5; any other mapIndex throws an
	/// index exception in init.
	/// </summary>
	public GameObject[] baseLight = new GameObject[6];
	/// <summary>
	/// Filled by startInit with skyBox1 to skyBox3; entries stay null when the mobile check
	/// disables skyboxes, and in that case the skybox branches are never taken.
	/// </summary>
	private Material[] material = new Material[3];

	public bool checkIsBossLevel(){
		if(GunshipGameData.level >= GlobalDefineData.BOSS_START_LEVEL){
			return true;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// The offset past BOSS_START_LEVEL is divided by 8 to pick a block: offsets 0 to 7 give 101, 8
	/// to 15 give 109, and 16 or more give 117. For example, offset 10 gives 10 / 8 = 1, which
	/// returns 109. Integer division truncates toward zero, so offsets -1 to -7 also return 101.
	/// </summary>
	public int getBossIndex(){
		int tempLevel = GunshipGameData.level;
		tempLevel -= GlobalDefineData.BOSS_START_LEVEL;
		if(tempLevel / 8 == 0){
			return 101;
		}
		else if(tempLevel / 8 == 1){
			return 109;
		}
		else {
			return 117;
		}
	}
	
	// Use this for initialization
	public void init () {
		// Must run before the map branches below, because they read the material array that it
		// fills.
		startInit();

		lightMapSettting();

		GameObject obj = baseLight[GunshipGameData.mapIndex - 1];
		obj = Instantiate(obj) as GameObject;

		// Fog is switched on first, then each map branch sets it again from checkHaveFog; for a
		// mapIndex outside 1 to 6, fog stays on with whatever color and distances were set before.
		RenderSettings.fog = true;
		if(GunshipGameData.mapIndex == 1){
			// With no skybox, a solid camera background in the same color as the fog stands in for
			// the sky.
			if(SO_MobileLayer.checkIsNoUseMobile()){
				SO_Camera.instance.myCamera.backgroundColor = new Color(0.7607843f,0.7450981f,0.4901961f,1);
			}
			else {
				RenderSettings.skybox = material[0];
				// SetColor changes the shared material's _Tint. Maps 1, 5 and 6 share material[0],
				// and maps 3 and 4 share material[2], so each map sets its own tint every time it
				// loads.
				RenderSettings.skybox.SetColor("_Tint", new Color(0.372549f,0.3411765f,0.1960784f,0.4705882f));
			}

			if(SO_MobileLayer.checkHaveFog()){
				RenderSettings.fog = true;
				RenderSettings.fogColor = new Color(0.7607843f,0.7450981f,0.4901961f,1);
				RenderSettings.fogStartDistance = 800;
				RenderSettings.fogEndDistance = 1500;

			}
			else {
				RenderSettings.fog = false;
			}

			RenderSettings.ambientLight = new Color(0.8431373f,0.8392157f,0.6666667f,1);
		}
		else if(GunshipGameData.mapIndex == 2){

			if(SO_MobileLayer.checkIsNoUseMobile()){
				SO_Camera.instance.myCamera.backgroundColor = new Color(0.3137255f,0.2745098f,0.2705882f,1);
			}
			else {
				RenderSettings.skybox = material[1];
				RenderSettings.skybox.SetColor("_Tint", new Color(0.5058824f,0.5058824f,0.5058824f,0.5019608f));
			}



			if(SO_MobileLayer.checkHaveFog()){
				RenderSettings.fog = true;
				RenderSettings.fogColor = new Color(0.3137255f,0.2745098f,0.2705882f,1);
				RenderSettings.fogStartDistance = 900;
				RenderSettings.fogEndDistance = 1200;

			}
			else {
				RenderSettings.fog = false;
			}
			RenderSettings.ambientLight = new Color(0.4627451f,0.4627451f,0.4627451f,1);
		}
		else if(GunshipGameData.mapIndex == 3){
			if(SO_MobileLayer.checkIsNoUseMobile()){
				SO_Camera.instance.myCamera.backgroundColor = new Color(0.3411765f	,0.3764706f,0.3960784f,1);
			}
			else {
				RenderSettings.skybox = material[2];
				RenderSettings.skybox.SetColor("_Tint", new Color(0.7254902f,0.7254902f,0.7254902f,0.5019608f));
			}


			if(SO_MobileLayer.checkHaveFog()){
				RenderSettings.fog = true;
				RenderSettings.fogColor = new Color(0.3411765f,0.3764706f,0.3960784f,1);
				RenderSettings.fogStartDistance = 850;
				RenderSettings.fogEndDistance = 1500;

			}
			else {
				RenderSettings.fog = false;
			}
			RenderSettings.ambientLight = new Color(0.4627451f,0.4627451f,0.4627451f,1);
		}
		else if(GunshipGameData.mapIndex == 4){
			if(SO_MobileLayer.checkIsNoUseMobile()){
				SO_Camera.instance.myCamera.backgroundColor = new Color(0.2156863f,0.3058824f,0.3490196f,1);
			}
			else {
				RenderSettings.skybox = material[2];
				RenderSettings.skybox.SetColor("_Tint", new Color(0.6431373f,0.6431373f,0.6431373f,0.5019608f));
			}


			if(SO_MobileLayer.checkHaveFog()){
				RenderSettings.fog = true;
				RenderSettings.fogColor = new Color(0.2156863f,0.3058824f,0.3490196f,1);
				RenderSettings.fogStartDistance = 850;
				RenderSettings.fogEndDistance = 1200;

			}
			else {
				RenderSettings.fog = false;
			}
			RenderSettings.ambientLight = new Color(0.4627451f,0.4627451f,0.4627451f,1);
		}
		else if(GunshipGameData.mapIndex == 5){
			
			if(SO_MobileLayer.checkIsNoUseMobile()){
				SO_Camera.instance.myCamera.backgroundColor = new Color(0.8666667f,0.9098039f,0.5568628f,1);
			}
			else {
				RenderSettings.skybox = material[0];
				RenderSettings.skybox.SetColor("_Tint", new Color(0.5019608f,0.4980392f,0.2509804f,0.5019608f));
			}


			if(SO_MobileLayer.checkHaveFog()){
				RenderSettings.fog = true;
				RenderSettings.fogColor = new Color(0.8666667f,0.9098039f,0.5568628f,1);
				RenderSettings.fogStartDistance = 1500;
				RenderSettings.fogEndDistance = 3000;

			}
			else {
				RenderSettings.fog = false;
			}
			RenderSettings.ambientLight = new Color(0.4627451f,0.4627451f,0.4627451f,1);
		}
		else if(GunshipGameData.mapIndex == 6){
			if(SO_MobileLayer.checkIsNoUseMobile()){
				SO_Camera.instance.myCamera.backgroundColor = new Color(0.5372549f,0.7764706f,0.8588235f,1);
			}
			else {
				RenderSettings.skybox = material[0];
				RenderSettings.skybox.SetColor("_Tint", new Color(0.4352941f,0.5215687f,0.5137255f,0.5019608f));
			}

			if(SO_MobileLayer.checkHaveFog()){
				RenderSettings.fog = true;
				RenderSettings.fogColor = new Color(0.5372549f,0.7764706f,0.8588235f,1);
				RenderSettings.fogStartDistance = 1000;
				RenderSettings.fogEndDistance = 2000;

			}
			else {
				RenderSettings.fog = false;
			}

			RenderSettings.ambientLight = new Color(0.4627451f,0.4627451f,0.4627451f,1);
		}

	}

	/// <summary>
	/// Picks the lightmap texture by level, or by the first level of the boss block. The loaded
	/// texture is assigned as the lightmap of a single LightmapData.
	/// </summary>
	public void lightMapSettting(){
		Texture2D texture = null;
		if(checkIsBossLevel()){
			// Boss levels share one lightmap per boss block, named by getBossIndex (for example
			// Scene/LightMap/109). Resources.Load returns null for a missing resource, and that
			// null is then assigned as the lightmap.
			texture = Resources.Load("Scene/LightMap/"+getBossIndex()) as Texture2D;
		}
		else {
			texture = Resources.Load("Scene/LightMap/"+GunshipGameData.level) as Texture2D;
		}
		
		// Replacing the whole array with a single entry drops any lightmaps set before, leaving
		// this texture at index 0.
		LightmapData[] myLightmapData = {new LightmapData()};
		myLightmapData[0].lightmapFar = texture;
		LightmapSettings.lightmaps = myLightmapData;
	}

	private void startInit(){
		// Materials load only when a skybox will be used, matching the checks in init.
		if(!SO_MobileLayer.checkIsNoUseMobile()){
			for(int i = 0;i < material.Length;i ++){
				material[i] = Resources.Load("Scene/skyBox"+(i+1))as Material;
			}
		}
		
	}
}
