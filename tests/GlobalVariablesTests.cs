/*
 * Checks how GlobalVariables starts: reading the game's balance data, creating or upgrading saved
 * progress in PlayerPrefs, unlocking worlds, and reading back in-app and story state. It also
 * covers messages from the Android side and analytics sent to it. Game.Start takes an optional
 * action that runs before startup to seed PlayerPrefs, so each test sets up a prior save and
 * asserts on the static fields and the rewritten keys.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GlobalVariablesTests
{
	[Fact]
	public void FirstStartReadsTheDataAndSavesTheStartingProgress()
	{
		Game.Start();

		Assert.Equal(new[] { 100, 200, 300, 400, 500 }, GlobalVariables.starValuesLevel1);
		Assert.Equal(new[] { 300, 600, 900, 1200, 1500 }, GlobalVariables.starValuesLevel5);
		Assert.Equal(10, GlobalVariables.basicPointsValue);
		Assert.Equal(20f, GlobalVariables.hintCountDownTime);
		Assert.Equal(30, GlobalVariables.hintCost);
		Assert.Equal(new[] { 50, 100, 150, 200, 250 }, GlobalVariables.fillStarPrices);
		Assert.Equal(new[] { 600, 1500, 2500 }, GlobalVariables.coinsInappValues);
		Assert.Equal(new[] { 6, 8, 10 }, GlobalVariables.hiddenObjectsByDifficulty);
		Assert.Equal("Emma", GlobalVariables.mainCharacterName);
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
		// In a fresh save only world 0's first level is open (0 stars); every other level is saved
		// with -1 stars as locked.
		Assert.Equal("0,0#0,-1#0,-1#0,-1", PlayerPrefs.GetString("StarsPoints_World0"));
		Assert.Equal("0,-1#0,-1#0,-1", PlayerPrefs.GetString("StarsPoints_World1"));
		Assert.Equal("0,0,0,0", PlayerPrefs.GetString("Difficulties_World0"));
		foreach (string key in new[] { "AlreadyRated", "NotificationsOn", "AlreadyLiked", "StoryLocations", "ChoiceXmls", "Conditions" })
			Assert.True(PlayerPrefs.HasKey(key), key);
		Assert.Equal(new List<string> { "3!4" }, GlobalVariables.possibleStoryLocationsFromXml);
		// World 0's level 2 is a story level with this XML at location 0.
		Assert.Equal("scene_0010.xml", GlobalVariables.storyLevelXmls[0][2]);
		Assert.Equal(0, GlobalVariables.levelLocations[0][2]);
	}

	[Fact]
	public void LaterStartReadsProgressAndOpensTheFirstLockedWorldWhoseRequirementIsMet()
	{
		// The story level's 4 stars (type 10) do not count: 2 + 1 meet world 2's requirement of 3.
		Game.Start(() =>
		{
			// Only world 0 is seeded, with 2 + 1 counted stars and 4 on the story level.
			PlayerPrefs.SetInt("Coins", 90);
			PlayerPrefs.SetString("StarsPoints_World0", "300,2#150,1#0,4#0,0");
			PlayerPrefs.SetString("StarsPoints_World1", "0,-1#0,-1#0,-1");
		});

		Assert.Equal(90, GlobalVariables.coins);
		// 2 + 1 = 3, since the story level's 4 stars are left out.
		Assert.Equal(3, GlobalVariables.totalPlayerStars);
		Assert.Equal(150, GlobalVariables.levelPoints[0][1]);
		// World 1 is opened on start, the unlock animation is flagged, and its saved first level
		// is rewritten from -1 to 0.
		Assert.Equal("1_1#0_1", GlobalVariables.worldLevelUnlock);
		Assert.True(GlobalVariables.playWorldUnlockedOnStart);
		Assert.Equal("0,0#0,-1#0,-1", PlayerPrefs.GetString("StarsPoints_World1"));

		// With level 1 at 0 stars only 2 count, below world 1's 3, so it stays locked and nothing
		// is unlocked or animated.
		Game.Start(() => PlayerPrefs.SetString("StarsPoints_World0", "300,2#0,0#0,4#0,0"));

		Assert.Equal(-1, GlobalVariables.levelStars[1][0]);
		Assert.Equal("", GlobalVariables.worldLevelUnlock);
		Assert.False(GlobalVariables.playWorldUnlockedOnStart);
	}

	[Fact]
	public void LevelsAddedToTheDataAreAppendedOpenOnlyAfterALevelWithThreeStars()
	{
		// The save holds 2 levels while the data has 4, so the missing ones are appended and their
		// difficulties padded with 0.
		Game.Start(() =>
		{
			PlayerPrefs.SetString("StarsPoints_World0", "0,0#300,3");
			PlayerPrefs.SetString("Difficulties_World0", "1,2");
		});

		// The first appended level opens with 0 stars because the last saved level has 3; the one
		// after it stays at -1.
		Assert.Equal("0,0#300,3#0,0#0,-1", PlayerPrefs.GetString("StarsPoints_World0"));
		Assert.Equal("1,2,0,0", PlayerPrefs.GetString("Difficulties_World0"));
		Assert.Equal(new List<int> { 0, 3, 0, -1 }, GlobalVariables.levelStars[0]);

		// Here the last saved level has 0 stars, so both appended levels stay locked even though
		// level 0 has 3.
		Game.Start(() => PlayerPrefs.SetString("StarsPoints_World0", "300,3#0,0"));

		Assert.Equal("300,3#0,0#0,-1#0,-1", PlayerPrefs.GetString("StarsPoints_World0"));
	}

	[Fact]
	public void InappsBoughtEarlierAreReadBack()
	{
		// A saved RemoveAds sets both flags and also writes the AnyInappBought key.
		Game.Start(() => PlayerPrefs.SetInt("RemoveAds", 17));

		Assert.True(GlobalVariables.removeAdsBought);
		Assert.True(GlobalVariables.anyInappBought);
		Assert.Equal("jeste", PlayerPrefs.GetString("AnyInappBought"));

		// The AnyInappBought key alone sets only anyInappBought; removeAdsBought needs RemoveAds.
		Game.Start(() => PlayerPrefs.SetString("AnyInappBought", "jeste"));

		Assert.False(GlobalVariables.removeAdsBought);
		Assert.True(GlobalVariables.anyInappBought);
	}

	[Fact]
	public void StoryProgressIsReadBackAndSaved()
	{
		// The conditions are taken from the saved choice XMLs and written to Conditions.
		Game.Start(() =>
		{
			PlayerPrefs.SetString("StoryLocations", "3,4");
			PlayerPrefs.SetString("ChoiceXmls", "scene_0010.xml,scene_0070b.xml");
		});

		Assert.Equal(new List<string> { "3", "4" }, GlobalVariables.storyLocations);
		Assert.Equal(new List<string> { "Jason" }, GlobalVariables.listOfConditions);
		Assert.Equal("Jason", PlayerPrefs.GetString("Conditions"));

		// Both save methods join their lists with commas, and SaveStoryConditions appends the new
		// conditions of the StoryManager created here.
		GlobalVariables.storyLocations.Add("5");
		GlobalVariables.choiceXmlNames.Add("scene_0080.xml");
		GlobalVariables.globalVariables.SaveStoryLocationsAndXmls();
		new GameObject("Story").AddComponent<StoryManager>().listOfNewConditions.Add("Ring");
		GlobalVariables.globalVariables.SaveStoryConditions();

		Assert.Equal("3,4,5", PlayerPrefs.GetString("StoryLocations"));
		Assert.Equal("scene_0010.xml,scene_0070b.xml,scene_0080.xml", PlayerPrefs.GetString("ChoiceXmls"));
		Assert.Equal("Jason,Ring", PlayerPrefs.GetString("Conditions"));

		// A new start reads the saved conditions back, now two of them.
		Scenes.StartGame();
		Assert.Equal(new List<string> { "Jason", "Ring" }, GlobalVariables.listOfConditions);

		// A different choice file leads to a different condition.
		Game.Start(() =>
		{
			PlayerPrefs.SetString("StoryLocations", "3");
			PlayerPrefs.SetString("ChoiceXmls", "scene_0070a.xml");
		});
		Assert.Equal(new List<string> { "Duncan" }, GlobalVariables.listOfConditions);
	}

	[Fact]
	public void SavedLevelProgressIsReadBackByTheNextStart()
	{
		// Level 1 of world 0 gets 210 points and 2 stars, and world 2's level 1 is opened.
		Game.Start();
		GlobalVariables.levelPoints[0][1] = 210;
		GlobalVariables.levelStars[0][1] = 2;
		GlobalVariables.levelStars[2][1] = 0;

		GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();

		// Saving rewrites every world; world 2's second entry changes from -1 to 0.
		Assert.Equal("0,0#210,2#0,-1#0,-1", PlayerPrefs.GetString("StarsPoints_World0"));
		Assert.Equal("0,-1#0,0", PlayerPrefs.GetString("StarsPoints_World2"));
		Scenes.StartGame();
		Assert.Equal(210, GlobalVariables.levelPoints[0][1]);
		Assert.Equal(2, GlobalVariables.totalPlayerStars);
	}

	[Fact]
	public void MessagesFromTheAndroidSideSetPlacementsStoreVersionAndLog()
	{
		// Startup has already read the placements and version code from the Android side.
		Game.Start();
		GameObject globalVariables = GameObject.Find("GlobalVariables");

		Assert.Equal("1234567890_1111", GlobalVariables.nativeAdPlacementID);
		Assert.Equal("1234567890_2222", GlobalVariables.pauseNativeAdPlacementID);
		Assert.Equal(200, GlobalVariables.gameVersionCode);
		// Only "true" sets isAmazon; any other value, including "amazon", clears it.
		globalVariables.SendMessage("SetAndroidStore", "true");
		Assert.True(GlobalVariables.isAmazon);
		globalVariables.SendMessage("SetAndroidStore", "false");
		Assert.False(GlobalVariables.isAmazon);
		globalVariables.SendMessage("SetAndroidStore", "true");
		globalVariables.SendMessage("SetAndroidStore", "amazon");
		Assert.False(GlobalVariables.isAmazon);
		// The full code passed in is reduced to 17 when stored.
		globalVariables.SendMessage("SetVersionCode", "10020017");
		Assert.Equal(17, GlobalVariables.gameVersionCode);
		// Turns Unity's logger off.
		globalVariables.SendMessage("DisableLog", "");
		Assert.False(Debug.logger.logEnabled);
	}

	[Fact]
	public void AnalyticsReachTheAndroidSideWithTheirTexts()
	{
		Game.Start();
		GlobalVariables globalVariables = GlobalVariables.globalVariables;

		// The texts are joined with #, a single text goes to FlurryEventEmpty, and the level event
		// adds the World and Level labels.
		globalVariables.FlurryEvent("Shop", "Opened", "Menu");
		globalVariables.FlurryEvent("Start");
		globalVariables.InappBoughtFlurryEvent("coins600");
		globalVariables.LevelUnlockedFlurryEvent("Unlocked", "2", "3");

		// The first three calls are the ones made on startup, before the test's own events.
		Assert.Equal(new[] { "SetApkVersionCodeNative()", "SetFacebookPlacementInUnity()", "CheckAndroidStore()", "FlurryEvent(Shop#Opened#Menu)",
			"FlurryEventEmpty(Start)", "FlurryInappBoughtEvent(coins600)", "LevelUnlockedFlurryEvent(Unlocked#World,2#Level,3)" }, AndroidJavaObject.calls);
	}
}
