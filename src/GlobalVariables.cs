using UnityEngine;
using System.Xml;
using System.Linq;
using System;
using System.Collections.Generic;


public class GlobalVariables : MonoBehaviour {

	public static string pauseNativeAdPlacementID;
	public static string nativeAdPlacementID = null;

	public static int selectedWorld;
	public static int selectedLevel;

	public static int lastPlayedWorld;
	public static int lastPlayedLevel;
	public static int lastPlayedStoryWorld;
	public static int lastPlayedStoryLevel;

	public static bool quitGame;
	public static string applicationID;

	public static int gameMode;

	public static int hiddenObjectsNumber;
	public static int numberOfOfferedObjectsForSearching;
	public static float hintCountDownTime;
	public static float timeAttackModeTime;

	public static string lastTwoObjects;

	public static int basicPointsValue;
	public static int hintCost;
	public static int coins;
	public static int maxBonusMultiplier;
	public static int bonusTime;

	public static int coinsForWatchedVideo;
	public static int coinsForFacebookPageLike;

	public static int[] starValuesLevel1;
	public static int[] starValuesLevel2;
	public static int[] starValuesLevel3;
	public static int[] starValuesLevel4;
	public static int[] starValuesLevel5;

	public static int[] fillStarPrices;

	public static int[] coinsInappValues;

	public static bool hasInapps;

	public static int[] hiddenObjectsByDifficulty;

	public static List<int>[] levelTypes;
	public static List<int>[] levelFlipes;
	public static List<int>[] levelLocations;
	public static List<int>[] levelPoints;
	public static List<int>[] levelStars;
	public static List<int>[] levelStarsDifficulty;

	public static List<string>[] storyLevelXmls;

	public static int[] worldRequirements;
	public static string worldLevelUnlock;

	public static bool alreadyEnteredLevelSelectPhase;
	public static bool playLoadingDepartAnimation;

	public static string sceneToLoad;

	public static int totalPlayerStars;

	public static bool oneLevelFinished;

	public static bool notificationsOn;

	public static bool tutorialCompletedRegular;
	public static bool tutorialCompletedTimeAttack;
	public static bool tutorialCompletedPictures;
	public static bool tutorialCompletedSilhouettes;
	public static bool tutorialCompletedAnagram;
	public static bool tutorialCompletedFlashlight;
	public static bool tutorialCompletedSceneParts;
	public static bool tutorialCompletedFindTheDifference;
	public static bool tutorialCompletedMosaicGame;
	public static bool tutorialCompletedMemoryGame;

	public static bool firstStoryCompleted;

	public static bool isTablet;

	public static bool isAmazon;

	public static int gameVersionFromXML;
	public static int gameVersionCode;


	// Rewards related info
	public static bool removeAdsBought;
	public static bool coinsPack2PlusRABought;
	public static bool coinsPack3PlusRABought;

	public static bool playWorldUnlockedOnStart;


	public static bool anyInappBought;


	public static int locationIndex;

	public static int assetBundleToDownloadIndex;

	public static List<string> storyLocations;
	public static List<string> choiceXmlNames;

	public static List<string> possibleStoryLocationsFromXml;

	public static List<string> listOfConditions;
	public static string mainCharacterName;

	public static GlobalVariables globalVariables;

