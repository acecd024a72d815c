/*
 * Holds the level scene's objects in public fields that Scenes.Level fills before anything wakes.
 * Awake stores the instance in the static Instance, through which GameplayManager, the purchase
 * scripts and the host reach them.
 */
using UnityEngine;
using UnityEngine.UI;

// The level scene's interface, as GameplayManager and the in-app purchases reach it.
public class LevelControler : MonoBehaviour
{
	public static LevelControler Instance;

	public Button fillStarButton;
	public GameObject fillStarInterfaceHolder;
	public GameObject shopPopup;
	public GameObject gameOverPanel;
	public GameObject minusCoinsHolder;
	public Text gameOverStarsCollectedText;
	public Text pointsLeftForNextStar;
	public Image[] levelFinishedStars;
	public GameObject[] levelStarFinishParticles;
	public GameObject pointsToNextStarHolder;
	public GameObject allStarsCollectedHolder;
	public GameObject finishContinueButton;
	public GameObject finishHomeButton;
	public GameObject finishReplayButton;
	public GameObject loadingHolder;
	public GameObject pausePanel;
	public MenuManager menuManager;
	public GameObject ratePopup;
	public GameObject coinsPack2PlusRemoveAdsHolder;
	public GameObject coinsPack3PlusRemoveAdsHolder;
	public GameObject coinsPack2Holder;
	public GameObject coinsPack3Holder;

	void Awake()
	{
		// Set when the scene's roots are activated; after its scene is destroyed the reference
		// remains but compares equal to null.
		Instance = this;
	}
}
