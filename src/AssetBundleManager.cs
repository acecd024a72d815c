using UnityEngine;

public class AssetBundleManager : MonoBehaviour
{
	public static AssetBundleManager Instance;

	// Locations from this number on are not in the build: they come from asset bundles.
	public static int minNumberForAssetBundles = 20;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void AssetBundleDownloadSceneCheck()
	{
		if (GlobalVariables.locationIndex >= minNumberForAssetBundles)
		{
			GlobalVariables.assetBundleToDownloadIndex = GlobalVariables.locationIndex - minNumberForAssetBundles;
		}
		GlobalVariables.playLoadingDepartAnimation = true;
		GlobalVariables.sceneToLoad = "Level";
		Application.LoadLevel("LoadingScene");
	}
}
