/*
 * Samples ground heights on a grid centred on center, one row per frame, and writes the grid to a
 * text file. Start allocates the grid and sets the flag; Update then calls setBounds, logs
 * progress and optionally places marker cubes, until all rows are done and storageRayMessage saves
 * them.
 */
using UnityEngine;
using System.IO;

public class SO_RayTool : MonoBehaviour {

	public GameObject center;

	public float[,] rayHeight;

	public float length = 600;
	public float width = 600;

	public float scale = 1;


	public bool isDisplayCube = false;
	public GameObject trueObj;


	private bool isSetBoundsStart = false;

	private int setBoundsCount = 0;


	/// <summary>
	/// Cell [0,0] keeps its absolute height; every other cell becomes its difference from [0,0],
	/// snapped to 0 within 0.1. This works because row 0, column 0 is sampled first.
	/// </summary>
	public float compare(int i,int j,float mValue){
		if(i == 0 && j == 0){
			return mValue;
		}
		float xx = mValue - rayHeight[0,0];

		if(i == 50 && j == 270){
			print(mValue + "   " + xx);
		}

		if(Mathf.Abs(xx) <= 0.1f){
			xx = 0;
		}

		return xx;
	}


	public void showCube(){
		// Handles just the current row; only cells on row 0 or column 0 get a cube, placed at the
		// absolute height rebuilt from [0,0].
		for(int i = setBoundsCount ; i < setBoundsCount + 1 ; i++){
			for(int j = 0 ; j < length / scale ; j++){

				if( i == 0 || j == 0){
					GameObject newObj = Instantiate(trueObj) as GameObject;

					newObj.transform.localScale = new Vector3(scale , scale , scale);

					newObj.name = i + "_" + j;
					float newHeight = 0;
					if(i == 0 && j == 0){
						newHeight = rayHeight [0, 0];
					}else{
						newHeight = rayHeight [0, 0] 
							+ rayHeight[i,j];
					}

					newObj.transform.position = new Vector3 (

						- length / 2 + center.transform.position.x + scale * j,
						newHeight,

						- width / 2 + center.transform.position.z + scale * i);

				}
			}
		}
	}

	public void fileStorage(){

		storageRayMessage ();
		print (transform.parent.name + " is storage over!");
	}

	public void setBoundsProgress(){
		print (transform.parent.name + " : allCount " + width /scale + " nowCount " + setBoundsCount);
	}

	public void rayInit(){
		// Rows come from width and columns from length; 600 by 600 at scale 1 gives a 600 by 600
		// grid.
		rayHeight = new float[(int)(width / scale) , (int)(length / scale) ];

		isSetBoundsStart = true;
	}

	public void setBounds(){
		for(int i = setBoundsCount ; i < setBoundsCount + 1 ; i++){
			for(int j = 0 ; j < length / scale ; j++){
						// Cell positions start half the span before the centre; with length 600
						// and scale 1, column 0 sits at center.x - 300.
						float pointX = - length / 2 + center.transform.position.x + scale * j;
						float pointY = 0;
						float pointZ = - width / 2 + center.transform.position.z + scale * i;

						Vector3 sb = new Vector3(pointX,pointY,pointZ);
						pointY = All_Powerful_Func.setGroundPosition(sb);
				// -256 marks a failed ground lookup and is stored as is, without rounding or
				// making it relative.
				if(pointY != -256f){
						rayHeight[i,j] = float.Parse(compare(i,j,float.Parse(pointY.ToString("0.0"))).ToString("0.0"));

				}else{
					rayHeight[i,j] = -256f;
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Lets sampling go on while the window is unfocused.
		Application.runInBackground = true;
		rayInit ();


	}


	public void storageRayMessage(){

		StreamWriter writer = File.CreateText (GlobalDefineData.BOUNDS_STORAGE_PATH 
			+ transform.parent.parent.name + "_" + transform.name + "_height.txt");


		string currentBoundsNumber = string.Empty;
		// Layout is width|length|scale| followed by every height row by row, each ended by a bar.
		currentBoundsNumber = currentBoundsNumber + width + "|" + length + "|"+ scale + "|";

		for(int i = 0 ; i < width / scale ;i++){
			for(int j = 0 ; j < length/ scale ;j++){
				currentBoundsNumber += rayHeight [i, j] + "|";
			}
		}

		writer.Write (currentBoundsNumber);
		writer.Close ();
	}



	void Update(){

		if (isSetBoundsStart) {
			setBounds ();
			setBoundsProgress ();
			if(isDisplayCube){
				showCube ();
			}

			setBoundsCount++;

			// Sampling stops once the row counter reaches width / scale, and the file is then
			// written exactly once.
			if (setBoundsCount >= width / scale) {
				isSetBoundsStart = false;
				fileStorage();
			}
		}
	}


}
