/*
 * Drives the finish screen and helpers of a level's GameplayManager: filling a star for coins, the
 * shop, double coins, mapping objects to the canvas, difficulty, ambient sounds and leaving or
 * continuing the level. Game.FinishLevel(world, level, stars, points) returns the manager of a
 * finished level, and each test presses buttons or calls methods on it. It then checks coins,
 * saved strings in PlayerPrefs, animator states and the scene loaded afterwards. Analytics and ad
 * requests are checked through the calls recorded by AndroidJavaObject and ZenvirixCMS.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayManagerTests
{
	/// <summary>
	/// Shortcut to the LevelControler singleton, which holds the finish screen's buttons, panels
	/// and texts.
	/// </summary>
	static LevelControler Level { get { return LevelControler.Instance; } }

	[Fact]
	public void FillStarWithoutInappsStartsAtOnce()
	{
		Game.Start();
		Game.FinishLevel(0, 0, 1, 120);
		// Turned off after the level is finished, yet the fill still starts at once: after two
		// seconds the button is disabled and departing, and level 0 rises from 1 star to 2.
		GlobalVariables.hasInapps = false;

		Level.fillStarButton.onClick.Invoke();
		Engine.RunSeconds(2);

		Assert.False(Level.fillStarButton.enabled);
		Assert.Equal("FillStarButtonDepart", Level.fillStarInterfaceHolder.GetComponent<Animator>().stateName);
		Assert.Equal(2, GlobalVariables.levelStars[0][0]);
	}

	[Fact]
	public void FillStarTakesThePriceAndFillsTheThirdStarThatOpensTheNextLevelAndWorld()
	{
		Game.Start();
		// Stopped first so that isPlaying at the end proves the fill played the star sound again.
		SoundManager.Instance.winStarSound.Stop();
		Game.FinishLevel(0, 0, 2, 210);

		// The price is indexed by the stars already held: with 2 stars it is fillStarPrices[2] =
		// 150, so the starting 500 coins become 350, both in memory and in PlayerPrefs.
		Level.fillStarButton.onClick.Invoke();
		Engine.RunSeconds(3);

		Assert.Equal(350, GlobalVariables.coins);
		Assert.Equal(350, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("-150", Game.Text(Level.minusCoinsHolder, "AnimationHolder/TextNumber"));
		// Each level is saved as "points,stars" with -1 stars marking a locked level: level 0 now
		// holds 300 points and 3 stars, and level 1 and world 1's first level are opened with 0.
		Assert.Equal("300,3#0,0#0,-1#0,-1", PlayerPrefs.GetString("StarsPoints_World0"));
		Assert.Equal("0,0#0,-1#0,-1", PlayerPrefs.GetString("StarsPoints_World1"));
		Assert.Equal("1_1#0_1", GlobalVariables.worldLevelUnlock);
		// 3 of 5 stars; the next star needs 400 points, so 400 - 300 leaves 100.
		Assert.Equal("3/5", Level.gameOverStarsCollectedText.text);
		Assert.Equal("100", Level.pointsLeftForNextStar.text);
		Assert.Contains("FlurryEvent(FillStarEvents#StarFilled#3)", AndroidJavaObject.calls);
		Assert.Contains("FlurryEvent(FillStarEvents#Gameplay#Regular)", AndroidJavaObject.calls);
		Assert.Equal(1, Level.levelFinishedStars[2].fillAmount);
		Assert.True(Level.levelStarFinishParticles[2].activeSelf);
		Assert.True(SoundManager.Instance.winStarSound.isPlaying);
		Assert.True(Level.finishContinueButton.activeSelf && Level.finishHomeButton.activeSelf && Level.finishReplayButton.activeSelf);
		Assert.Equal("FinishPopupContinueButtonArriving", Level.finishContinueButton.GetComponent<Animator>().stateName);
	}

	[Fact]
	public void FillStarRulesByStarCountAndDifficulty()
	{
		// The third star opens the next level; the next locked world (needs 8) stays locked.
		Game.Start(() => PlayerPrefs.SetString("StarsPoints_World1", "0,0#0,-1#0,-1"));
		// World 1's first level is already open in this save, so only world 0's next level is
		// reported as unlocked; world 2's first level stays at -1.
		Game.FinishLevel(0, 0, 2, 210);
		Level.fillStarButton.onClick.Invoke();
		Engine.RunSeconds(3);
		Assert.Equal("0_0#1_1", GlobalVariables.worldLevelUnlock);
		Assert.Equal(-1, GlobalVariables.levelStars[2][0]);

		// The first star of a level of difficulty 1 fills to that table's first value.
		Game.FinishLevel(0, 1, 0, 40);
		// 40 points at 0 stars fill to 150, which leaves 150 to the next star as shown.
		Level.fillStarButton.onClick.Invoke();
		Engine.RunSeconds(3);
		Assert.Equal(150, GlobalVariables.levelPoints[0][1]);
		Assert.Equal("150", Level.pointsLeftForNextStar.text);
		Assert.Equal(1, Level.levelFinishedStars[0].fillAmount);

		// The fifth star shows the all-stars holder.
		GlobalVariables.coins = 1000;
		// With 4 stars the price is fillStarPrices[4] = 250, so 1000 becomes 750, and the points
		// reach the last table value of 500.
		Game.FinishLevel(0, 0, 4, 420);
		Level.fillStarButton.onClick.Invoke();
		Engine.RunSeconds(3);
		Assert.Equal(750, GlobalVariables.coins);
		Assert.True(Level.allStarsCollectedHolder.activeSelf);
		Assert.False(Level.pointsToNextStarHolder.activeSelf);
		Assert.Equal(500, GlobalVariables.levelPoints[0][0]);

		// With all five stars there is no price, and the shop opens.
		Level.fillStarButton.onClick.Invoke();
		Assert.True(Level.shopPopup.activeSelf);
		Assert.Equal(750, GlobalVariables.coins);
	}

	[Fact]
	public void FillStarWithTooFewCoinsOpensTheShopAndClosingItReturns()
	{
		// With 100 coins the price of 150 cannot be paid, so the tap opens the shop and level 0
		// keeps its 2 stars.
		Game.Start();
		GameplayManager gameplay = Game.FinishLevel(0, 0, 2, 210);
		GlobalVariables.coins = 100;

		Level.fillStarButton.onClick.Invoke();
		Assert.True(Level.shopPopup.activeSelf);
		Assert.Equal(2, GlobalVariables.levelStars[0][0]);
		// The finish panel is closed before the shop's close, and CloseShopLevelScene shows it
		// again.
		Level.menuManager.CloseMenu(Level.gameOverPanel);
		gameplay.CloseShopLevelScene();
		Assert.False(Level.shopPopup.activeSelf);
		Assert.True(Level.gameOverPanel.activeSelf);

		// Opened during play, the shop's close resumes play.
		gameplay = Game.FinishLevel(0, 0, 2, 210);
		// A time scale of 0 stands for paused play; closing the shop sets it back to 1 and
		// schedules the ambient sounds again.
		Time.timeScale = 0;
		Level.menuManager.ShowMenu(Level.shopPopup);
		gameplay.CloseShopLevelScene();
		Assert.Equal(1, Time.timeScale);
		Assert.False(Level.shopPopup.activeSelf);
		Assert.True(gameplay.ambientAndIdleSounds[0].GetComponent<ObjectSound>().IsInvoking("PlayAudioSound"));
	}

	[Fact]
	public void DoubleCoinsAsksForTheRewardedVideo()
	{
		Game.Start();
		// The button only asks the CMS for the rewarded video; the coins are not doubled by the
		// click itself.
		Game.FinishLevel(0, 0, 2, 210).DoubleCoinsButtonClicked();

		Assert.Equal(new[] { "video reward 9" }, ZenvirixCMS.Instance.requests);
	}

	[Fact]
	public void ObjectPositionsMapOntoTheCanvasByGameMode()
	{
		// Camera: height 10, width 10 * 1280 / 720; canvas 1280 x 720.
		Game.Start();
		GameplayManager gameplay = Game.FinishLevel(0, 0, 1, 100);
		GameObject marker = new GameObject("Marker"), miss = new GameObject("ObjectMissHolder");

		// Default mapping is linear: y 2.5 is half of the camera's half-height of 5, and half of
		// the canvas's half-height of 360 gives 180; x 0 stays 0.
		gameplay.SetObjectPositionToCanvasPosition(marker, new Vector3(0, 2.5f, 0));
		Assert.Equal(new Vector2(0, 180), marker.GetComponent<RectTransform>().anchoredPosition);
		// In mode 7 the same world point lands 320 to the left, a quarter of the canvas's 1280
		// width.
		gameplay.gameMode = 7;
		gameplay.SetObjectPositionToCanvasPosition(marker, new Vector3(0, 2.5f, 0));
		Assert.Equal(new Vector2(-320, 180), marker.GetComponent<RectTransform>().anchoredPosition);
		// In mode 6 the input is taken as screen pixels: (640, 540) minus the canvas centre (640,
		// 360) gives (0, 180).
		gameplay.gameMode = 6;
		gameplay.SetObjectPositionToCanvasPosition(marker, new Vector3(640, 540, 0));
		Assert.Equal(new Vector2(0, 180), marker.GetComponent<RectTransform>().anchoredPosition);
		// An object named ObjectMissHolder keeps the world mapping even in mode 6, so (0, 2.5)
		// again gives (0, 180).
		gameplay.SetObjectPositionToCanvasPosition(miss, new Vector3(0, 2.5f, 0));
		Assert.Equal(new Vector2(0, 180), miss.GetComponent<RectTransform>().anchoredPosition);
	}

	[Fact]
	public void DifficultyGivesTheHiddenObjectsAndRisesToTwo()
	{
		// Saved difficulties are 0, 2 and 1 for levels 0 to 2, and the table gives 6, 8 and 10
		// hidden objects for difficulties 0 to 2.
		Game.Start(() => PlayerPrefs.SetString("Difficulties_World0", "0,2,1,0"));
		GameplayManager gameplay = Game.FinishLevel(0, 1, 1, 150);

		// Level 1 has difficulty 2, so 10; mode 7 takes 2 fewer, giving 8, then 4 for level 0 and
		// 6 for level 2.
		Assert.Equal(10, gameplay.GetNumberOfHiddenObjects());
		gameplay.gameMode = 7;
		Assert.Equal(8, gameplay.GetNumberOfHiddenObjects());
		GlobalVariables.selectedLevel = 0;
		Assert.Equal(4, gameplay.GetNumberOfHiddenObjects());
		GlobalVariables.selectedLevel = 2;
		Assert.Equal(6, gameplay.GetNumberOfHiddenObjects());

		// Read for the selected level, now 2, whose saved difficulty is 1.
		Assert.Equal(1, gameplay.GetDifficultyIndex());
		// Raises the selected level's difficulty by one, from 1 to 2, and the second call shows
		// that 2 is the cap.
		gameplay.SetPrefsForDifficultiesForSelectedWorld();
		Assert.Equal("0,2,2,0", PlayerPrefs.GetString("Difficulties_World0"));
		gameplay.SetPrefsForDifficultiesForSelectedWorld();
		Assert.Equal("0,2,2,0", PlayerPrefs.GetString("Difficulties_World0"));
	}

	[Fact]
	public void AmbientAndIdleSoundsStopAndStartAgain()
	{
		Game.Start();
		GameplayManager gameplay = Game.FinishLevel(0, 0, 1, 100);
		// Playing starts after a delay of up to about five seconds, and after a stop the source
		// stays silent for the whole ten seconds.
		AudioSource sound = gameplay.ambientAndIdleSounds[1].GetComponent<AudioSource>();

		gameplay.PlayAllAmbientAndIdleSounds();
		Engine.RunSeconds(5.1f);
		Assert.True(sound.isPlaying);
		gameplay.StopAllAmbientAndIdleSounds();
		Engine.RunSeconds(10);
		Assert.False(sound.isPlaying);
		gameplay.PlayAllAmbientAndIdleSounds();
		Engine.RunSeconds(5.1f);
		Assert.True(sound.isPlaying);
	}

	[Fact]
	public void BackToMainMenuHidesThePauseAdAsksForTheInterstitialAndLoadsTheMenu()
	{
		Game.Start();
		// Started here so that the check below proves going home stops the gameplay music.
		SoundManager.Instance.gameplayMusic.Play();
		Game.FinishLevel(0, 0, 3, 300);
		Transform pauseAd = Level.pausePanel.transform.Find("PauseNativeAdHolder");

		Game.Tap(Level.finishHomeButton);
		// The first tap disables all three finish buttons, so the second tap adds no second
		// interstitial request.
		Game.Tap(Level.finishHomeButton);

		Assert.False(Level.finishHomeButton.GetComponent<Button>().enabled || Level.finishReplayButton.GetComponent<Button>().enabled || Level.finishContinueButton.GetComponent<Button>().enabled);
		Assert.True(SoundManager.Instance.buttonClickSound.isPlaying);
		Assert.False(SoundManager.Instance.gameplayMusic.isPlaying);
		// Going home switches the pause panel's ad to view 2.
		Assert.True(pauseAd.GetChild(2).gameObject.activeSelf);
		Assert.Equal(new[] { "interstitial 1" }, ZenvirixCMS.Instance.requests);
		// The scene changes only after a delay between 1 and 1.2 seconds, and goes through
		// LoadingScene with the main menu as target.
		Engine.RunSeconds(1);
		Assert.Equal("Level", SceneManager.GetActiveScene().name);
		Engine.RunSeconds(0.2f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("MainMenu", GlobalVariables.sceneToLoad);
		Assert.True(GlobalVariables.playLoadingDepartAnimation);
	}

	[Fact]
	public void BackToMainMenuRemovesThePauseAdAfterRemoveAdsAndSkipsTheInterstitialOnAmazon()
	{
		// With RemoveAds saved the pause ad holder is deactivated, and the "true" store message
		// sets isAmazon, so no interstitial is requested.
		Game.Start(() => PlayerPrefs.SetInt("RemoveAds", 17));
		GameObject.Find("GlobalVariables").SendMessage("SetAndroidStore", "true");
		Game.FinishLevel(0, 0, 3, 300);

		Game.Tap(Level.finishHomeButton);

		Assert.False(Level.pausePanel.transform.Find("PauseNativeAdHolder").gameObject.activeSelf);
		Assert.Empty(ZenvirixCMS.Instance.requests);
	}

	[Fact]
	public void ReplayLevelLoadsTheLevelAgain()
	{
		Game.Start();
		Game.FinishLevel(0, 0, 3, 300);

		// Replay requests the interstitial and loads the level scene again through LoadingScene.
		Game.Tap(Level.finishReplayButton);
		Engine.RunSeconds(1.2f);

		Assert.Equal(new[] { "interstitial 1" }, ZenvirixCMS.Instance.requests);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("Level", GlobalVariables.sceneToLoad);
	}

	[Fact]
	public void ContinueToNextLevelChoosesTheNextPlayableLevel()
	{
		// The locked story level is skipped.
		Game.Start();
		// Level 2 is a locked story level by default (stars -1), so continuing from level 1 goes
		// to level 3 in mode 6 at location 3, and nothing new is unlocked.
		Game.FinishLevel(0, 1, 3, 450).ContinueToNextLevel();
		Engine.RunSeconds(1.2f);
		Assert.Equal(3, GlobalVariables.selectedLevel);
		Assert.Equal(6, GlobalVariables.gameMode);
		Assert.Equal(3, GlobalVariables.locationIndex);
		Assert.Equal("", GlobalVariables.worldLevelUnlock);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("Level", GlobalVariables.sceneToLoad);
	}

	[Fact]
	public void ContinueToNextLevelRules()
	{
		// An open story level is played in the last story location.
		Game.Start(() =>
		{
			PlayerPrefs.SetString("StoryLocations", "3,4");
			PlayerPrefs.SetString("ChoiceXmls", "scene_0010.xml,scene_0020.xml");
		});
		// Stars of 0 open the story level, so it is played in mode 10 at location 4, the last
		// saved story location.
		GlobalVariables.levelStars[0][2] = 0;
		Game.FinishLevel(0, 1, 3, 450).ContinueToNextLevel();
		Assert.Equal(10, GlobalVariables.gameMode);
		Assert.Equal(4, GlobalVariables.locationIndex);

		// Entering world 2 shows the rate popup once.
		GameplayManager gameplay = Game.FinishLevel(0, 3, 3, 750);
		// Level 3 is world 0's last level, so continuing moves to world 1 and shows the rate popup
		// instead of loading, and the popup writes Rate2.
		gameplay.ContinueToNextLevel();
		Assert.Equal(1, GlobalVariables.selectedWorld);
		Assert.Equal("PopUpArriving", Level.ratePopup.transform.GetChild(0).GetComponent<Animator>().stateName);
		Assert.Equal(27, PlayerPrefs.GetInt("Rate2"));
		Assert.False(Level.loadingHolder.activeSelf);
		Level.menuManager.CloseMenu(Level.ratePopup);
		// Continuing again from the same level no longer shows the popup and goes straight to
		// loading.
		GlobalVariables.selectedWorld = 0;
		GlobalVariables.selectedLevel = 3;
		gameplay.ContinueToNextLevel();
		Assert.False(Level.ratePopup.activeSelf);
		Assert.True(Level.loadingHolder.activeSelf);

		// A location from an asset bundle goes through the asset bundle manager.
		Game.FinishLevel(1, 1, 3, 750).ContinueToNextLevel();
		// World 1's next level lives in an asset bundle, so one frame later location 21 and bundle
		// 1 are set and LoadingScene is loaded with the level as target.
		Engine.RunFrames(1);
		Assert.Equal(21, GlobalVariables.locationIndex);
		Assert.Equal(1, GlobalVariables.assetBundleToDownloadIndex);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("Level", GlobalVariables.sceneToLoad);
	}
}
