/*
 * Exercises the native ad panel through its three child views: view 0 holds the loaded ad, view 1
 * the cross-promotion, and view 2 is what shows when neither is on display. MainMenuPanel starts
 * the game and finds the panel inside the first world's level holder. Scroll moves that holder,
 * and the panel reacts to its new x within the two frames that follow. The tests assert on the
 * panel's public fields, such as nativeAdLoadedOnce and adChoicesOpened, next to the views' active
 * flags.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacebookNativeAdTests
{
	// The main menu's first world: its levels' holder and the native ad panel after the levels, at x 16.
	static FacebookNativeAd MainMenuPanel(out Transform levels)
	{
		Game.Start();
		Scenes.Load("MainMenu");
		levels = GameObject.Find("LevelsScrollRects/World1ScrollRect/ScrollObjectHolder").transform;
		return levels.Find("NativeAdHolder").GetComponent<FacebookNativeAd>();
	}

	/// <summary>
	/// Reads activeSelf only, so a view counts as shown even under an inactive parent; the last
	/// test checks activeInHierarchy instead for that reason.
	/// </summary>
	static bool Shown(FacebookNativeAd panel, int view)
	{
		return panel.transform.GetChild(view).gameObject.activeSelf;
	}

	/// <summary>
	/// Two frames are run after the move because every visibility assertion in this file is made
	/// only once the panel has had those frames to react.
	/// </summary>
	static void Scroll(Transform levels, float x)
	{
		levels.position = new Vector3(x, 0);
		Engine.RunFrames(2);
	}

	[Fact]
	public void PanelLoadsInTheViewStripHidesOutsideAndLoadsAgainWhenBack()
	{
		FacebookNativeAd panel = MainMenuPanel(out Transform levels);
		// At the scene's starting position the panel lies outside the loading strip, so nothing
		// has loaded and the ad view stays off.
		Engine.RunFrames(2);
		Assert.False(panel.nativeAdLoadedOnce);
		Assert.False(Shown(panel, 0));

		// At x -12 the panel is in the strip, so it loads with the main menu placement set at
		// startup; the title carries that placement, "1234567890_1111".
		Scroll(levels, -12);
		Assert.True(Shown(panel, 0));
		Assert.False(Shown(panel, 1) || Shown(panel, 2));
		Assert.Equal("Ad 1234567890_1111", panel.title.text);
		Assert.Equal("Learn more", panel.callToAction.text);
		Assert.EndsWith("icon.png", panel.iconImage.sprite.texture.name);
		Assert.EndsWith("cover.png", panel.coverImage.sprite.texture.name);
		Assert.EndsWith("adchoices.png", panel.adChoiceIcon.sprite.texture.name);

		// At x -28 the panel has left the strip on the other side: the ad view hides, view 2 shows
		// and nativeAdLoadedOnce is cleared, which is what allows the reload at -12 below.
		Scroll(levels, -28);
		Assert.False(Shown(panel, 0));
		Assert.True(Shown(panel, 2));
		Assert.False(panel.nativeAdLoadedOnce);

		// Loaded twice, one tap on the AdChoices icon still only opens it.
		Scroll(levels, -12);
		Assert.True(Shown(panel, 0));
		panel.adChoiceIcon.GetComponent<Button>().onClick.Invoke();
		Assert.True(panel.adChoicesOpened);
		Assert.Null(Application.openedURL);
	}

	[Fact]
	public void PanelWithoutAPlacementIdOrWithAFailedLoadShowsTheCrossPromotion()
	{
		FacebookNativeAd panel = MainMenuPanel(out Transform levels);

		// A null, empty or short placement makes LoadAd fall straight back to the cross-promotion,
		// and none of the three counts as a missing connection.
		foreach (string placementId in new[] { null, "", "1234" })
		{
			GlobalVariables.nativeAdPlacementID = placementId;
			panel.LoadAd();
			Assert.True(Shown(panel, 1));
			Assert.False(Shown(panel, 0) || Shown(panel, 2));
			Assert.True(LevelSelectManager.levelSelectManager.isInternetAvailable);
		}
		Assert.Equal("Word Garden", panel.title.text);
		Assert.Equal("Install", panel.callToAction.text);
		Assert.Same(CrossPromotion.Instance.crossPromotionData[0].appIcon, panel.iconImage.sprite.texture);

		// A longer placement that then fails to load also ends on view 1, but here
		// nativeAdLoadedOnce stays set and the level select manager is told the internet is
		// unavailable.
		GlobalVariables.nativeAdPlacementID = "not a placement";
		Scroll(levels, -12);
		Assert.True(panel.nativeAdLoadedOnce);
		Assert.True(Shown(panel, 1));
		Assert.False(Shown(panel, 0));
		Assert.False(LevelSelectManager.levelSelectManager.isInternetAvailable);
	}

	[Fact]
	public void PausePanelLoadsWithItsPlacementAfterTheDelayAndAnInvokedLoadCanBeCancelled()
	{
		Game.Start();
		Game.FinishLevel(0, 0, 1, 100);
		LevelControler.Instance.pausePanel.SetActive(true);
		FacebookNativeAd panel = LevelControler.Instance.pausePanel.transform.Find("PauseNativeAdHolder").GetComponent<FacebookNativeAd>();

		// The pending Invoke of LoadAd at 0.5 s is cancelled, so only the one-second delayed load
		// fires: the ad is still off at 0.9 s and on at 1.1 s, using the pause placement.
		panel.Invoke("LoadAd", 0.5f);
		panel.CancelLoading();
		panel.LoadAdWithDelay(1);
		Engine.RunSeconds(0.9f);
		Assert.False(Shown(panel, 0));
		Engine.RunSeconds(0.2f);
		Assert.True(Shown(panel, 0));
		Assert.Equal("Ad 1234567890_2222", panel.title.text);

		// With the pause placement "42", LoadAd leaves all three views off, unlike the main menu
		// panel's fallback to view 1 above.
		GlobalVariables.pauseNativeAdPlacementID = "42";
		panel.LoadAd();
		Assert.False(Shown(panel, 0) || Shown(panel, 1) || Shown(panel, 2));
	}

	[Fact]
	public void AdChoicesOpensOnATapOpensItsLinkOnTheNextAndCollapses()
	{
		FacebookNativeAd panel = MainMenuPanel(out Transform levels);
		Scroll(levels, -12);
		// The AdChoices Animator sits two levels above the icon's Image, not on the icon itself.
		Animator adChoices = panel.adChoiceIcon.transform.parent.parent.GetComponent<Animator>();
		Button icon = panel.adChoiceIcon.GetComponent<Button>();

		// The first tap only plays the opening state; the second opens the ad's AdChoices link;
		// about three seconds later the panel collapses and clears adChoicesOpened by itself.
		icon.onClick.Invoke();
		Assert.Equal("ShowAdChoices", adChoices.stateName);
		icon.onClick.Invoke();
		Assert.Equal("https://ads.invalid/1234567890_1111/adchoices", Application.openedURL);
		Engine.RunSeconds(3.1f);
		Assert.Equal("HideAdChoices", adChoices.stateName);
		Assert.False(panel.adChoicesOpened);

		// Loading again while AdChoices is open snaps the animator to normalizedTime 1 and clears
		// the flag; the collapse timer then leaves it at 1.
		icon.onClick.Invoke();
		panel.LoadAd();
		Assert.Equal(1, adChoices.normalizedTime);
		Assert.False(panel.adChoicesOpened);
		Engine.RunSeconds(3.1f);
		Assert.Equal(1, adChoices.normalizedTime);
	}

	[Fact]
	public void CrossPromotionIsTakenOnEnableInThePlayersLanguage()
	{
		FacebookNativeAd panel = MainMenuPanel(out Transform levels);
		Assert.Equal("Word Garden", panel.zenvirixAdTitle.text);

		// The cross-promotion texts are read in OnEnable, so cycling the object under language 1
		// fixes language 1's title, and going back to 0 afterwards leaves it unchanged.
		LanguageManager.selectedLanguage = 1;
		panel.gameObject.SetActive(false);
		panel.gameObject.SetActive(true);
		LanguageManager.selectedLanguage = 0;
		panel.GoToMarket();

		Assert.Equal("Wortgarten", panel.zenvirixAdTitle.text);
		Assert.Same(CrossPromotion.Instance.crossPromotionData[0].appIcon, panel.zenvirixAdIcon.texture);
		Assert.Equal("market://details?id=com.Company.WordGarden", Application.openedURL);
	}

	[Fact]
	public void HidingRemovingAndDisablingThePanel()
	{
		FacebookNativeAd panel = MainMenuPanel(out Transform levels);
		Scroll(levels, -12);

		// HideBothAds greys both icons to 0.7, drops the ad's icon sprite and leaves only view 2
		// active.
		panel.HideBothAds();
		Assert.Equal(new Color(.7f, .7f, .7f, 1), panel.iconImage.color);
		Assert.Equal(new Color(.7f, .7f, .7f, 1), panel.zenvirixAdIcon.color);
		Assert.Null(panel.iconImage.sprite);
		Assert.True(Shown(panel, 2));
		Assert.False(Shown(panel, 0) || Shown(panel, 1));

		// Disabling clears nativeAdLoadedOnce, so enabling again inside the strip reloads within
		// two frames and restores the white icon colour.
		panel.gameObject.SetActive(false);
		Assert.False(panel.nativeAdLoadedOnce);
		panel.gameObject.SetActive(true);
		Engine.RunFrames(2);
		Assert.True(Shown(panel, 0));
		Assert.Equal(Color.white, panel.iconImage.color);

		// RemoveAdCompletly deactivates the panel object itself, so all three views are inactive
		// in the hierarchy whatever their own flags say.
		panel.RemoveAdCompletly();
		Assert.False(panel.gameObject.activeSelf);
		for (int view = 0; view < 3; view++)
			Assert.False(panel.transform.GetChild(view).gameObject.activeInHierarchy);
	}
}
