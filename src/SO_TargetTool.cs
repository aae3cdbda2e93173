/*
 * On Start, attaches a copy of obj to each direct child, centred on it, with X and Z taken from
 * the child's X scale and a fixed height of 200.
 */
using UnityEngine;

public class SO_TargetTool : MonoBehaviour {

	public GameObject obj;


	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		
		initTarget();
		
	}

	public void initTarget()
	{
		for(int i=0;i<this.transform.childCount;i++)
		{
			
			float scale=this.transform.GetChild(i).localScale.x;
			
			// New copies become grandchildren, so childCount stays the same while looping.
			GameObject go=Instantiate(obj) as GameObject;
			
			go.transform.localScale=new Vector3(scale,200,scale);
			
			go.transform.parent=this.transform.GetChild(i);
			
			go.transform.localPosition=Vector3.zero;
			
		}

	}
}
