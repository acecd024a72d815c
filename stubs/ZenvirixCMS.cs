// Stand-in for the maker's ad and cross-promotion service (ZenvirixCMS, CrossPromotion): it shows no
// ad and pays no reward; ZenvirixCMS only records what was asked of it. The scene fills the promos.
using System.Collections.Generic;
using UnityEngine;

public class ZenvirixCMS : MonoBehaviour
{
	public static ZenvirixCMS Instance;
	public static int gameOverInterstitial = 1;
	public readonly List<string> requests = new List<string>();

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ShowInterstitial(int id) { requests.Add("interstitial " + id); }

	public void ShowVideoReward(int id) { requests.Add("video reward " + id); }
}

public class CrossPromotionItem
{
	public string[] appNameTranslations;
	public Texture appIcon;
	public string link;
}

public class CrossPromotion : MonoBehaviour
{
	public static CrossPromotion Instance;
	public List<CrossPromotionItem> crossPromotionData = new List<CrossPromotionItem>();

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
