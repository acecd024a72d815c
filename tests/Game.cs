using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the host starts it, on a device with only the given saved preferences.
static class Game
{
	public static void Start(Action savedPreferences = null)
	{
		PlayerPrefs.DeleteAll();
		savedPreferences?.Invoke();
		AndroidJavaObject.calls.Clear();
		AndroidJavaObject.playerPays = false;
		AndroidJavaObject.bought.Clear();
		Application.openedURL = null;
		Debug.logger.logEnabled = true;
		Scenes.StartGame();
	}

	// The level's finish screen after it was played with these stars and points.
	public static GameplayManager FinishLevel(int world, int level, int stars, int points)
	{
		GlobalVariables.selectedWorld = world;
		GlobalVariables.selectedLevel = level;
		GlobalVariables.gameMode = GlobalVariables.levelTypes[world][level];
		GlobalVariables.levelStars[world][level] = stars;
		GlobalVariables.levelPoints[world][level] = points;
		Scenes.Load("Level");
		LevelControler.Instance.menuManager.ShowMenu(LevelControler.Instance.gameOverPanel);
		return LevelControler.Instance.GetComponent<GameplayManager>();
	}

	public static string Text(GameObject parent, string path)
	{
		return parent.transform.Find(path).GetComponent<Text>().text;
	}

	public static void Tap(GameObject button)
	{
		button.GetComponent<Button>().onClick.Invoke();
	}
}
