// Stand-in for the publisher's cross-promotion SDK (MoreGames), with only the members CytarenSdk and
// UISdkInterstitial call. It shows nothing and opens nothing; textures are null, titles empty.
using UnityEngine;

public class MoreGames : MonoBehaviour
{
	public static MoreGames Instance;
	public Texture[] big_sprite = new Texture[3];

	void Awake()
	{
		Instance = this;
	}

	public void OpenMoreGames() { }
	public void CloseMoreGames() { }
	public void OpenQuitGame() { }
	public void CloseQuitGame() { }
	public void OpenMoreGamesFromQuit() { }
	public void ShowLocalAd() { }
	public void ClickSpecialUrl(int index) { }
	public Texture GetBannerIconTexture(int index) { return null; }
	public string GetBannerTitle(int index) { return ""; }
}
