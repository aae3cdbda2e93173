// Stand-in for RenderHeads AVPro Video: the namespace is only imported (BossOfEnemyUI.cs), so one placeholder type.
namespace RenderHeads.Media.AVProVideo
{
	public class MediaPlayer : UnityEngine.MonoBehaviour
	{
	}
}
