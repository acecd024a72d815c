/*
 * Drives ZenvirixAndroidInApps through the main menu shop, a finished level, and string messages
 * sent to its GameObject, then checks coins, PlayerPrefs, dialogs and shop UI.
 * AndroidJavaObject.calls records each native call by name, and AndroidJavaObject.playerPays
 * decides whether a purchase is paid. Every test first runs Game.Start, and usually loads
 * MainMenu, so the Instance singletons exist before they are used. The assertions show coins
 * starting at 500 in each test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ZenvirixAndroidInAppsTests
{
	/// <summary>
	/// Read through Instance on every use, so code after a scene load still reaches the live
	/// object.
	/// </summary>
	static ZenvirixAndroidInApps InApps { get { return ZenvirixAndroidInApps.Instance; } }
	static LevelSelectControler Menu { get { return LevelSelectControler.Instance; } }

	/// <summary>
	/// Game.Start runs before the scene load, so the singletons exist when MainMenu opens.
	/// </summary>
	static void MainMenu()
	{
		Game.Start();
		Scenes.Load("MainMenu");
	}

	/// <summary>
	/// Reads the animator state of the dialog's first child; a shown dialog reports
	/// "PopUpArriving".
	/// </summary>
	static string DialogState()
	{
		return GameObject.Find("PopupDialog").transform.GetChild(0).GetComponent<Animator>().stateName;
	}

	[Fact]
	public void UnpaidPurchaseShowsPurchaseCanceled()
	{
		MainMenu();

		// playerPays is still unset here, so the purchase returns unpaid: the canceled dialog
		// opens and coins stay at 500.
		Menu.coins600Button.onClick.Invoke();

		Assert.Contains("BuyInApp(coins600)", AndroidJavaObject.calls);
		Assert.Equal("Purchase canceled!", InApps.dialogTitle.text);
		Assert.Equal("Your purchase has been canceled!", InApps.dialogMessage.text);
		Assert.Equal("PopUpArriving", DialogState());
		Assert.Equal(500, GlobalVariables.coins);

		// calls is cleared first so that Assert.Empty checks only this attempt: with canBuyInApp
		// false, BuyInApp shows a connection error and makes no native call.
		ZenvirixAndroidInApps.canBuyInApp = false;
		AndroidJavaObject.calls.Clear();
		InApps.BuyInApp("coins600");
		Assert.Equal("Connection error!", InApps.dialogTitle.text);
		Assert.Empty(AndroidJavaObject.calls);
	}

	[Fact]
	public void PaidCoinPackAddsItsCoins()
	{
		MainMenu();
		AndroidJavaObject.playerPays = true;
		GameObject coinsHolder = GameObject.Find("Shop/AnimationHolder/+CoinsHolder");

		Menu.coins1500Button.onClick.Invoke();

		// 500 plus the 1500 pack gives 2000, held in GlobalVariables, PlayerPrefs and the menu
		// label alike.
		Assert.Equal(2000, GlobalVariables.coins);
		Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("2000", Menu.coinsNumber.text);
		Assert.True(coinsHolder.activeSelf);
		Assert.Equal("+1500", Game.Text(coinsHolder, "AnimationHolder/TextNumber"));
		Assert.Equal("+Coins", coinsHolder.transform.GetChild(0).GetComponent<Animator>().stateName);
		Assert.True(SoundManager.Instance.addCoinsSound.isPlaying);
		Assert.Contains("FlurryInappBoughtEvent(coins1500)", AndroidJavaObject.calls);
		Assert.True(GlobalVariables.anyInappBought);
		Assert.Equal("jeste", PlayerPrefs.GetString("AnyInappBought"));
		Assert.False(GlobalVariables.removeAdsBought);
		// Running 2.6 seconds lets the +coins animation end and hide its holder.
		Engine.RunSeconds(2.6f);
		Assert.False(coinsHolder.activeSelf);

		// In a level the animation is the level's.
		Game.FinishLevel(0, 0, 1, 100);
		// After FinishLevel the 600 pack brings 2000 to 2600, and the +600 text appears under the
		// level's ScenePrefab canvas instead of the menu shop.
		InApps.BuyInApp("coins600");
		Assert.Equal(2600, GlobalVariables.coins);
		Assert.Equal("+600", Game.Text(GameObject.Find("ScenePrefab"), "Canvas/+CoinsHolder/AnimationHolder/TextNumber"));
	}

	[Fact]
	public void PaidRemoveAdsChangesTheMainMenuShopAndDropsTheWorldsNativeAd()
	{
		MainMenu();
		AndroidJavaObject.playerPays = true;
		Engine.RunFrames(1);
		Transform levels = GameObject.Find("LevelsScrollRects/World1ScrollRect/ScrollObjectHolder").transform;

		// This pack adds coins and also removes ads: 500 plus 2500 gives 3000, and RemoveAds is
		// stored as 17.
		Menu.coins2500RAButton.onClick.Invoke();

		Assert.Equal(3000, GlobalVariables.coins);
		Assert.Equal(17, PlayerPrefs.GetInt("RemoveAds"));
		Assert.True(GlobalVariables.removeAdsBought);
		Assert.False(Menu.removeAdsButton.interactable);
		Assert.False(Menu.removeAdsIconGameObject.activeSelf || Menu.restoreInappsHolder.activeSelf);
		Assert.True(Menu.removeAdsBoughtIconGameObject.activeSelf);
		Assert.False(Menu.coinsPack2PlusRemoveAdsHolder.activeSelf || Menu.coinsPack3PlusRemoveAdsHolder.activeSelf);
		Assert.True(Menu.coinsPack2Holder.activeSelf && Menu.coinsPack3Holder.activeSelf);
		// The world's native ad holder is removed, which leaves four scroll items.
		Assert.Null(levels.Find("NativeAdHolder"));
		Assert.Equal(4, levels.GetComponent<ScrollRectSnapController>().scrollItems.Count);
	}

	[Fact]
	public void PaidRemoveAdsChangesTheLevelShop()
	{
		Game.Start();
		AndroidJavaObject.playerPays = true;
		Game.FinishLevel(0, 0, 1, 100);
		Transform shop = LevelControler.Instance.shopPopup.transform;

		InApps.BuyInApp("remove_ads");

		// remove_ads on its own adds no coins, so the count stays at 500.
		Assert.Equal(500, GlobalVariables.coins);
		Assert.True(GlobalVariables.removeAdsBought);
		Assert.False(shop.Find("AnimationHolder/BuyRemoveAdsHolder/BuyRemoveAdsBtn").GetComponent<Button>().interactable);
		Assert.False(shop.Find("AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIcon").gameObject.activeSelf);
		Assert.True(shop.Find("AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIconBought").gameObject.activeSelf);
		Assert.False(shop.Find("AnimationHolder/RestoreInappsHolder").gameObject.activeSelf);
		Assert.False(LevelControler.Instance.coinsPack2PlusRemoveAdsHolder.activeSelf);
		Assert.True(LevelControler.Instance.coinsPack3Holder.activeSelf);
		Assert.Contains("FlurryInappBoughtEvent(remove_ads)", AndroidJavaObject.calls);
	}

	[Fact]
	public void FailedPurchaseCodes()
	{
		MainMenu();
		GameObject inApps = GameObject.Find("ZenvirixAndroidInApps");

		// Each result arrives as "product#code": -1 shows a connection problem and 7 shows a
		// cancel, and neither changes coins.
		inApps.SendMessage("InAppBought", "coins600#-1");
		Assert.Equal("Connection problem!", InApps.dialogTitle.text);
		inApps.SendMessage("InAppBought", "coins600#7");
		Assert.Equal("Purchase canceled!", InApps.dialogTitle.text);
		Assert.Equal(500, GlobalVariables.coins);
	}

	[Fact]
	public void PricesAndFlagsFromTheStore()
	{
		MainMenu();
		GameObject inApps = GameObject.Find("ZenvirixAndroidInApps");

		Assert.Equal("0.99 €", ZenvirixAndroidInApps.coins600Price);
		Assert.False(GlobalVariables.removeAdsBought);
		// Entries are split by "!" and each holds id, price and owned flag joined by "#". The true
		// flag on coins1500ads sets removeAdsBought and writes the RemoveAds pref.
		inApps.SendMessage("PriceForAllInApps", "coins2500#5$#false!coins1500ads#3$#true!remove_ads#2$#false");
		Assert.Equal("5$", ZenvirixAndroidInApps.coins2500Price);
		Assert.Equal("3$", ZenvirixAndroidInApps.coins1500Price);
		Assert.Equal("2$", ZenvirixAndroidInApps.removeAdsPrice);
		Assert.True(GlobalVariables.removeAdsBought);
		Assert.Equal(17, PlayerPrefs.GetInt("RemoveAds"));
		inApps.SendMessage("PriceInApp", "coins600#1$");
		Assert.Equal("1$", ZenvirixAndroidInApps.coins600Price);

		ZenvirixAndroidInApps.canBuyInApp = false;
		// A leading "0" leaves canBuyInApp false and a leading "1" sets it true.
		inApps.SendMessage("OnInAppLoad", "0#no");
		Assert.False(ZenvirixAndroidInApps.canBuyInApp);
		inApps.SendMessage("OnInAppLoad", "1#ok");
		Assert.True(ZenvirixAndroidInApps.canBuyInApp);
		Assert.True(ZenvirixAndroidInApps.internetOn);
		inApps.SendMessage("InternetConnectionOn", "no");
		Assert.False(ZenvirixAndroidInApps.internetOn);
	}

	[Fact]
	public void CoinButtonsSwitchCantBuyShowsItsTextsAndTheDialogIsFoundAfterALoad()
	{
		MainMenu();
		Button[] buttons = { Menu.coins600Button, Menu.coins1500Button, Menu.coins2500Button, Menu.coins1500RAButton, Menu.coins2500RAButton };

		// Both calls switch all five coin buttons together.
		InApps.DisableInappClicks();
		Assert.All(buttons, b => Assert.False(b.interactable));
		InApps.EnableInappClicks("");
		Assert.All(buttons, b => Assert.True(b.interactable));

		GameObject.Find("ZenvirixAndroidInApps").SendMessage("CantBuyPopUp");
		Assert.Equal("InApp Currently Not Available", InApps.dialogTitle.text);
		Assert.StartsWith("This InApp purchase is not available", InApps.dialogMessage.text);
		Assert.Equal("PopUpArriving", DialogState());

		// dialogTitle keeps the same Text across the LoadingScene load, then points to the level's
		// rate popup header after FinishLevel.
		Text menuTitle = InApps.dialogTitle;
		Scenes.Load("LoadingScene");
		Assert.Same(menuTitle, InApps.dialogTitle);
		Game.FinishLevel(0, 0, 1, 100);
		Assert.Same(GameObject.Find("PopupDialog/AnimationHolder/RatePopup/Header/TextLevel").GetComponent<Text>(), InApps.dialogTitle);
	}

	[Fact]
	public void RestoreAsksTheStoreWhichAnswersThatNothingWasBought()
	{
		MainMenu();
		// The cleared price comes back as "1.99 €" after the restore. The store reports nothing
		// bought, so no RemoveAds key is written.
		ZenvirixAndroidInApps.removeAdsPrice = "";

		InApps.RestoreInapps();

		Assert.Contains("RestoreInapps()", AndroidJavaObject.calls);
		Assert.Equal("1.99 €", ZenvirixAndroidInApps.removeAdsPrice);
		Assert.False(GlobalVariables.removeAdsBought);
		Assert.False(PlayerPrefs.HasKey("RemoveAds"));
	}
}
