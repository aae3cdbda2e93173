using UnityEngine;

/// <summary>
/// AI死亡
/// </summary>
public class SO_AIDied : MonoBehaviour
{
	
	/// <summary>
	/// 实例
	/// </summary>
	public static SO_AIDied instance;

	/// <summary>
	/// 销毁数量记录
	/// </summary>
	public SO_Task.DieCount dieCountTmp;
	/// <summary>
	/// 初始化
	/// </summary>
	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// AI死亡处理
	/// </summary>
	/// <param name="isFriendly">是否是友军</param>
	/// <param name="type">显示类型：低、中、高空</param>
	/// <param name="baseAI">AI基础类</param>
	public void dieAI(bool isFriendly, Base_AI.SHOW_TYPE type, Base_AI baseAI)
	{
		if (!isFriendly)
		{
			if (baseAI.isPlayerShot)
			{
				getDiedPrize(baseAI);
			}
		}
		SO_Task.instance.addAIDie(baseAI.aiTypeIndex, isFriendly);
		SO_Task.instance.checkTask();
	}

	/// <summary>
	/// 得到消灭奖励
	/// </summary>
	/// <param name="baseAI">AI基础类</param>
	public void getDiedPrize(Base_AI baseAI)
	{
		AI_StyleCvsReader.TypeDetail typeDetail = AI_StyleCvsReader.instance.getTypeDetail(baseAI.aiTypeIndex);
		SO_Result.instance.destroyedNum += 1;
		SO_Result.instance.destroyedPrize += typeDetail.award;
		UI_Play.instance.updateCalulateCoin(typeDetail.award);
	}
}