	void Awake()
	{

		assetBundleToDownloadIndex = -1;



		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		quitGame = false;

		sceneToLoad = String.Empty;

		alreadyEnteredLevelSelectPhase = false;
		playLoadingDepartAnimation = false;

		selectedLevel = 0;
		selectedWorld = 0;
		lastPlayedWorld = 0;
		lastPlayedLevel = 0;

		lastTwoObjects = String.Empty;

		starValuesLevel1 = new int[5];
		starValuesLevel2 = new int[5];
		starValuesLevel3 = new int[5];
		starValuesLevel4 = new int[5];
		starValuesLevel5 = new int[5];

		fillStarPrices = new int[5];

		coinsInappValues = new int[3];
		hiddenObjectsByDifficulty = new int[3];

		applicationID = Application.identifier;

		possibleStoryLocationsFromXml = new List<string>();

		ParseXMLForStarValues();

		if(!PlayerPrefs.HasKey("AlreadyRated")){
			PlayerPrefs.SetInt("AlreadyRated", 0);
			PlayerPrefs.SetInt("SecondEnter", 0);
			PlayerPrefs.SetInt("Rate1", 0);
			PlayerPrefs.SetInt("Rate2", 0);
			PlayerPrefs.SetInt("Rate3", 0);
			PlayerPrefs.Save();
		}
		else{

			if(PlayerPrefs.GetInt("SecondEnter") != 7){
				PlayerPrefs.SetInt("SecondEnter",7);
				PlayerPrefs.Save();
			}

		}

		if(!PlayerPrefs.HasKey("NotificationsOn")){
			notificationsOn=true;
			PlayerPrefs.SetInt("NotificationsOn", 1);
			PlayerPrefs.Save();
		}
		else{

			if(PlayerPrefs.GetInt("NotificationsOn") == 1){
				notificationsOn=true;
			}
			else{
				notificationsOn=false;
			}

		}

		if(!PlayerPrefs.HasKey("AlreadyLiked")){
			PlayerPrefs.SetInt("AlreadyLiked", 0);
			PlayerPrefs.Save();
		}

		if(PlayerPrefs.HasKey("LastPlayedStoryWorld")){
			lastPlayedStoryWorld=PlayerPrefs.GetInt("LastPlayedStoryWorld");
		}
		else{
			lastPlayedStoryWorld=-1;
		}

		if(PlayerPrefs.HasKey("LastPlayedStoryLevel")){
			lastPlayedStoryLevel=PlayerPrefs.GetInt("LastPlayedStoryLevel");
		}
		else{
			lastPlayedStoryLevel=-1;
		}

		isTablet = IsTablet();

		oneLevelFinished=false;

		if(globalVariables==null){
			globalVariables=this;
		}

		GameObject.DontDestroyOnLoad(this);

		if(PlayerPrefs.HasKey("TutorialCompletedRegular")){
			tutorialCompletedRegular=true;
		}
		if(PlayerPrefs.HasKey("TutorialCompletedTimeAttack")){
			tutorialCompletedTimeAttack=true;
		}
		if(PlayerPrefs.HasKey("TutorialCompletedPictures")){
			tutorialCompletedPictures=true;
		}
		if(PlayerPrefs.HasKey("TutorialCompletedSilhouettes")){
			tutorialCompletedSilhouettes=true;
		}
		if(PlayerPrefs.HasKey("TutorialCompletedAnagram")){
			tutorialCompletedAnagram=true;
		}
		if(PlayerPrefs.HasKey("TutorialCompletedFlashlight")){
			tutorialCompletedFlashlight=true;
		}
		if(PlayerPrefs.HasKey("TutorialCompletedSceneParts")){
			tutorialCompletedSceneParts=true;
		}
		if(PlayerPrefs.HasKey("TutorialCompletedFindTheDifference")){
			tutorialCompletedFindTheDifference=true;
		}
		if(PlayerPrefs.HasKey("TutorialCompletedMosaicGame")){
			tutorialCompletedMosaicGame=true;
		}
		if(PlayerPrefs.HasKey("TutorialCompletedMemoryGame")){
			tutorialCompletedMemoryGame=true;
		}

		if(PlayerPrefs.HasKey("FirstStoryCompleted")){
			firstStoryCompleted=true;
		}

		if(!PlayerPrefs.HasKey("RemoveAds"))
		{
			removeAdsBought=false;
		}
		else
		{
			if(PlayerPrefs.GetInt("RemoveAds") == 17)
			{
				removeAdsBought=true;

				anyInappBought=true;
				PlayerPrefs.SetString("AnyInappBought", "jeste");
				PlayerPrefs.Save();
			}
		}

		if(!PlayerPrefs.HasKey("AnyInappBought"))
		{
			anyInappBought=false;
			PlayerPrefs.SetString("AnyInappBought", "0");
			PlayerPrefs.Save();
		}
		else
		{
			if(PlayerPrefs.GetString("AnyInappBought") == "jeste")
			{
				anyInappBought=true;
			}
			else
			{
				anyInappBought=false;
			}
		}

		if(!PlayerPrefs.HasKey("StoryLocations"))
		{
			storyLocations = new List<string>();
			choiceXmlNames = new List<string>();

			PlayerPrefs.SetString("StoryLocations", String.Empty);
			PlayerPrefs.SetString("ChoiceXmls", String.Empty);
			PlayerPrefs.Save();
		}
		else
		{
			if(PlayerPrefs.GetString("StoryLocations") == String.Empty)
			{
				storyLocations = new List<string>();
				choiceXmlNames = new List<string>();
			}
			else
			{
				storyLocations = PlayerPrefs.GetString("StoryLocations").Split(',').ToList();
				choiceXmlNames = PlayerPrefs.GetString("ChoiceXmls").Split(',').ToList();
			}
		}

		if(!PlayerPrefs.HasKey("Conditions"))
		{
			listOfConditions = new List<string>();

			if(choiceXmlNames.Contains("scene_0070a.xml"))
			{
				listOfConditions.Add("Duncan");
				PlayerPrefs.SetString("Conditions", "Duncan");
			}
			else if(choiceXmlNames.Contains("scene_0070b.xml"))
			{
				listOfConditions.Add("Jason");
				PlayerPrefs.SetString("Conditions", "Jason");
			}

			SaveStoryLocationsAndXmls();

			if(listOfConditions.Count == 0)
			{
				PlayerPrefs.SetString("Conditions", String.Empty);
			}
			PlayerPrefs.Save();
		}
		else
		{
			if(PlayerPrefs.GetString("Conditions") == String.Empty)
			{
				listOfConditions = new List<string>();
			}
			else
			{
				listOfConditions = PlayerPrefs.GetString("Conditions").Split(',').ToList();
			}
		}

		SetPlacementIDFromNative();

		SetIsAmazonFromNative();
	}

