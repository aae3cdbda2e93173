using System.Collections.Generic;

/// <summary>
/// The level's unit pool (SO_Pool.myAIPool): List_AI's pool built from enemyMember, whose units
/// groups take when they spawn and give back when they are gone. AIParent must be
/// SO_Pool.aiParentTran, whose children SO_Pool.reset destroys before calling reset.
/// </summary>
public class AI_Container : List_AI
{
	public MEMBER enemyMember = new MEMBER();
	public AI_ArrayList enemyBaseAIList = new AI_ArrayList();

	/// <summary>
	/// Always returns the same list, which Hostile_AI keeps.
	/// </summary>
	public AI_ArrayList createLevel()
	{
		createLevel(enemyMember, enemyBaseAIList);
		return enemyBaseAIList;
	}

	public bool checkCanRenovateAI(Group_AI grounpAI)
	{
		return checkCanFlushAI(grounpAI);
	}

	public void renovateAI(Group_AI grounpAI)
	{
		flushAI(grounpAI);
	}

	/// <summary>
	/// Frees the unit's slot. type is its AI_Style code: type / 10 is the category and type % 10
	/// the sub-type; poolIndex is its index in that sub-type's list.
	/// </summary>
	public new void AIDestory(int type, int poolIndex)
	{
		List<LIST_AI_IS_USE> isUseList = buildingIsUseList;
		switch (type / 10)
		{
		case 0:
			isUseList = personIsUseList;
			break;
		case 1:
			isUseList = planeIsUseList;
			break;
		case 2:
			isUseList = tankIsUseList;
			break;
		case 3:
			isUseList = shipIsUseList;
			break;
		}
		isUseList[type % 10].list[poolIndex] = false;
	}

	/// <summary>
	/// Rebuilds the pool after SO_Pool.reset has destroyed every unit.
	/// </summary>
	public new void reset()
	{
		base.reset();
		personIsUseList.Clear();
		planeIsUseList.Clear();
		tankIsUseList.Clear();
		shipIsUseList.Clear();
		buildingIsUseList.Clear();
		enemyBaseAIList.Clear();
		createLevel(enemyMember, enemyBaseAIList);
	}
}
