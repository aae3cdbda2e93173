using UnityEngine;

/// <summary>
/// One squad of GroupTool: a GroupCreate that takes its name from its index and its unit prefabs
/// from the tool.
/// </summary>
[ExecuteInEditMode]
public class GroupUint : GroupCreate
{
	public int index;
	public GameObject pathGo;

	public void init(GroupTool tool, int index)
	{
		this.index = index;
		grounpName = "grounp" + index;
		buildObj = tool.bulidingObjArr;
		tankObj = tool.tankObjArr;
		shipObj = tool.shipObjArr;
		planeObj = tool.planeObjArr;
		personObj = tool.personObjArr;
		checkName();
		pathGo = path;
	}
}
