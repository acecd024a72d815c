using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// The level's state that the finish screen works with.
public partial class GameplayManager
{
	public bool toLevelFinishedPanel;
	public MenuManager menuManager;
	public float stepSpeed = 1;
	// One analytics name per game mode.
	public string[] listOfGameplays = { "Regular", "TimeAttack", "Pictures", "Silhouettes", "Anagram", "Flashlight", "SceneParts", "FindTheDifference", "Mosaic", "Memory", "Story" };
	public int gameMode;
	private string[] difficultiesByLevels;
	public List<GameObject> ambientAndIdleSounds = new List<GameObject>();

	/// <summary>
	/// The price of the level's next star. With all five stars there is none, and a price of zero
	/// sends the player to the shop.
	/// </summary>
	private int starFillPrice
	{
		get
		{
			int stars = GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel];
			return stars < GlobalVariables.fillStarPrices.Length ? GlobalVariables.fillStarPrices[stars] : 0;
		}
	}

	void Awake()
	{
		gameMode = GlobalVariables.gameMode;
	}

	public void UnpauseGame()
	{
		Time.timeScale = 1;
		PlayAllAmbientAndIdleSounds();
	}

	/// <summary>
	/// Counts the stars of every level but the story levels (type 10), as GlobalVariables does at start.
	/// </summary>
	public void SetNewTotalNumberOfStars()
	{
		GlobalVariables.totalPlayerStars = 0;
		for (int z = 0; z < GlobalVariables.levelStars.Length; z++)
			for (int j = 0; j < GlobalVariables.levelStars[z].Count; j++)
				if (GlobalVariables.levelStars[z][j] > 0 && GlobalVariables.levelTypes[z][j] != 10)
					GlobalVariables.totalPlayerStars += GlobalVariables.levelStars[z][j];
	}

	IEnumerator ReplayLevelCoroutine()
	{
		GlobalVariables.playLoadingDepartAnimation = true;
		GlobalVariables.sceneToLoad = SceneManager.GetActiveScene().name;
		LevelControler.Instance.loadingHolder.SetActive(true);
		LevelControler.Instance.loadingHolder.transform.GetChild(0).GetComponent<Animator>().Play("LoadingTransitionArriving", 0, 0f);
		yield return new WaitForSeconds(1.1f);
		Application.LoadLevel("LoadingScene");
	}
}
