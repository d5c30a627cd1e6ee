using UnityEngine;

/// <summary>
/// Loads the game scene in the background and shows its progress on a sprite fill.
/// </summary>
public class demoAsync : MonoBehaviour
{

	public AsyncOperation asyncOperation;

	public MadLevelManager.MadSprite sprite;

	void Start()
	{
		// This function will tell Unity to load the level in the background
		asyncOperation = Application.LoadLevelAsync("City Driver 2_oldBuild");
	}

	void Update()
	{
		// progress stops at 0.9 until scene activation.
		this.sprite.fillValue = asyncOperation.progress;
	}
}
