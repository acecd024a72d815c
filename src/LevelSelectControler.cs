/*
 * Holds the main menu's shop buttons, pack holders and level scroll root, wired by
 * Scenes.MainMenu; Awake stores the instance in Instance, through which the host taps
 * coins600Button.
 */
using UnityEngine;
using UnityEngine.UI;

// The main menu's shop, as the in-app purchases reach it.
public class LevelSelectControler : MonoBehaviour
{
	public static LevelSelectControler Instance;

	public Button removeAdsButton;
	public GameObject removeAdsIconGameObject;
	public GameObject removeAdsBoughtIconGameObject;
	public GameObject restoreInappsHolder;
	public GameObject coinsPack2PlusRemoveAdsHolder;
	public GameObject coinsPack3PlusRemoveAdsHolder;
	public GameObject coinsPack2Holder;
	public GameObject coinsPack3Holder;
	public GameObject levelsScrollRectsHolder;
	public Text coinsNumber;
	public Button coins600Button, coins1500Button, coins2500Button, coins1500RAButton, coins2500RAButton;

	void Awake()
	{
		Instance = this;
	}
}