	public void SaveStoryLocationsAndXmls()
	{
		String storyLocs = String.Empty;
		String choiceXmls = String.Empty;
		for(int i = 0; i < storyLocations.Count; i++)
		{
			if(i == 0)
			{
				storyLocs = storyLocs + storyLocations[i];
				choiceXmls = choiceXmls + choiceXmlNames[i];
			}
			else
			{
				storyLocs = storyLocs + "," + storyLocations[i];
				choiceXmls = choiceXmls + "," + choiceXmlNames[i];
			}
		}

		PlayerPrefs.SetString("StoryLocations", storyLocs);
		PlayerPrefs.SetString("ChoiceXmls", choiceXmls);

		PlayerPrefs.Save();
	}

	public void SaveStoryConditions()
	{
		listOfConditions.AddRange(StoryManager.Instance.listOfNewConditions);
		PlayerPrefs.SetString("Conditions", String.Join(",", listOfConditions.ToArray()));
		PlayerPrefs.Save();
	}

	public void ParseXMLForStarValues()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("WorldLevelStarsPoints");

		XmlDocument xmlDocument = new XmlDocument();

		xmlDocument.LoadXml(textAsset.text);

		XmlNodeList levelStarsPoints = xmlDocument.SelectNodes("levelstarspoints/level");

		foreach(XmlNode level in levelStarsPoints)
		{
			switch(level.Attributes["ID"].Value)
			{
			case "1":
				starValuesLevel1[0] = Int32.Parse(level.Attributes["star1"].Value);
				starValuesLevel1[1] = Int32.Parse(level.Attributes["star2"].Value);
				starValuesLevel1[2] = Int32.Parse(level.Attributes["star3"].Value);
				starValuesLevel1[3] = Int32.Parse(level.Attributes["star4"].Value);
				starValuesLevel1[4] = Int32.Parse(level.Attributes["star5"].Value);
				break;
			case "2":
				starValuesLevel2[0] = Int32.Parse(level.Attributes["star1"].Value);
				starValuesLevel2[1] = Int32.Parse(level.Attributes["star2"].Value);
				starValuesLevel2[2] = Int32.Parse(level.Attributes["star3"].Value);
				starValuesLevel2[3] = Int32.Parse(level.Attributes["star4"].Value);
				starValuesLevel2[4] = Int32.Parse(level.Attributes["star5"].Value);
				break;
			case "3":
				starValuesLevel3[0] = Int32.Parse(level.Attributes["star1"].Value);
				starValuesLevel3[1] = Int32.Parse(level.Attributes["star2"].Value);
				starValuesLevel3[2] = Int32.Parse(level.Attributes["star3"].Value);
				starValuesLevel3[3] = Int32.Parse(level.Attributes["star4"].Value);
				starValuesLevel3[4] = Int32.Parse(level.Attributes["star5"].Value);
				break;
			case "4":
				starValuesLevel4[0] = Int32.Parse(level.Attributes["star1"].Value);
				starValuesLevel4[1] = Int32.Parse(level.Attributes["star2"].Value);
				starValuesLevel4[2] = Int32.Parse(level.Attributes["star3"].Value);
				starValuesLevel4[3] = Int32.Parse(level.Attributes["star4"].Value);
				starValuesLevel4[4] = Int32.Parse(level.Attributes["star5"].Value);
				break;
			case "5":
				starValuesLevel5[0] = Int32.Parse(level.Attributes["star1"].Value);
				starValuesLevel5[1] = Int32.Parse(level.Attributes["star2"].Value);
				starValuesLevel5[2] = Int32.Parse(level.Attributes["star3"].Value);
				starValuesLevel5[3] = Int32.Parse(level.Attributes["star4"].Value);
				starValuesLevel5[4] = Int32.Parse(level.Attributes["star5"].Value);
				break;
			default:
				break;
			}
		}

