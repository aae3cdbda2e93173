/*
 * Draws a LineRenderer path from a target's current position through stored waypoints, each lifted
 * 8 units.
 */
using UnityEngine;
using System.Collections.Generic;
public class ArrowAimPath : MonoBehaviour 
{
	private LineRenderer lineRender;
	public GameObject target;
	public List<Vector3> targetListPath = new List<Vector3>();

	/// <summary>
	/// Drops the oldest waypoint but always keeps at least one.
	/// </summary>
	public void deleteDode()
	{
		if(targetListPath.Count > 1)
		{
			targetListPath.RemoveAt(0);
		}
	}
	/// <summary>
	/// Appends to the existing path without clearing it.
	/// </summary>
	public void setData(GameObject target,List<Transform> list)
	{
		this.target = target;

		for(int i =0 ; i < list.Count ; i++)
		{
			targetListPath.Add(list[i].position + new Vector3(0,8f,0));
		}
	}
	void Start()
	{
		lineRender =gameObject.GetComponent<LineRenderer>();
	}
	void Update()
	{
		updateTargetPath();
	}
	
	public void updateTargetPath()
	{
		// Vertex 0 follows the target live, so the first stored waypoint is never drawn; the path
		// needs at least one point.
		lineRender.SetVertexCount(targetListPath.Count);
		lineRender.SetPosition(0, target.transform.position+new Vector3(0,8f,0));
		for(int i = 1 ; i < targetListPath.Count ; i ++)
		{
			lineRender.SetPosition(i, targetListPath[i]);
		}
	}
}
