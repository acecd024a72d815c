/*
 * Runs one scripted session through the host engine. It starts the game as on a device and prints
 * the loaded progress and prices. It then scrolls the first world's level strip so its native ad
 * panel passes through view, taps the coins600 pack, sets a two-star result for level 1, taps fill
 * star and finally Continue or Home. Every step reads or taps objects that Scenes wires into the
 * loaded scene, and the frames run between steps let the scripts react, so the steps only work in
 * this order.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: runs the game as a player on a device would, and prints what its jobs did.
public static class Program
{
	public static void Main()
	{
		// Read before StartGame, because the game may save its prefs while starting and so create
		// the file.
		bool firstStart = !File.Exists(PlayerPrefs.path);
		Scenes.StartGame();
		Console.WriteLine((firstStart ? "First start" : "Later start") + ": coins " + GlobalVariables.coins + ", total stars " + GlobalVariables.totalPlayerStars
			+ ", version code " + GlobalVariables.gameVersionCode + ", " + (GlobalVariables.isAmazon ? "Amazon" : "Google Play") + " store, coins600 at " + ZenvirixAndroidInApps.coins600Price);
		for (int w = 0; w < GlobalVariables.levelStars.Length; w++)
			Console.WriteLine("  world " + (w + 1) + " (needs " + GlobalVariables.worldRequirements[w] + " stars): level stars " + string.Join(" ", GlobalVariables.levelStars[w]));
		if (GlobalVariables.playWorldUnlockedOnStart)
			Console.WriteLine("  a world opened on start: " + GlobalVariables.worldLevelUnlock);

		Scenes.Load("MainMenu");
		GameObject.Find("ZenvirixAndroidInApps").SendMessage("EnableInappClicks", "");
		Transform levels = GameObject.Find("LevelsScrollRects/World1ScrollRect/ScrollObjectHolder").transform;
		FacebookNativeAd panel = levels.Find("NativeAdHolder").GetComponent<FacebookNativeAd>();
		foreach (float x in new[] { 0f, -12f, -28f })
		{
			// The panel's world x is this x plus its local 4 × level count; with 5 levels, x -12
			// puts it at 8, outside the -6 to 6 strip.
			levels.position = new Vector3(x, 0);
			Engine.RunFrames(3);
			Console.WriteLine("Native ad panel at x " + panel.transform.position.x + " (view strip -6 to 6): "
				+ (panel.transform.GetChild(0).gameObject.activeSelf ? "ad \"" + panel.title.text + "\", \"" + panel.callToAction.text + "\", icon " + panel.iconImage.sprite.texture.name : "no ad shown"));
		}

		// Runs the listener that Scenes.Shop attached, BuyInApp("coins600") on the in-app purchase
		// script.
		LevelSelectControler.Instance.coins600Button.onClick.Invoke();
		Console.WriteLine("Coin pack coins600 tapped: the store answered \"" + ZenvirixAndroidInApps.Instance.dialogTitle.text + "\"; coins " + GlobalVariables.coins);

		// The first level was played to the end: its result, as the gameplay saves it.
		GlobalVariables.selectedWorld = 0;
		GlobalVariables.selectedLevel = 0;
		GlobalVariables.gameMode = GlobalVariables.levelTypes[0][0];
		// Raises a lower result to 2 stars with the points at index 1 of starValuesLevel1; a saved
		// 2 or more is kept as it is.
		if (GlobalVariables.levelStars[0][0] < 2)
		{
			GlobalVariables.levelStars[0][0] = 2;
			GlobalVariables.levelPoints[0][0] = GlobalVariables.starValuesLevel1[1];
		}
		Scenes.Load("Level");
		LevelControler level = LevelControler.Instance;
		level.menuManager.ShowMenu(level.gameOverPanel);
		Console.WriteLine("Level 1 finished with " + GlobalVariables.levelStars[0][0] + " stars; fill star tapped with " + GlobalVariables.coins + " coins");
		level.fillStarButton.onClick.Invoke();
		// 3 seconds is 180 frames of 1/60, time for the fill star's coroutines and invokes to
		// finish.
		Engine.RunSeconds(3);
		if (level.shopPopup.activeSelf)
			Console.WriteLine("  too few coins: the shop opened");
		else
			Console.WriteLine("  shown \"" + level.minusCoinsHolder.transform.Find("AnimationHolder/TextNumber").GetComponent<Text>().text + "\", coins " + GlobalVariables.coins
				+ ", stars " + GlobalVariables.levelStars[0][0] + ", level 2 stars " + GlobalVariables.levelStars[0][1] + ", unlock \"" + GlobalVariables.worldLevelUnlock + "\", Continue shown " + level.finishContinueButton.activeSelf);

		bool continued = level.finishContinueButton.activeSelf;
		(continued ? level.finishContinueButton : level.finishHomeButton).GetComponent<Button>().onClick.Invoke();
		// 72 frames; a scene load that the tap asks for runs at the end of a frame, so the active
		// scene printed next is the new one.
		Engine.RunSeconds(1.2f);
		Console.WriteLine((continued ? "Continue tapped: world " + (GlobalVariables.selectedWorld + 1) + " level " + (GlobalVariables.selectedLevel + 1) + ", game mode " + GlobalVariables.gameMode
			+ ", location " + GlobalVariables.locationIndex : "Home tapped") + "; " + SceneManager.GetActiveScene().name + " opened to load " + GlobalVariables.sceneToLoad);
		Console.WriteLine("The Android side was called: " + string.Join("; ", AndroidJavaObject.calls));
	}
}
