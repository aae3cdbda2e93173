/*
 * Scaffolds a level object in the editor: ticking isBuild makes the next Update replace the "map"
 * child with a copy of the prefab chosen by mapIndex. It also adds the "grounp" and "stage" holder
 * objects, each with its helper child component, when a child of that name is absent.
 * [ExecuteInEditMode] lets Update, and so the build, run outside play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LevelMatchingBuild : MonoBehaviour {
	
	public int mapIndex;
	public GameObject[] mapParentGoArr = new GameObject[4];
	public bool isBuild;
	
	private void checkBuild()
	{
		if (isBuild)
		{
			// Cleared first so each tick of the flag builds once, since Update calls checkBuild
			// every frame.
			isBuild = false;
			bool hasGrounpAll = false;
			bool hasStageEvent = false;
			bool hasMissionEvent = false;
			bool hasMap = false;
			GameObject mapGo = null;
			//检索子是否有grounp等一些父物体
			for (int i = 0; i < transform.childCount; i++)
			{
				if (transform.GetChild(i).name.Equals("grounp"))
				{
					hasGrounpAll = true;
				}
				if (transform.GetChild(i).name.Equals("stage"))
				{
					hasStageEvent = true;
				}
				if (transform.GetChild(i).name.Equals("mission"))
				{
					hasMissionEvent = true;
				}
				if (transform.GetChild(i).name.Equals("start"))
				{
					hasMissionEvent = true;
				}
				if (transform.GetChild(i).name.Equals("map"))
				{
					hasMap = true;
					mapGo = transform.GetChild(i).gameObject;
				}
			}
			// An existing map child is destroyed and rebuilt, so each build replaces the previous
			// map rather than stacking a second one. DestroyImmediate is the call Unity allows
			// outside play mode.
			if (hasMap)
			{
				DestroyImmediate(mapGo);
			}
			GameObject mapParent = new GameObject("map");
			mapParent.transform.parent = transform;
			// mapIndex must index a filled slot of mapParentGoArr (0 to 3 with the default four
			// slots). The copy is nested under the fresh map holder.
			GameObject childMapPrefab = Instantiate(mapParentGoArr[mapIndex]) as GameObject;
			childMapPrefab.transform.parent = mapParent.transform;
			// Holders that already exist are left untouched, so content placed inside them
			// survives a rebuild.
			if (!hasGrounpAll)
			{
				GameObject grounpParent =new GameObject("grounp");
				GameObject grounpChild =new GameObject("child");
				grounpChild.AddComponent<GroupCreate>();
				grounpChild.transform.parent = grounpParent.transform;
				grounpParent.transform.parent = transform;
					
				grounpParent.AddComponent<GroupAll>();
			}
			if (!hasStageEvent)
			{
				GameObject stageParent =new GameObject("stage");
				GameObject stageChild =new GameObject("child");
				stageChild.AddComponent<FixTheName>();
				stageChild.transform.parent = stageParent.transform;
				stageParent.transform.parent = transform;
			}
			if (!hasMissionEvent)
			{
				GameObject missionParent =new GameObject("mission");
				GameObject missionChild =new GameObject("child");
				missionChild.AddComponent<FixTheName>();
				missionChild.transform.parent = missionParent.transform;
				missionParent.transform.parent = transform;
			}
			if (!hasMissionEvent)
			{
				GameObject startParent =new GameObject("start");
				startParent.transform.parent = transform;
			}
		}
	}
	
	void Update () 
	{
		checkBuild();
	}
}