		basicPointsValue = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/basicpoints").Attributes["value"].Value);
		numberOfOfferedObjectsForSearching = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/objectsofferedininterface").Attributes["value"].Value);
		hintCountDownTime = float.Parse(xmlDocument.SelectSingleNode("levelstarspoints/hintbuttonanimationtime").Attributes["value"].Value);
		timeAttackModeTime = float.Parse(xmlDocument.SelectSingleNode("levelstarspoints/timeattacktime").Attributes["value"].Value);

		hintCost = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/hintcost").Attributes["value"].Value);
		maxBonusMultiplier = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/maxbonusmultiplier").Attributes["value"].Value);
		bonusTime = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/bonustimeduration").Attributes["value"].Value);

		coinsForWatchedVideo = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/coinsforwatchedvideo").Attributes["value"].Value);
		coinsForFacebookPageLike = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/coinsforfacebooklike").Attributes["value"].Value);

		mainCharacterName = xmlDocument.SelectSingleNode("levelstarspoints/maincharactername").InnerText;

		fillStarPrices[0] = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/fillstarcoins").Attributes["star1"].Value);
		fillStarPrices[1] = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/fillstarcoins").Attributes["star2"].Value);
		fillStarPrices[2] = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/fillstarcoins").Attributes["star3"].Value);
		fillStarPrices[3] = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/fillstarcoins").Attributes["star4"].Value);
		fillStarPrices[4] = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/fillstarcoins").Attributes["star5"].Value);

		coinsInappValues[0] = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/inapps").Attributes["small"].Value);
		coinsInappValues[1] = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/inapps").Attributes["medium"].Value);
		coinsInappValues[2] = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/inapps").Attributes["large"].Value);

		hasInapps = Boolean.Parse(xmlDocument.SelectSingleNode("levelstarspoints/inapps").Attributes["hasInapps"].Value);

		string[] hiddenNumbers = xmlDocument.SelectSingleNode("levelstarspoints/hiddenobjectnumberbydifficulty").Attributes["value"].Value.Split(',');
		for(int i = 0; i < hiddenObjectsByDifficulty.Length; i++)
		{
			hiddenObjectsByDifficulty[i] = Int32.Parse(hiddenNumbers[i]);
		}

		if(!PlayerPrefs.HasKey("Coins")){
			coins = Int32.Parse(xmlDocument.SelectSingleNode("levelstarspoints/startcoinsnumber").Attributes["value"].Value);
			PlayerPrefs.SetInt("Coins", coins);
			PlayerPrefs.Save();
		}else{
			coins = PlayerPrefs.GetInt("Coins");
		}

		XmlNodeList worlds = xmlDocument.SelectNodes("levelstarspoints/world");

		int currentWorld = 0;
		int starsCollected = 0;
		int worldToBeUnlocked = -1;

		levelTypes = new List<int>[worlds.Count];
		levelFlipes = new List<int>[worlds.Count];
		levelLocations = new List<int>[worlds.Count];
		levelPoints = new List<int>[worlds.Count];
		levelStars = new List<int>[worlds.Count];
		levelStarsDifficulty = new List<int>[worlds.Count];
		storyLevelXmls = new List<string>[worlds.Count];

		worldRequirements = new int[worlds.Count];

