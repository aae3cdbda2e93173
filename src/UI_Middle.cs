using UnityEngine;

/// <summary>
/// Driver of the loading scene (build index 0): fills the bar up to LOAD_PROGRESS, then loads
/// AppLoadWithMessage.toLevel, whose own bar continues from GunshipGameData.progress.
/// </summary>
public class UI_Middle : MonoBehaviour {
	public static int maxSpriteWidth;
	public const int LOAD_PROGRESS = 30;
	public const int PROGRESS_STEP = 5;

	public UISprite progressSprite;

	void Awake()
	{
		// The bar is authored at full width; that width is what every later bar fills.
		maxSpriteWidth = this.progressSprite.width;
		GunshipGameData.startLoadingTime = Time.realtimeSinceStartup;
		this.progressSprite.width = (int)(GunshipGameData.progress / 100f * maxSpriteWidth);
	}

	void Update()
	{
		if (GunshipGameData.progress < LOAD_PROGRESS)
		{
			GunshipGameData.progress += PROGRESS_STEP;
			this.progressSprite.width = (int)(GunshipGameData.progress / 100f * maxSpriteWidth);
			if (GunshipGameData.progress >= LOAD_PROGRESS)
			{
				Application.LoadLevel(AppLoadWithMessage.toLevel);
			}
		}
	}
}
