/*
 * Bridges the game to an Android in-app purchase layer: buy and restore requests go out through
 * the current Unity player activity, and results come back as '#'-separated strings to
 * single-string callback methods. Those callbacks update shared static state (prices, canBuyInApp,
 * internetOn) and GlobalVariables, save coins and ad removal through PlayerPrefs, and adjust
 * whichever shop UI the active scene holds. One instance survives scene loads and rebinds the
 * popup dialog after each load. A failed purchase or a blocked BuyInApp writes into that dialog,
 * so it must be bound first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;


public class ZenvirixAndroidInApps : MonoBehaviour 
{
	/// <summary>
	/// Set by Awake; the Instance getter only searches the scene while this is still null.
	/// </summary>
	private static ZenvirixAndroidInApps instance;
	/// <summary>
	/// Gate checked by BuyInApp. Awake sets it true and OnInAppLoad only ever sets it true, so
	/// nothing shown here clears it.
	/// </summary>
	public static bool canBuyInApp;
	public GameObject dialogPopup;
	public Text dialogMessage, dialogTitle;
	/// <summary>
	/// Written only by InternetConnectionOn; Awake resets it to false until the first status
	/// message arrives.
	/// </summary>
	public static bool internetOn;


	//make this a singleton
	public static ZenvirixAndroidInApps Instance{
		get {
			if (instance == null) {
				// FindObjectOfType returns null when no active instance is loaded, and the getter
				// then returns null, so callers touching members through Instance need one in the
				// scene.
				instance = FindObjectOfType (typeof(ZenvirixAndroidInApps)) as ZenvirixAndroidInApps;
			}
			return instance;
		}
	}
	void Awake()
	{
		//Set variables
		canBuyInApp = true;
		// Assigned unconditionally, so any later copy's Awake would take over the reference; no
		// duplicate is destroyed here.
		instance = this;
		internetOn = false;
		// A fixed name lets the object be located by name after loading, whatever the scene object
		// was called.
		gameObject.transform.name = "ZenvirixAndroidInApps";
		// Because the object persists, the sceneLoaded handler added in OnEnable keeps firing on
		// every later scene load.
		DontDestroyOnLoad ( gameObject );

	}
	//Get the InternetConnection status
	void InternetConnectionOn(string message){

		// Only the exact string "true" counts; "True", an empty string or anything else sets
		// internetOn to false.
		if (message == "true") {

			internetOn = true;

		} else {

			internetOn = false;
		}

	}
	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) {

		// Splash and LoadingScene are skipped. Every other scene needs an active "PopupDialog"
		// with both child paths, otherwise Find returns null and the following lines throw
		// NullReferenceException.
		if (scene.name != "Splash" && scene.name != "LoadingScene") {
			
			dialogPopup = GameObject.Find ("PopupDialog");
			dialogMessage = dialogPopup.transform.Find ("AnimationHolder/RatePopup/TextHolder/Text").GetComponent<Text> ();
			dialogTitle = dialogPopup.transform.Find ("AnimationHolder/RatePopup/Header/TextLevel").GetComponent<Text> ();


		} 

	}
	void OnEnable() {
		// Paired with the removal in OnDisable so a disabled or destroyed instance stops receiving
		// scene-load callbacks.
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	void OnDisable() {
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}
	//Is the InApp able to be bounght, we will set this to true only after InApp prices are confirmed.
	void OnInAppLoad(string fullsg){
		// Expects at least "type#state"; for "1#ok" type is "1". A message without '#' makes da[1]
		// throw IndexOutOfRangeException.
		string[] da = fullsg.Split('#');
		string type = da[0];
		string state = da[1];

		// Any type other than "1" leaves canBuyInApp as it was.
		if (type.Equals("1")) {
			canBuyInApp = true;
		}
	}
	//Did we buy a InApp, check type and adjust
	void InAppBought(string message){


		// For "coins1500ads#0", type is "coins1500ads" and zero_nista is "0". That adds
		// coins1500Value (1500) coins and marks ads removed.
		string[] da = message.Split('#');
		string type = da[0];
		string zero_nista = da[1];
		// Only "0" is a success. An unknown type with "0" matches no case and changes nothing.
		if (zero_nista == "0") {
			switch (type) {
			case "coins600":
				GlobalVariables.coins += coins600Value;
				PlayerPrefs.SetInt ("Coins", GlobalVariables.coins);
				PlayerPrefs.Save ();
				// Coins are added and saved before the animation starts, so the coroutine's label
				// refresh already shows the new total.
				StartCoroutine (ShowAddCoinsAnimationCoroutine (coins600Value));
				GlobalVariables.globalVariables.InappBoughtFlurryEvent (type);
				SoundManager.Instance.Play_AddCoins ();

				// The anyInappBought flag and its PlayerPrefs entry are written only on the first
				// purchase; later purchases skip this block.
				if (!GlobalVariables.anyInappBought) {
					GlobalVariables.anyInappBought = true;
					PlayerPrefs.SetString ("AnyInappBought", "jeste");
					PlayerPrefs.Save ();
				}


				break;

			case "coins1500":
				//add coins and inapp bought

				GlobalVariables.coins += coins1500Value;
				PlayerPrefs.SetInt ("Coins", GlobalVariables.coins);
				PlayerPrefs.Save ();
				StartCoroutine (ShowAddCoinsAnimationCoroutine (coins1500Value));
				GlobalVariables.globalVariables.InappBoughtFlurryEvent (type);
				SoundManager.Instance.Play_AddCoins ();

				if (!GlobalVariables.anyInappBought) {
					GlobalVariables.anyInappBought = true;
					PlayerPrefs.SetString ("AnyInappBought", "jeste");
					PlayerPrefs.Save ();
				}

				break;
			case "coins1500ads":
				//add coins, disable buttons and remove ads icon
				GlobalVariables.coins += coins1500Value;
				PlayerPrefs.SetInt ("Coins", GlobalVariables.coins);
				PlayerPrefs.Save ();
				StartCoroutine (ShowAddCoinsAnimationCoroutine (coins1500Value));
				GlobalVariables.globalVariables.InappBoughtFlurryEvent (type);
				SoundManager.Instance.Play_AddCoins ();
				// The same RemoveAds value is written by every path that grants ad removal, here
				// and in PriceForAllInApps.
				PlayerPrefs.SetInt ("RemoveAds", 17);
				GlobalVariables.removeAdsBought = true;
				// "MainMenu" is tested first and holds the level-select controls; any other scene
				// whose name contains "Level" uses the in-level shop popup instead.
				if (SceneManager.GetActiveScene().name == "MainMenu") {

					LevelSelectControler.Instance.removeAdsButton.interactable = false;
					LevelSelectControler.Instance.removeAdsIconGameObject.SetActive (false);
					LevelSelectControler.Instance.removeAdsBoughtIconGameObject.SetActive (true);
					LevelSelectControler.Instance.restoreInappsHolder.SetActive (false);
					LevelSelectControler.Instance.coinsPack2PlusRemoveAdsHolder.SetActive (false);
					LevelSelectControler.Instance.coinsPack3PlusRemoveAdsHolder.SetActive (false);
					LevelSelectControler.Instance.coinsPack2Holder.SetActive (true);
					LevelSelectControler.Instance.coinsPack3Holder.SetActive (true);

					// The scroll rect name is one-based: selectedWorld 0 gives "World1ScrollRect",
					// 2 gives "World3ScrollRect".
					GameObject worldScrollRect = LevelSelectControler.Instance.levelsScrollRectsHolder.transform.FindChild ("World" + (GlobalVariables.selectedWorld + 1).ToString () + "ScrollRect").gameObject;
					// DestroyImmediate removes the holder at once rather than at frame end, so
					// SetScrollRect on the next line already runs without it.
					DestroyImmediate(worldScrollRect.transform.Find ("ScrollObjectHolder/NativeAdHolder").gameObject);
					worldScrollRect.transform.Find("ScrollObjectHolder").GetComponent<ScrollRectSnapController>().SetScrollRect();

				} else if (SceneManager.GetActiveScene().name.Contains ("Level")) {

					// The in-level shop is reached through fixed child paths under shopPopup;
					// renaming those children breaks this lookup.
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/BuyRemoveAdsHolder/BuyRemoveAdsBtn").GetComponent<Button> ().interactable = false;
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIcon").gameObject.SetActive (false);
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIconBought").gameObject.SetActive (true);
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/RestoreInappsHolder").gameObject.SetActive (false);
					LevelControler.Instance.coinsPack2PlusRemoveAdsHolder.SetActive (false);
					LevelControler.Instance.coinsPack3PlusRemoveAdsHolder.SetActive (false);
					LevelControler.Instance.coinsPack2Holder.SetActive (true);
					LevelControler.Instance.coinsPack3Holder.SetActive (true);
				} 
				if (!GlobalVariables.anyInappBought) {
					GlobalVariables.anyInappBought = true;
					PlayerPrefs.SetString ("AnyInappBought", "jeste");
					PlayerPrefs.Save ();
				}
				break;
			case "coins2500":
				//add coins
				GlobalVariables.coins += coins2500Value;
				PlayerPrefs.SetInt ("Coins", GlobalVariables.coins);
				PlayerPrefs.Save ();
				StartCoroutine (ShowAddCoinsAnimationCoroutine (coins2500Value));
				GlobalVariables.globalVariables.InappBoughtFlurryEvent (type);
				SoundManager.Instance.Play_AddCoins ();
				if (!GlobalVariables.anyInappBought) {
					GlobalVariables.anyInappBought = true;
					PlayerPrefs.SetString ("AnyInappBought", "jeste");
					PlayerPrefs.Save ();
				}
				break;
			case "coins2500ads":
				//add coins and disable buttons and remove ads icon
				GlobalVariables.coins += coins2500Value;
				PlayerPrefs.SetInt ("Coins", GlobalVariables.coins);
				PlayerPrefs.Save ();
				StartCoroutine (ShowAddCoinsAnimationCoroutine (coins2500Value));
				GlobalVariables.globalVariables.InappBoughtFlurryEvent (type);
				SoundManager.Instance.Play_AddCoins ();

				PlayerPrefs.SetInt ("RemoveAds", 17);
				GlobalVariables.removeAdsBought = true;

				if (SceneManager.GetActiveScene().name == "MainMenu") {
					LevelSelectControler.Instance.removeAdsButton.interactable = false;
					LevelSelectControler.Instance.removeAdsIconGameObject.SetActive (false);
					LevelSelectControler.Instance.removeAdsBoughtIconGameObject.SetActive (true);
					LevelSelectControler.Instance.restoreInappsHolder.SetActive (false);
					LevelSelectControler.Instance.coinsPack2PlusRemoveAdsHolder.SetActive (false);
					LevelSelectControler.Instance.coinsPack3PlusRemoveAdsHolder.SetActive (false);
					LevelSelectControler.Instance.coinsPack2Holder.SetActive (true);
					LevelSelectControler.Instance.coinsPack3Holder.SetActive (true);
					GameObject worldScrollRect = LevelSelectControler.Instance.levelsScrollRectsHolder.transform.FindChild("World" + (GlobalVariables.selectedWorld + 1).ToString() + "ScrollRect").gameObject;
					DestroyImmediate(worldScrollRect.transform.Find ("ScrollObjectHolder/NativeAdHolder").gameObject);
					worldScrollRect.transform.Find("ScrollObjectHolder").GetComponent<ScrollRectSnapController>().SetScrollRect();
				} else if (SceneManager.GetActiveScene().name.Contains ("Level")) {
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/BuyRemoveAdsHolder/BuyRemoveAdsBtn").GetComponent<Button> ().interactable = false;
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIcon").gameObject.SetActive (false);
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIconBought").gameObject.SetActive (true);
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/RestoreInappsHolder").gameObject.SetActive (false);
					LevelControler.Instance.coinsPack2PlusRemoveAdsHolder.SetActive (false);
					LevelControler.Instance.coinsPack3PlusRemoveAdsHolder.SetActive (false);
					LevelControler.Instance.coinsPack2Holder.SetActive (true);
					LevelControler.Instance.coinsPack3Holder.SetActive (true);
				}
				if (!GlobalVariables.anyInappBought) {
					GlobalVariables.anyInappBought = true;
					PlayerPrefs.SetString ("AnyInappBought", "jeste");
					PlayerPrefs.Save ();
				}
				break;

			// Grants ad removal only; no coins and no coin animation, unlike the two "ads" coin
			// packs.
			case "remove_ads":
				//disable buttons and remove ads icon
				PlayerPrefs.SetInt ("RemoveAds", 17);
				GlobalVariables.removeAdsBought = true;
				if (SceneManager.GetActiveScene().name == "MainMenu") {
					LevelSelectControler.Instance.removeAdsButton.interactable = false;
					LevelSelectControler.Instance.removeAdsIconGameObject.SetActive (false);
					LevelSelectControler.Instance.removeAdsBoughtIconGameObject.SetActive (true);
					LevelSelectControler.Instance.restoreInappsHolder.SetActive (false);
					LevelSelectControler.Instance.coinsPack2PlusRemoveAdsHolder.SetActive (false);
					LevelSelectControler.Instance.coinsPack3PlusRemoveAdsHolder.SetActive (false);
					LevelSelectControler.Instance.coinsPack2Holder.SetActive (true);
					LevelSelectControler.Instance.coinsPack3Holder.SetActive (true);

					GameObject worldScrollRect = LevelSelectControler.Instance.levelsScrollRectsHolder.transform.FindChild("World" + (GlobalVariables.selectedWorld + 1).ToString() + "ScrollRect").gameObject;
					DestroyImmediate(worldScrollRect.transform.Find ("ScrollObjectHolder/NativeAdHolder").gameObject);
					worldScrollRect.transform.Find("ScrollObjectHolder").GetComponent<ScrollRectSnapController>().SetScrollRect();

				} else if (SceneManager.GetActiveScene().name.Contains ("Level")) {
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/BuyRemoveAdsHolder/BuyRemoveAdsBtn").GetComponent<Button> ().interactable = false;
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIcon").gameObject.SetActive (false);
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIconBought").gameObject.SetActive (true);
					LevelControler.Instance.shopPopup.transform.Find ("AnimationHolder/RestoreInappsHolder").gameObject.SetActive (false);
					LevelControler.Instance.coinsPack2PlusRemoveAdsHolder.SetActive (false);
					LevelControler.Instance.coinsPack3PlusRemoveAdsHolder.SetActive (false);
					LevelControler.Instance.coinsPack2Holder.SetActive (true);
					LevelControler.Instance.coinsPack3Holder.SetActive (true);
				}
				GlobalVariables.globalVariables.InappBoughtFlurryEvent (type);
				if (!GlobalVariables.anyInappBought) {
					GlobalVariables.anyInappBought = true;
					PlayerPrefs.SetString ("AnyInappBought", "jeste");
					PlayerPrefs.Save ();
				}
				break;
			}

		} else {
			// "-1" reports a connection problem; "1" and every other non-zero code show the same
			// cancellation text.
			switch(zero_nista){
			case "-1":
				dialogTitle.text = "Connection problem!";
				dialogMessage.text = "No internet, please connect to internet and try again!";
				break;
			case "1":
				dialogTitle.text = "Purchase canceled!";
				dialogMessage.text = "Your purchase has been canceled!";
				break;
			default:
				dialogTitle.text = "Purchase canceled!";
				dialogMessage.text = "Your purchase has been canceled!";
				break;

			}
			// Relies on dialogTitle, dialogMessage and dialogPopup having been bound by
			// OnLevelFinishedLoading for the current scene, and on a "Canvas" object with a
			// MenuManager.
			GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpMenu (dialogPopup);
		}
	}
	/// <summary>
	/// Default price strings, used until PriceInApp or PriceForAllInApps replaces them with values
	/// from Android.
	/// </summary>
	public static string coins600Price = "1.99$";
	public static int coins600Value = 600;
	public static string coins1500Price = "3.99$";
	public static int coins1500Value = 1500;
	public static string coins2500Price = "5.99$";
	public static int coins2500Value = 2500;
	public static string removeAdsPrice = "1.99$";



	//Show add coin animation, when we buy some pack of coins.
	IEnumerator ShowAddCoinsAnimationCoroutine( int coinsValue){
		GameObject coinsAnimationHolder;
		// Build index 1 uses the shop popup's holder; every other scene uses the holder under
		// ScenePrefab's canvas.
		if (Application.loadedLevel == 1) {
			coinsAnimationHolder = GameObject.Find ("Shop/AnimationHolder/+CoinsHolder");
		} else {
			coinsAnimationHolder = GameObject.Find ("ScenePrefab/Canvas/+CoinsHolder");
		}

		coinsAnimationHolder.SetActive (true);
		coinsAnimationHolder.transform.Find ("AnimationHolder/TextNumber").GetComponent<Text> ().text = "+" + coinsValue.ToString ();
		if (Application.loadedLevel == 1) {
			// Only the scene at index 1 gets its coin counter refreshed here, through
			// LevelSelectControler.
			LevelSelectControler.Instance.coinsNumber.text = GlobalVariables.coins.ToString ();
		}
		//play animation
		coinsAnimationHolder.transform.GetChild(0).GetComponent<Animator> ().Play ("+Coins", 0, 0f);
		SoundManager.Instance.Play_AddCoins ();
		// The holder stays visible for 2.5 seconds, then is hidden.
		yield return new WaitForSeconds (2.5f);

		//disable coins holder
		coinsAnimationHolder.SetActive (false);

	}

	void PriceForAllInApps(string fullmsg){
		// Entries are split on '!' and fields on '#'. "coins600#1.99$#false!remove_ads#1.99$#true"
		// gives two entries: the first sets coins600Price, the second sets removeAdsPrice and
		// marks ads as bought.
		string[] splitMsg = fullmsg.Split ('!');
		for (int i = 0; i < splitMsg.Length; i++) {

			string[] splitInnerMsg = splitMsg [i].Split ('#');
			string type = splitInnerMsg [0];
			string price = splitInnerMsg [1];
			// Every entry needs three fields; an entry with fewer, including the single empty
			// entry from an empty message, throws IndexOutOfRangeException.
			string bought = splitInnerMsg [2];

			switch (type) {
			case "coins600":
				coins600Price = price;
				break;
			case "coins1500":
				coins1500Price = price;
				break;
			case "coins1500ads":
				// The "ads" packs write into the same price field as their plain pack, so
				// whichever entry comes later in the message sets the value.
				coins1500Price = price;
				// A bought flag of exactly "true" restores ad removal without touching coins, so a
				// restored coin pack grants no coins again.
				if (bought == "true") {
					PlayerPrefs.SetInt ("RemoveAds", 17);
					GlobalVariables.removeAdsBought = true;
					if (!GlobalVariables.anyInappBought) {
						GlobalVariables.anyInappBought = true;
						PlayerPrefs.SetString ("AnyInappBought", "jeste");
						PlayerPrefs.Save ();
					}
				}
				break;
			case "coins2500":
				coins2500Price = price;
				break;
			case "coins2500ads":

				coins2500Price = price;
				if (bought == "true") {
					PlayerPrefs.SetInt ("RemoveAds", 17);
					GlobalVariables.removeAdsBought = true;
					if (!GlobalVariables.anyInappBought) {
						GlobalVariables.anyInappBought = true;
						PlayerPrefs.SetString ("AnyInappBought", "jeste");
						PlayerPrefs.Save ();
					}
				}
				break;
			case "remove_ads":
				removeAdsPrice = price;
				if (bought == "true") {
					PlayerPrefs.SetInt ("RemoveAds", 17);
					GlobalVariables.removeAdsBought = true;
					if (!GlobalVariables.anyInappBought) {
						GlobalVariables.anyInappBought = true;
						PlayerPrefs.SetString ("AnyInappBought", "jeste");
						PlayerPrefs.Save ();
					}
				}


				break;
			}



		}

	}
	//Pop up to show when we are unable to buy
	void CantBuyPopUp(){
		GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpDialogTitleText ("InApp Currently Not Available");
		GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpDialogCustomMessageText ("This InApp purchase is not available at this moment. Thank you for understanding.");

	}

	//Buy in app from clients
	public void BuyInApp(string ID){
		// When canBuyInApp is false, no request is sent and the bound dialog explains why.
		if (canBuyInApp == true) {

			try {
				
				// Calls the Java method "BuyInApp" on the current Unity activity. The result is
				// not returned here.
				using (AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
						jo.Call ("BuyInApp", ID.ToString ());
					}
				}
			}
			catch 
			{
				// Any exception, such as running outside Android, is only logged, and the player
				// sees nothing.
				Debug.Log ("Error Contacting Android - BuyInApp! " + ID);
			}

		} else {
			dialogMessage.text = "Service unavailable, please try again later!";
			dialogTitle.text = "Connection error!";
			GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpMenu (dialogPopup);
			Debug.Log ("Can't buy in-app! " + ID);
		}
	}
	//Enable clicks once prices are loaded, so coins can be bought
	public void EnableInappClicks(string messages){
		// Each button is checked separately, so scenes may leave some of them unassigned.
		// LevelSelectControler.Instance itself must exist.
		if (LevelSelectControler.Instance.coins600Button != null) {
			LevelSelectControler.Instance.coins600Button.interactable = true;
		}

		if (LevelSelectControler.Instance.coins1500Button != null) {
			LevelSelectControler.Instance.coins1500Button.interactable = true;
		}

		if (LevelSelectControler.Instance.coins2500Button!= null) {
			LevelSelectControler.Instance.coins2500Button.interactable = true;
		}

		if (LevelSelectControler.Instance.coins1500RAButton!= null) {
			LevelSelectControler.Instance.coins1500RAButton.interactable = true;
		}

		if (LevelSelectControler.Instance.coins2500RAButton!= null) {
			LevelSelectControler.Instance.coins2500RAButton.interactable = true;
		}
	}
	//we enable clicks only after we have prices, so this will disable in-app buying
	public void DisableInappClicks(){
		// Mirrors EnableInappClicks with the same null checks, turning each assigned button off.
		if (LevelSelectControler.Instance.coins600Button != null) {
			LevelSelectControler.Instance.coins600Button.interactable = false;
		}

		if (LevelSelectControler.Instance.coins1500Button != null) {
			LevelSelectControler.Instance.coins1500Button.interactable = false;
		}

		if (LevelSelectControler.Instance.coins2500Button!= null) {
			LevelSelectControler.Instance.coins2500Button.interactable = false;
		}

		if (LevelSelectControler.Instance.coins1500RAButton!= null) {
			LevelSelectControler.Instance.coins1500RAButton.interactable = false;
		}

		if (LevelSelectControler.Instance.coins2500RAButton!= null) {
			LevelSelectControler.Instance.coins2500RAButton.interactable = false;
		}

	}

	//Get price for 1 in app, change our values to real price from android
	void PriceInApp(string message){

		// Takes "type#price". Only the four plain types are matched; any other type, including the
		// "ads" packs, is ignored.
		string[] da = message.Split ('#');
		string type = da [0];
		string price = da [1];

		switch (type) {


		case "coins600":
			coins600Price = price;
			break;
		case "coins1500":
			coins1500Price = price;
			break;
		case "coins2500":
			coins2500Price = price;
			break;
		case "remove_ads":
			removeAdsPrice = price;
			break;          
		}
	}
	//Restore inapps
	public void RestoreInapps(){
		try {
			// Calls the Java method "RestoreInapps" on the current activity; failures are only
			// logged.
			using (AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("RestoreInapps");
				}
			}
		}
		catch
		{
			Debug.Log ("Error Contacting Android - RestoreInapps!");
		}
	}
	void Update(){
		//test
		if (Application.isEditor && Input.GetKeyDown (KeyCode.Z)) {
			InAppBought("remove_ads#0");
		}
	}

}