		foreach(XmlNode world in worlds)
		{
			string[] levelTypesForWorld = world.Attributes["types"].Value.Split(',');

			levelTypes[currentWorld]= new List<int>();
			levelFlipes[currentWorld]= new List<int>();
			levelLocations[currentWorld]= new List<int>();
			levelStars[currentWorld]= new List<int>();
			levelStarsDifficulty[currentWorld]= new List<int>();
			levelPoints[currentWorld]= new List<int>();
			storyLevelXmls[currentWorld] = new List<string>();

			for(int i=0; i<levelTypesForWorld.Length; i++)
			{
				string[] gameModeAndLocation = levelTypesForWorld[i].Split('#');
				levelTypes[currentWorld].Add(Int32.Parse(gameModeAndLocation[0]));
				levelFlipes[currentWorld].Add(Int32.Parse(gameModeAndLocation[4]));

				if(gameModeAndLocation[1].Split('!').Length > 1)
				{
					levelLocations[currentWorld].Add(0);
					possibleStoryLocationsFromXml.Add(gameModeAndLocation[1]);
				}
				else
				{
					levelLocations[currentWorld].Add(Int32.Parse(gameModeAndLocation[1]));
				}
				if(gameModeAndLocation[0] == "10")
				{
					storyLevelXmls[currentWorld].Add(gameModeAndLocation[2]);
				}
				else
				{
					storyLevelXmls[currentWorld].Add(String.Empty);
				}
				levelStarsDifficulty[currentWorld].Add(Int32.Parse(gameModeAndLocation[3]));
			}

			if(!PlayerPrefs.HasKey("Difficulties_World"+currentWorld.ToString())){
				string zeros = string.Empty;
				for(int z=0; z<levelTypesForWorld.Length; z++){
					if(z<levelTypesForWorld.Length-1){
						zeros+="0,";
					}else{
						zeros+="0";
					}
				}

				PlayerPrefs.SetString("Difficulties_World"+currentWorld.ToString(), zeros);
				PlayerPrefs.Save();
			}

			//Load scene points and stars saved in player prefs, or create the initial progress
			if(!PlayerPrefs.HasKey("StarsPoints_World"+currentWorld.ToString())){
				string playerProgress = string.Empty;
				for(int j=0; j<levelTypesForWorld.Length; j++){
					if(currentWorld==0){
						if(j<levelTypesForWorld.Length-1){
							if(j==0){
								playerProgress+="0,0#";
								levelPoints[currentWorld].Add(0);
								levelStars[currentWorld].Add(0);
							}
							else{
								playerProgress+="0,-1#";
								levelPoints[currentWorld].Add(0);
								levelStars[currentWorld].Add(-1);
							}
						}else{
							playerProgress+="0,-1";
							levelPoints[currentWorld].Add(0);
							levelStars[currentWorld].Add(-1);
						}
					}else{
						if(j<levelTypesForWorld.Length-1){
							playerProgress+="0,-1#";
							levelPoints[currentWorld].Add(0);
							levelStars[currentWorld].Add(-1);
						}else{
							playerProgress+="0,-1";
							levelPoints[currentWorld].Add(0);
							levelStars[currentWorld].Add(-1);
						}
					}
				}

				PlayerPrefs.SetString("StarsPoints_World"+currentWorld.ToString(), playerProgress);
				PlayerPrefs.Save();
			}else{
				string[] levelsForWorld = PlayerPrefs.GetString("StarsPoints_World"+currentWorld.ToString()).Split('#');
				for(int j=0; j<levelsForWorld.Length; j++){
					string[] pointsAndStars = levelsForWorld[j].Split(',');
					levelPoints[currentWorld].Add(Int32.Parse(pointsAndStars[0]));
					levelStars[currentWorld].Add(Int32.Parse(pointsAndStars[1]));

					if(Int32.Parse(pointsAndStars[1]) > 0 && levelTypes[currentWorld][j] != 10)
					{
						starsCollected+=Int32.Parse(pointsAndStars[1]);
					}
				}

				if(levelTypes[currentWorld].Count > levelPoints[currentWorld].Count)
				{
					string playerProgress = PlayerPrefs.GetString("StarsPoints_World"+currentWorld.ToString());
					string difficulties = PlayerPrefs.GetString("Difficulties_World"+currentWorld.ToString());
					for(int i = 0; i < levelTypes[currentWorld].Count - levelsForWorld.Length; i++)
					{
						levelPoints[currentWorld].Add(0);
						if(levelStars[currentWorld][levelStars[currentWorld].Count-1] >= 3)
						{
							playerProgress += "#0,0";
							levelStars[currentWorld].Add(0);
						}else
						{
							playerProgress += "#0,-1";
							levelStars[currentWorld].Add(-1);
						}

						difficulties += ",0";
					}
					PlayerPrefs.SetString("StarsPoints_World"+currentWorld.ToString(), playerProgress);
					PlayerPrefs.SetString("Difficulties_World"+currentWorld.ToString(), difficulties);
					PlayerPrefs.Save();
				}
			}

			//Get requirements for each world.
			worldRequirements[currentWorld]=Int32.Parse(world.Attributes["starsrequirement"].Value);

			currentWorld++;
		}

		for(int w = 1; w < levelStars.Length; w++)
		{
			if(levelStars[w][0] == -1)
			{
				worldToBeUnlocked = w;
				break;
			}
		}

