// Stand-in for the UnityEngine.UI namespace: files import it but use none of its types, so one placeholder suffices.
namespace UnityEngine.UI
{
	internal static class Placeholder { }
}
