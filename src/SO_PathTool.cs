/*
 * Draws path nodes for inspection when the scene starts. Each child of path with no children
 * becomes a single colored marker. Any other child becomes a chain of stretched segments between
 * its consecutive children, drawn in one random color. Each node gets a text label, and everything
 * is grouped under a new pathParent object.
 */
using UnityEngine;

/**
 * 用于图示路径节点
 * */
public class SO_PathTool : MonoBehaviour {
	public GameObject path;
	public GameObject singlePathMesh;
	public GameObject textMesh;

	/**解析路径节点*/
	public void parsePath(){
		GameObject pathParent = new GameObject("pathParent");
		for(int i = 0; i < path.transform.childCount;i ++){
			Transform temp = path.transform.GetChild(i);
			if(temp.childCount == 0){
				GameObject parent = Instantiate(singlePathMesh) as GameObject;
				parent.renderer.material.color = randomColor();
				parent.transform.position = temp.transform.position;
				parent.name = temp.name;
				parent.transform.parent = pathParent.transform;

				GameObject nameText = Instantiate(textMesh)as GameObject;
				nameText.transform.position = temp.transform.position;
				// The label drops the first five characters of the node name; a name shorter than
				// five characters makes Substring throw.
				nameText.GetComponent<TextMesh>().text = temp.name.Substring(5,temp.name.Length - 5);
				nameText.transform.parent = parent.transform;
				continue;
			}
			GameObject pathObjet = new GameObject(temp.name);
			pathObjet.transform.parent = pathParent.transform;
			// One color per path, so all its segments match.
			Color pathColor = randomColor();
			// Stopping one short keeps j + 1 valid: n children give n - 1 segments, and a node
			// with one child gets none.
			for(int j = 0; j < temp.GetChildCount() - 1;j ++){
				GameObject go = Instantiate(singlePathMesh) as GameObject;
				// The segment sits at the midpoint, its local z scale is set to the gap length,
				// and it is turned to face the next point. This lets one mesh span each pair of
				// points.
				go.transform.position = (temp.GetChild(j).position + temp.GetChild(j+1).position)/2.0f;
				go.renderer.material.color = pathColor;
				float distance = Vector3.Distance(temp.GetChild(j).position,temp.GetChild(j+1).position);
				go.transform.localScale = new Vector3(1.0f,1.0f,distance);
				go.transform.rotation = Quaternion.LookRotation(temp.GetChild(j+1).position - temp.GetChild(j).position);
				go.name = temp.GetChild(j).name;
				go.transform.parent = pathObjet.transform;
			}

			GameObject nameText1 = Instantiate(textMesh)as GameObject;
			nameText1.transform.position = temp.transform.position;
			nameText1.GetComponent<TextMesh>().text = temp.name.Substring(5,temp.name.Length - 5);
			nameText1.transform.parent = pathObjet.transform;
		}

	}

	/**初始化路径*/
	public void pathInit(){
		parsePath();
	}

	/**随机颜色*/
	public Color randomColor(){
		return new Color(Random.Range(0,1.0f),Random.Range(0,1.0f),Random.Range(0,1.0f),1);
	}

	void Start () {
		pathInit();
	}
}
