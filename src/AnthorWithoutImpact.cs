using UnityEngine;

/// <summary>
/// 脚本作用：解决NGUI的一个BUG：禁用物体上的UIAnchor
/// </summary>
public class AnthorWithoutImpact : MonoBehaviour {
	/// <summary>
	/// 脚本初始化时触发
	/// </summary>
	void Awake () {
		UIAnchor h = base.gameObject.GetComponent<UIAnchor>();
		if(h!=null){
			h.enabled=false;
		}
	}
}