		if(worldToBeUnlocked != -1 && starsCollected >= worldRequirements[worldToBeUnlocked])
		{
			levelStars[worldToBeUnlocked][0] = 0;
			worldLevelUnlock = worldToBeUnlocked + "_1#0_1";
			playWorldUnlockedOnStart = true;
			SaveLevelPointsAndStarsToPrefs();


		}else{
			worldLevelUnlock = String.Empty;
			playWorldUnlockedOnStart = false;
		}

		totalPlayerStars=0;
		for(int z=0; z<levelStars.Length;  z++){
			for(int j=0; j<levelStars[z].Count;  j++){
				if(levelStars[z][j]>0 && levelTypes[z][j] != 10){
					totalPlayerStars+=levelStars[z][j];
				}
			}
		}

		SetApkVersionCodeNative();
	}

	public void SaveLevelPointsAndStarsToPrefs()
	{
		for(int i=0; i<levelPoints.Length; i++){
			string playerProgress = string.Empty;
			for(int j=0; j<levelPoints[i].Count; j++){
				if(j<levelPoints[i].Count-1){
					playerProgress+=levelPoints[i][j].ToString() + "," + levelStars[i][j] + "#";
				}else{
					playerProgress+=levelPoints[i][j].ToString() + "," + levelStars[i][j];
				}
			}
			
			PlayerPrefs.SetString("StarsPoints_World"+i.ToString(), playerProgress);
			PlayerPrefs.Save();
		}
	}

	public void FlurryEvent(string eventName, string key, string parameter)
	{
		
		#if UNITY_ANDROID
		try{
		using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = jclass.GetStatic<AndroidJavaObject> ("currentActivity")) {
				activity.Call("FlurryEvent", eventName + "#" + key + "#" + parameter);
			}
		}
		}catch{
			
		}
		#endif
	}

	public void InappBoughtFlurryEvent(string inappID)
	{
		
#if UNITY_ANDROID
		try{
		using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = jclass.GetStatic<AndroidJavaObject> ("currentActivity")) {
				activity.Call("FlurryInappBoughtEvent",inappID);
			}
		}
		}catch{
			
		}
#endif
	}

	public void FlurryEvent(string eventName)
	{
		
		#if UNITY_ANDROID
		try{
		using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = jclass.GetStatic<AndroidJavaObject> ("currentActivity")) {
				activity.Call("FlurryEventEmpty", eventName);
			}
		}
		}catch{
			
		}
		#endif
	}

	public void LevelUnlockedFlurryEvent(string eventName, string world, string level)
	{
		
		#if UNITY_ANDROID
		try{
		using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = jclass.GetStatic<AndroidJavaObject> ("currentActivity")) {
				activity.Call("LevelUnlockedFlurryEvent",eventName+ "#World," + world + "#Level," + level);
			}
		}
		}catch{
			
		}
		#endif
	}

	public void SetNativePlacementID(string id)
	{
		nativeAdPlacementID = id;
	}

	public void SetPauseNativePlacementID(string id)
	{
		pauseNativeAdPlacementID = id;
	}

	public void SetPlacementIDFromNative()
	{
		try{
			#if UNITY_ANDROID
			using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject activity = jclass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					activity.Call("SetFacebookPlacementInUnity");
				}
			}
			#endif
		}catch{
			
		}
	}

	public static bool IsTablet()
	{
		return false;
	}

	public void SetIsAmazonFromNative()
	{
		try{
			#if UNITY_ANDROID
			using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject activity = jclass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					activity.Call("CheckAndroidStore");
				}
			}
			#endif
		}catch{
			
		}
	}

	public void SetAndroidStore(string isStoreAmazon)
	{
		switch(isStoreAmazon)
		{
		case "true":
			isAmazon = true;
			break;
		case "false":
			isAmazon = false;
			break;
		default:
			isAmazon = false;
			break;
		}
	}

	public void SetApkVersionCodeNative()
	{
		try{
			#if UNITY_ANDROID
			using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject activity = jclass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					activity.Call("SetApkVersionCodeNative");
				}
			}
			#endif
		}catch{
			gameVersionCode=12000;
		}
		
	}

	public void SetVersionCode(string code)
	{
		if(code.Length > 7){
			gameVersionCode = Int32.Parse(code.Substring(6,2));
		}else{
			gameVersionCode = Int32.Parse(code) % 1000;
		}
	}


	public void DisableLog(string msg)
	{
		Debug.logger.logEnabled = false;
	}

}
