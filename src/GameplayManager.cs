/*
 * Handles the level-finished panel: buying an extra star for coins, returning to the menu,
 * replaying or moving to the next level, plus helpers for per-level difficulty, ambient sounds and
 * placing UI over world objects. FillStarClicked either starts the FillStar coroutine or opens the
 * shop, and sets toLevelFinishedPanel so that CloseShopLevelScene knows which panel to return to.
 * FillStar spends the coins, adds the star, unlocks levels or worlds, saves progress and then
 * animates the star filling. Difficulty helpers share the difficultiesByLevels field, so one of
 * the readers must run before SetPrefsForDifficultiesForSelectedWorld writes it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameplayManager : MonoBehaviour
{
	/// <summary>
	/// Starts the star purchase. Disabling the button before the coroutine starts keeps a second
	/// tap from running FillStar twice. The coroutine is started by its string name, so renaming
	/// FillStar stops it from starting without any compile error.
	/// </summary>
	public void FillStarClicked()
	{
		// With in-app purchases off, the coin check is skipped and FillStar runs at once; FillStar
		// still subtracts starFillPrice from the coins.
		if (!GlobalVariables.hasInapps)
		{
			LevelControler.Instance.fillStarButton.enabled = false;
			LevelControler.Instance.fillStarInterfaceHolder.GetComponent<Animator>().Play("FillStarButtonDepart", 0, 0f);
			StartCoroutine("FillStar");

		}
		else
		{
			// A price of zero or less also goes to the shop, so the star is only sold for a
			// positive price the player can cover.
			if (starFillPrice > 0 && GlobalVariables.coins >= starFillPrice)
			{
				LevelControler.Instance.fillStarButton.enabled = false;
				LevelControler.Instance.fillStarInterfaceHolder.GetComponent<Animator>().Play("FillStarButtonDepart", 0, 0f);
				StartCoroutine("FillStar");
			}
			else
			{
				// Marks that the shop was opened from the finished panel, so CloseShopLevelScene
				// shows the game over panel again instead of resuming play.
				toLevelFinishedPanel = true;
				menuManager.ShowMenu(LevelControler.Instance.shopPopup);
			}
		}
	}

	/// <summary>
	/// Closes the shop popup. toLevelFinishedPanel chooses the return path: back to the game over
	/// panel after a failed star purchase, or unpause and resume play otherwise.
	/// </summary>
	public void CloseShopLevelScene()
	{
		if (toLevelFinishedPanel)
		{
			menuManager.CloseMenu(LevelControler.Instance.shopPopup);
			menuManager.ShowMenu(LevelControler.Instance.gameOverPanel);
		}
		else
		{
			UnpauseGame();
			menuManager.CloseMenu(LevelControler.Instance.shopPopup);
		}
	}

	/// <summary>
	/// Coroutine that buys one star for the current level and animates it. The points and star
	/// count are read before any change, so later steps use the values from before the purchase.
	/// Saving happens before the first yield, so the new star is already in PlayerPrefs even if the
	/// animation is cut short.
	/// </summary>
	private IEnumerator FillStar()
	{
		float	pointsAlreadyCollectedForNextStar = 0;
		float	pointsCollectedForThisLevel = GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel];
		int		starsCollectedForThisLevel = GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel];

		//decrement the coins
		GlobalVariables.coins -= starFillPrice;
		// Saving right away keeps the coin balance on disk in step with the star that is added
		// below.
		PlayerPrefs.SetInt("Coins", GlobalVariables.coins);
		PlayerPrefs.Save();

		//show the minus coins animation
		GameObject minusCoinsStarAnimationHolder = LevelControler.Instance.minusCoinsHolder.gameObject;
		minusCoinsStarAnimationHolder.SetActive(true);
		minusCoinsStarAnimationHolder.transform.Find("AnimationHolder/TextNumber").GetComponent<Text>().text = "-" + starFillPrice;
		// Only the text and animator are set here; nothing in this coroutine hides the holder
		// again.
		minusCoinsStarAnimationHolder.transform.GetChild(0).GetComponent<Animator>().Play("-Coins", 0, 0f);
		SoundManager.Instance.Play_AddCoins();

		//update the stars in total, stars to next star calculation and new stars collected update
		GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] + 1;

		// Sends analytics events with the new star count and with this game mode's name from
		// listOfGameplays.
		GlobalVariables.globalVariables.FlurryEvent("FillStarEvents", "StarFilled", GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel].ToString());
		GlobalVariables.globalVariables.FlurryEvent("FillStarEvents", "Gameplay", listOfGameplays[GlobalVariables.gameMode]);
		
		// Shows the new count out of five, e.g. a level that had 2 stars now shows "3/5".
		LevelControler.Instance.gameOverStarsCollectedText.text = GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] + "/5";

		//unlock next level from a fill star button if it's the last star
		if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] >= 3 && GlobalVariables.selectedLevel < GlobalVariables.levelTypes[GlobalVariables.selectedWorld].Count - 1 && GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel + 1] == -1)
		{
			// A value of -1 marks a locked level and 0 an unlocked level with no stars. The next
			// level opens once this level has at least 3 stars and is not the last one in its
			// world. worldLevelUnlock records the change, e.g. world 0, level 4 gives "0_0#5_1".
			GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel + 1] = 0;
			GlobalVariables.worldLevelUnlock = GlobalVariables.selectedWorld + "_0#" + (GlobalVariables.selectedLevel + 1) + "_1";
		}

		//calculate the new amount of total player stars
		SetNewTotalNumberOfStars();

		// Finds the first world whose first level is still -1, i.e. the first locked world. -1
		// means every world is already open.
		int	firstLockedWorldIndex = -1;
		for (int x = 0; x < GlobalVariables.levelStars.Length; x++)
			if (GlobalVariables.levelStars[x][0] == -1)
			{
				firstLockedWorldIndex = x;
				break;
			}
		//unlock world from a fill star button if it's the last star
		if (firstLockedWorldIndex != -1 && GlobalVariables.totalPlayerStars >= GlobalVariables.worldRequirements[firstLockedWorldIndex])
		{
			//unlock next world
			GlobalVariables.levelStars[firstLockedWorldIndex][0] = 0;
			// Must come after SetNewTotalNumberOfStars, because the check above reads
			// totalPlayerStars, which must already include the new star. worldLevelUnlock becomes
			// e.g. "2_1#0_1" when world 2 opens.
			GlobalVariables.worldLevelUnlock = firstLockedWorldIndex + "_1#0_1";
		}

		// step is how many points the fill moves each frame. Dividing the gap by 60 means about 60
		// frames when stepSpeed is 1.
		float	step = 1;
		//calculate the new percent to be displayed on the star
		if (starsCollectedForThisLevel == 0)		// 0 -> 1
		{
			// With no star yet, all the level's points count toward the first star. The level's
			// points are then raised to the first threshold, so the saved score matches the star
			// just bought.
			pointsAlreadyCollectedForNextStar = pointsCollectedForThisLevel;
			// levelStarsDifficulty picks one of the five threshold tables, cases 0 to 4. Any other
			// value skips the fill animation and goes straight to the final star state.
			switch (GlobalVariables.levelStarsDifficulty[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel])
			{
				case 0:
					GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.starValuesLevel1[starsCollectedForThisLevel];
					// The next-star label is only set while fewer than 5 stars are held. That
					// keeps index starsCollectedForThisLevel + 1 at 4 or below.
					if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] < 5)
						LevelControler.Instance.pointsLeftForNextStar.text = (GlobalVariables.starValuesLevel1[starsCollectedForThisLevel + 1] - GlobalVariables.starValuesLevel1[starsCollectedForThisLevel]).ToString();
					GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();
					// Example: threshold 1000, collected 400, stepSpeed 1 gives step (1000 - 400)
					// / 60 = 10. The loop then shows 0.40, 0.41 … 1.00, about 61 frames.
					step = (GlobalVariables.starValuesLevel1[starsCollectedForThisLevel] - pointsAlreadyCollectedForNextStar) / 60 * stepSpeed;
					// The comparison uses >=, so the frame where the value equals the threshold is
					// drawn at a full 1.0 before the loop ends.
					while (GlobalVariables.starValuesLevel1[starsCollectedForThisLevel] >= pointsAlreadyCollectedForNextStar)
					{
						LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = pointsAlreadyCollectedForNextStar / GlobalVariables.starValuesLevel1[starsCollectedForThisLevel];
						pointsAlreadyCollectedForNextStar += step;
						// Waits about one frame per step, so the fill runs at frame rate, not over
						// a fixed time.
						yield return new WaitForSeconds(Time.deltaTime);
					}
					break;
				case 1:
					GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.starValuesLevel2[starsCollectedForThisLevel];
					if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] < 5)
						LevelControler.Instance.pointsLeftForNextStar.text = (GlobalVariables.starValuesLevel2[starsCollectedForThisLevel + 1] - GlobalVariables.starValuesLevel2[starsCollectedForThisLevel]).ToString();
					GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();
					step = (GlobalVariables.starValuesLevel2[starsCollectedForThisLevel] - pointsAlreadyCollectedForNextStar) / 60 * stepSpeed;
					while (GlobalVariables.starValuesLevel2[starsCollectedForThisLevel] >= pointsAlreadyCollectedForNextStar)
					{
						LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = pointsAlreadyCollectedForNextStar / GlobalVariables.starValuesLevel2[starsCollectedForThisLevel];
						pointsAlreadyCollectedForNextStar += step;
						yield return new WaitForSeconds(Time.deltaTime);
					}
					break;
				case 2:
					GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.starValuesLevel3[starsCollectedForThisLevel];
					if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] < 5)
						LevelControler.Instance.pointsLeftForNextStar.text = (GlobalVariables.starValuesLevel3[starsCollectedForThisLevel + 1] - GlobalVariables.starValuesLevel3[starsCollectedForThisLevel]).ToString();
					GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();
					step = (GlobalVariables.starValuesLevel3[starsCollectedForThisLevel] - pointsAlreadyCollectedForNextStar) / 60 * stepSpeed;
					while (GlobalVariables.starValuesLevel3[starsCollectedForThisLevel] >= pointsAlreadyCollectedForNextStar)
					{
						LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = pointsAlreadyCollectedForNextStar / GlobalVariables.starValuesLevel3[starsCollectedForThisLevel];
						pointsAlreadyCollectedForNextStar += step;
						yield return new WaitForSeconds(Time.deltaTime);
					}
					break;
				case 3:
					GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.starValuesLevel4[starsCollectedForThisLevel];
					if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] < 5)
						LevelControler.Instance.pointsLeftForNextStar.text = (GlobalVariables.starValuesLevel4[starsCollectedForThisLevel + 1] - GlobalVariables.starValuesLevel4[starsCollectedForThisLevel]).ToString();
					GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();
					step = (GlobalVariables.starValuesLevel4[starsCollectedForThisLevel] - pointsAlreadyCollectedForNextStar) / 60 * stepSpeed;
					while (GlobalVariables.starValuesLevel4[starsCollectedForThisLevel] >= pointsAlreadyCollectedForNextStar)
					{
						LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = pointsAlreadyCollectedForNextStar / GlobalVariables.starValuesLevel4[starsCollectedForThisLevel];
						pointsAlreadyCollectedForNextStar += step;
						yield return new WaitForSeconds(Time.deltaTime);
					}
					break;
				case 4:
					GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.starValuesLevel5[starsCollectedForThisLevel];
					if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] < 5)
						LevelControler.Instance.pointsLeftForNextStar.text = (GlobalVariables.starValuesLevel5[starsCollectedForThisLevel + 1] - GlobalVariables.starValuesLevel5[starsCollectedForThisLevel]).ToString();
					GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();
					step = (GlobalVariables.starValuesLevel5[starsCollectedForThisLevel] - pointsAlreadyCollectedForNextStar) / 60 * stepSpeed;
					while (GlobalVariables.starValuesLevel5[starsCollectedForThisLevel] >= pointsAlreadyCollectedForNextStar)
					{
						LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = pointsAlreadyCollectedForNextStar / GlobalVariables.starValuesLevel5[starsCollectedForThisLevel];
						pointsAlreadyCollectedForNextStar += step;
						yield return new WaitForSeconds(Time.deltaTime);
					}
					break;
			}
		}
		else
		{
			//get animators, play it and activate objects
			if (starsCollectedForThisLevel == 4)		// 4 -> 5
			{
				// Going from 4 to 5 stars swaps the "points to next star" display for the
				// all-stars display, since no next star exists.
				LevelControler.Instance.pointsToNextStarHolder.SetActive(false);
				LevelControler.Instance.allStarsCollectedHolder.SetActive(true);
			}
			///proverka za potek za index indexOutOfRange na GlobalVariables.worldRequirements[GlobalVariables.selectedWorld + 1]
			if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] == 3)
			{
				// The continue, home and replay buttons are shown again when the level has just
				// reached 3 stars and there is a level to continue to. That means either a later
				// level in this world, or this is the last level and a next world exists whose
				// star requirement totalPlayerStars already meets.
				if (GlobalVariables.selectedLevel < GlobalVariables.levelTypes[GlobalVariables.selectedWorld].Count - 1 || GlobalVariables.selectedLevel == GlobalVariables.levelTypes[GlobalVariables.selectedWorld].Count - 1 && GlobalVariables.selectedWorld + 1 < GlobalVariables.levelTypes.Length && GlobalVariables.totalPlayerStars >= GlobalVariables.worldRequirements[GlobalVariables.selectedWorld + 1])
				{
					// The buttons are hidden before being moved, so they appear only through the
					// arrival animations that follow.
					LevelControler.Instance.finishContinueButton.SetActive(false);
					LevelControler.Instance.finishHomeButton.SetActive(false);
					LevelControler.Instance.finishReplayButton.SetActive(false);

					// Fixed x offsets place the three buttons side by side. The y of each button
					// is kept.
					LevelControler.Instance.finishContinueButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(95.2f, LevelControler.Instance.finishContinueButton.GetComponent<RectTransform>().anchoredPosition.y);
					LevelControler.Instance.finishHomeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-45.7f, LevelControler.Instance.finishHomeButton.GetComponent<RectTransform>().anchoredPosition.y);
					LevelControler.Instance.finishReplayButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-140f, LevelControler.Instance.finishReplayButton.GetComponent<RectTransform>().anchoredPosition.y);

					LevelControler.Instance.finishContinueButton.GetComponent<Animator>().Play("FinishPopupContinueButtonArriving", 0, 0f);
					LevelControler.Instance.finishContinueButton.SetActive(true);
					// Each button starts 0.4 seconds after the one before, so they arrive one
					// after another.
					yield return new WaitForSeconds(0.4f);
					LevelControler.Instance.finishHomeButton.GetComponent<Animator>().Play("FinishPopupRetryButtonArriving", 0, 0f);
					LevelControler.Instance.finishHomeButton.SetActive(true);
					yield return new WaitForSeconds(0.4f);
					LevelControler.Instance.finishReplayButton.GetComponent<Animator>().Play("FinishPopupRetryButtonArriving", 0, 0f);
					LevelControler.Instance.finishReplayButton.SetActive(true);
				}
			}

			switch (GlobalVariables.levelStarsDifficulty[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel])
			{
				case 0:
					// Only the points past the previous star's threshold count toward the next
					// star. Example: thresholds 1000 and 2500, one star held, 1800 points gives
					// 800. The fill ratio is then 800 / 2500 = 0.32 at the start, and step is
					// (2500 - 800) / 60 ≈ 28.3 per frame with stepSpeed 1.
					pointsAlreadyCollectedForNextStar = pointsCollectedForThisLevel - GlobalVariables.starValuesLevel1[starsCollectedForThisLevel - 1];
					// As in the first branch, the stored points rise to the threshold of the star
					// just bought.
					GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.starValuesLevel1[starsCollectedForThisLevel];
					if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] < 5)
						LevelControler.Instance.pointsLeftForNextStar.text = (GlobalVariables.starValuesLevel1[starsCollectedForThisLevel + 1] - GlobalVariables.starValuesLevel1[starsCollectedForThisLevel]).ToString();
					GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();
					step = (GlobalVariables.starValuesLevel1[starsCollectedForThisLevel] - pointsAlreadyCollectedForNextStar) / 60 * stepSpeed;
					while (GlobalVariables.starValuesLevel1[starsCollectedForThisLevel] >= pointsAlreadyCollectedForNextStar)
					{
						LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = pointsAlreadyCollectedForNextStar / GlobalVariables.starValuesLevel1[starsCollectedForThisLevel];
						pointsAlreadyCollectedForNextStar += step;
						yield return new WaitForSeconds(Time.deltaTime);
					}
					break;
				case 1:
					pointsAlreadyCollectedForNextStar = pointsCollectedForThisLevel - GlobalVariables.starValuesLevel2[starsCollectedForThisLevel - 1];
					GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.starValuesLevel2[starsCollectedForThisLevel];
					if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] < 5)
						LevelControler.Instance.pointsLeftForNextStar.text = (GlobalVariables.starValuesLevel2[starsCollectedForThisLevel + 1] - GlobalVariables.starValuesLevel2[starsCollectedForThisLevel]).ToString();
					GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();
					step = (GlobalVariables.starValuesLevel2[starsCollectedForThisLevel] - pointsAlreadyCollectedForNextStar) / 60 * stepSpeed;
					while (GlobalVariables.starValuesLevel2[starsCollectedForThisLevel] >= pointsAlreadyCollectedForNextStar)
					{
						LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = pointsAlreadyCollectedForNextStar / GlobalVariables.starValuesLevel2[starsCollectedForThisLevel];
						pointsAlreadyCollectedForNextStar += step;
						yield return new WaitForSeconds(Time.deltaTime);
					}
					break;
				case 2:
					pointsAlreadyCollectedForNextStar = pointsCollectedForThisLevel - GlobalVariables.starValuesLevel3[starsCollectedForThisLevel - 1];
					GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.starValuesLevel3[starsCollectedForThisLevel];
					if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] < 5)
						LevelControler.Instance.pointsLeftForNextStar.text = (GlobalVariables.starValuesLevel3[starsCollectedForThisLevel + 1] - GlobalVariables.starValuesLevel3[starsCollectedForThisLevel]).ToString();
					GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();
					step = (GlobalVariables.starValuesLevel3[starsCollectedForThisLevel] - pointsAlreadyCollectedForNextStar) / 60 * stepSpeed;
					while (GlobalVariables.starValuesLevel3[starsCollectedForThisLevel] >= pointsAlreadyCollectedForNextStar)
					{
						LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = pointsAlreadyCollectedForNextStar / GlobalVariables.starValuesLevel3[starsCollectedForThisLevel];
						pointsAlreadyCollectedForNextStar += step;
						yield return new WaitForSeconds(Time.deltaTime);
					}
					break;
				case 3:
					pointsAlreadyCollectedForNextStar = pointsCollectedForThisLevel - GlobalVariables.starValuesLevel4[starsCollectedForThisLevel - 1];
					GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.starValuesLevel4[starsCollectedForThisLevel];
					if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] < 5)
						LevelControler.Instance.pointsLeftForNextStar.text = (GlobalVariables.starValuesLevel4[starsCollectedForThisLevel + 1] - GlobalVariables.starValuesLevel4[starsCollectedForThisLevel]).ToString();
					GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();
					step = (GlobalVariables.starValuesLevel4[starsCollectedForThisLevel] - pointsAlreadyCollectedForNextStar) / 60 * stepSpeed;
					while (GlobalVariables.starValuesLevel4[starsCollectedForThisLevel] >= pointsAlreadyCollectedForNextStar)
					{
						LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = pointsAlreadyCollectedForNextStar / GlobalVariables.starValuesLevel4[starsCollectedForThisLevel];
						pointsAlreadyCollectedForNextStar += step;
						yield return new WaitForSeconds(Time.deltaTime);
					}
					break;
				case 4:
					pointsAlreadyCollectedForNextStar = pointsCollectedForThisLevel - GlobalVariables.starValuesLevel5[starsCollectedForThisLevel - 1];
					GlobalVariables.levelPoints[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] = GlobalVariables.starValuesLevel5[starsCollectedForThisLevel];
					if (GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] < 5)
						LevelControler.Instance.pointsLeftForNextStar.text = (GlobalVariables.starValuesLevel5[starsCollectedForThisLevel + 1] - GlobalVariables.starValuesLevel5[starsCollectedForThisLevel]).ToString();
					GlobalVariables.globalVariables.SaveLevelPointsAndStarsToPrefs();
					step = (GlobalVariables.starValuesLevel5[starsCollectedForThisLevel] - pointsAlreadyCollectedForNextStar) / 60 * stepSpeed;
					while (GlobalVariables.starValuesLevel5[starsCollectedForThisLevel] >= pointsAlreadyCollectedForNextStar)
					{
						LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = pointsAlreadyCollectedForNextStar / GlobalVariables.starValuesLevel5[starsCollectedForThisLevel];
						pointsAlreadyCollectedForNextStar += step;
						yield return new WaitForSeconds(Time.deltaTime);
					}
					break;
			}
		}
		// The star slot indexed by the old count is the one just filled: particles on, full fill,
		// white color, and the win-star sound.
		LevelControler.Instance.levelStarFinishParticles[starsCollectedForThisLevel].SetActive(true);
		LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].color = Color.white; 
		LevelControler.Instance.levelFinishedStars[starsCollectedForThisLevel].fillAmount = 1;
		SoundManager.Instance.Play_WinStar();
	}

	/// <summary>
	/// Asks for a rewarded video with identifier 9. What the reward does is handled elsewhere.
	/// </summary>
	public void DoubleCoinsButtonClicked()
	{
		ZenvirixCMS.Instance.ShowVideoReward(9);
	}

	/// <summary>
	/// Places a UI element over a world position. The position goes to viewport coordinates (0 to
	/// 1) and then to a canvas-centred offset: viewport × canvas size − half the canvas size. The
	/// canvas is looked up by the name "Canvas" on every call.
	/// </summary>
	public void SetObjectPositionToCanvasPosition(GameObject obj, Vector3 worldPosition)
	{
		RectTransform CanvasRect=GameObject.Find("Canvas").GetComponent<RectTransform>();
		//get the world object position
		Vector2 ViewportPosition=Camera.main.WorldToViewportPoint(worldPosition);
		Vector2 WorldObject_ScreenPosition;
		// Example: canvas 800 wide, viewport x 0.75 gives 0.75 × 800 − 400 = 200.
		if (gameMode != 7 && gameMode != 6)
		{
			WorldObject_ScreenPosition=new Vector2(
		                                                   ((ViewportPosition.x*CanvasRect.sizeDelta.x)-(CanvasRect.sizeDelta.x*0.5f)),
		                                                   ((ViewportPosition.y*CanvasRect.sizeDelta.y)-(CanvasRect.sizeDelta.y*0.5f)));
		}
		else if (gameMode == 6)
		{
			// In game mode 6, only the object named "ObjectMissHolder" treats the argument as a
			// world position. Every other object treats it as a screen position.
			if (obj.name == "ObjectMissHolder")
			{
				WorldObject_ScreenPosition=new Vector2(
					((ViewportPosition.x*CanvasRect.sizeDelta.x)-(CanvasRect.sizeDelta.x*0.5f)),
					((ViewportPosition.y*CanvasRect.sizeDelta.y)-(CanvasRect.sizeDelta.y*0.5f)));
			}
			else
			{
				// Here the argument is read as a screen point. It goes to a world point first, and
				// then to viewport coordinates like the other branches.
				Vector2 worldPos = Camera.main.ScreenToWorldPoint(worldPosition);
				ViewportPosition=Camera.main.WorldToViewportPoint(worldPos);
				WorldObject_ScreenPosition=new Vector2(
					((ViewportPosition.x*CanvasRect.sizeDelta.x)-(CanvasRect.sizeDelta.x*0.5f)),
					((ViewportPosition.y*CanvasRect.sizeDelta.y)-(CanvasRect.sizeDelta.y*0.5f)));
			}
		}
		else
		{
			// In game mode 7 the viewport x is halved first. For example 0.75 on an 800-wide
			// canvas gives 0.375 × 800 − 400 = −100, while y uses the normal mapping.
			WorldObject_ScreenPosition=new Vector2(
				((ViewportPosition.x/2*CanvasRect.sizeDelta.x)-(CanvasRect.sizeDelta.x*0.5f)),
				((ViewportPosition.y*CanvasRect.sizeDelta.y)-(CanvasRect.sizeDelta.y*0.5f)));
		}
		//now you can set the position of the ui element
		obj.GetComponent<RectTransform>().anchoredPosition=WorldObject_ScreenPosition;
	}

	/// <summary>
	/// Reads the comma-separated difficulty list for the selected world from PlayerPrefs and keeps
	/// it in difficultiesByLevels. The entry for the selected level then picks the hidden-object
	/// count.
	/// </summary>
	public int GetNumberOfHiddenObjects()
	{
		difficultiesByLevels = PlayerPrefs.GetString("Difficulties_World" + GlobalVariables.selectedWorld).Split(',');

		// The stored string needs an integer entry at the selected level's index. Otherwise the
		// indexing or int.Parse throws.
		int		levelDifficultyIndex = int.Parse(difficultiesByLevels[GlobalVariables.selectedLevel]);

		// Every mode other than 7 looks the count up in hiddenObjectsByDifficulty by difficulty
		// index.
		if (gameMode != 7)
			return GlobalVariables.hiddenObjectsByDifficulty[levelDifficultyIndex];
		else
		{
			// Mode 7 uses fixed counts: difficulty 0 → 4, 1 → 6, 2 → 8. Any other index falls back
			// to 4.
			switch (levelDifficultyIndex)
			{
				case 0:																
					return 4;
				case 1:
					return 6;
				case 2:
					return 8;
				default:
					return 4;
			}
		}
	}

	/// <summary>
	/// Same PlayerPrefs read as GetNumberOfHiddenObjects. It also refreshes difficultiesByLevels
	/// and returns only the selected level's index.
	/// </summary>
	public int GetDifficultyIndex()
	{
		difficultiesByLevels = PlayerPrefs.GetString("Difficulties_World" + GlobalVariables.selectedWorld).Split(',');
		return int.Parse(difficultiesByLevels[GlobalVariables.selectedLevel]);
	}

	/// <summary>
	/// Raises the selected level's difficulty by one, capped at 2, and writes the list back. It
	/// uses the cached difficultiesByLevels, so GetNumberOfHiddenObjects or GetDifficultyIndex must
	/// run before it.
	/// </summary>
	public void SetPrefsForDifficultiesForSelectedWorld()
	{
		int		levelDifficultyIndex = int.Parse(difficultiesByLevels[GlobalVariables.selectedLevel]);
		if (levelDifficultyIndex < 2)
		{
			levelDifficultyIndex++;						
			difficultiesByLevels[GlobalVariables.selectedLevel] = levelDifficultyIndex.ToString();
			// Example: "0,1,2" with level 1 selected becomes "0,2,2". A level already at 2 leaves
			// the stored string as it is.
			string levelDifficulty = string.Join(",", difficultiesByLevels);
			PlayerPrefs.SetString("Difficulties_World" + GlobalVariables.selectedWorld, levelDifficulty);
		}
	}

	/// <summary>
	/// Every object in ambientAndIdleSounds must carry an ObjectSound component, or GetComponent
	/// returns null here.
	/// </summary>
	public void StopAllAmbientAndIdleSounds()
	{
		if (ambientAndIdleSounds.Count > 0)
		{
			for (int x = 0; x < ambientAndIdleSounds.Count; x++)
			{
				ambientAndIdleSounds[x].GetComponent<ObjectSound>().StopInvokingPlayAudioSound();
			}
		}
	}

	/// <summary>
	/// Mirror of StopAllAmbientAndIdleSounds. It restarts each object's repeating sound with the
	/// same ObjectSound requirement.
	/// </summary>
	public void PlayAllAmbientAndIdleSounds()
	{
		if (ambientAndIdleSounds.Count > 0)
		{
			for (int x = 0; x < ambientAndIdleSounds.Count; x++)
			{
				ambientAndIdleSounds[x].GetComponent<ObjectSound>().StartInvokingPlayAudioSound();
			}
		}
	}

	/// <summary>
	/// The check on the loading overlay stops a second tap from starting another transition.
	/// BackToMainMenuCoroutine turns that overlay on.
	/// </summary>
	public void BackToMainMenu()
	{
		if (!LevelControler.Instance.loadingHolder.activeInHierarchy)
		{
			// All three finish buttons are disabled so home, replay and continue can't run at the
			// same time.
			LevelControler.Instance.finishHomeButton.GetComponent<Button>().enabled = false;
			LevelControler.Instance.finishReplayButton.GetComponent<Button>().enabled = false;
			LevelControler.Instance.finishContinueButton.GetComponent<Button>().enabled = false;
			StartCoroutine(BackToMainMenuCoroutine());
			SoundManager.Instance.Play_ButtonClick();
			SoundManager.Instance.Stop_GameplayMusic();


			// Both branches cancel the native ad's loading. Without the remove-ads purchase the
			// ads are only hidden; with it they are removed completely.
			if (!GlobalVariables.removeAdsBought)
			{
				LevelControler.Instance.pausePanel.transform.Find("PauseNativeAdHolder").GetComponent<FacebookNativeAd>().CancelLoading();
				LevelControler.Instance.pausePanel.transform.Find("PauseNativeAdHolder").GetComponent<FacebookNativeAd>().HideBothAds();
			}
			else
			{
				LevelControler.Instance.pausePanel.transform.Find("PauseNativeAdHolder").GetComponent<FacebookNativeAd>().CancelLoading();
				LevelControler.Instance.pausePanel.transform.Find("PauseNativeAdHolder").GetComponent<FacebookNativeAd>().RemoveAdCompletly();
			}
			// The game-over interstitial is only requested from the game over panel, and only when
			// isAmazon is false.
			if (LevelControler.Instance.gameOverPanel.activeInHierarchy && !GlobalVariables.isAmazon)
			{
				ZenvirixCMS.Instance.ShowInterstitial(ZenvirixCMS.gameOverInterstitial);
			}
		}
	}
	 
	/// <summary>
	/// Sets the scene to load and the depart flag, plays the loading overlay arrival, and loads
	/// "LoadingScene" after 1.1 seconds. The globals are set first, so they already hold the main
	/// menu target when that scene loads.
	/// </summary>
	IEnumerator BackToMainMenuCoroutine()
	{
		GlobalVariables.playLoadingDepartAnimation = true;
		GlobalVariables.sceneToLoad = "MainMenu";
		LevelControler.Instance.loadingHolder.SetActive(true);
		LevelControler.Instance.loadingHolder.transform.GetChild(0).GetComponent<Animator>().Play("LoadingTransitionArriving", 0, 0f);
		yield return new WaitForSeconds(1.1f);
		Application.LoadLevel("LoadingScene");
	}

	/// <summary>
	/// Same tap guard and button locking as BackToMainMenu, but it starts ReplayLevelCoroutine and
	/// doesn't touch the native ads.
	/// </summary>
	public void ReplayLevel()
	{
		if (!LevelControler.Instance.loadingHolder.activeInHierarchy)
		{
			LevelControler.Instance.finishHomeButton.GetComponent<Button>().enabled = false;
			LevelControler.Instance.finishReplayButton.GetComponent<Button>().enabled = false;
			LevelControler.Instance.finishContinueButton.GetComponent<Button>().enabled = false;
			StartCoroutine(ReplayLevelCoroutine());
			SoundManager.Instance.Play_ButtonClick();
			SoundManager.Instance.Stop_GameplayMusic();
			if (LevelControler.Instance.gameOverPanel.activeInHierarchy && !GlobalVariables.isAmazon)
			{
				ZenvirixCMS.Instance.ShowInterstitial(ZenvirixCMS.gameOverInterstitial);
			}
		}
	}

	/// <summary>
	/// Moves the selection forward at least once, wrapping to level 0 of the next world after a
	/// world's last level. Levels of type 10 whose star value isn't 0 are skipped.
	/// </summary>
	public void ContinueToNextLevel()
	{
		do
		{
			if (GlobalVariables.selectedLevel < GlobalVariables.levelTypes[GlobalVariables.selectedWorld].Count - 1)
				GlobalVariables.selectedLevel++;
			else
			{
				GlobalVariables.selectedWorld++;
				GlobalVariables.selectedLevel = 0;
			}
		} while (GlobalVariables.levelTypes[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] == 10 && GlobalVariables.levelStars[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel] != 0);
		// Clears the unlock marker set by FillStar, then loads the mode and location of the new
		// level.
		GlobalVariables.worldLevelUnlock = string.Empty;
		GlobalVariables.gameMode = GlobalVariables.levelTypes[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel];
		GlobalVariables.locationIndex = GlobalVariables.levelLocations[GlobalVariables.selectedWorld][GlobalVariables.selectedLevel];
		// Location 0 is replaced by the last entry of storyLocations, parsed as an integer.
		if (GlobalVariables.locationIndex == 0)
			GlobalVariables.locationIndex = int.Parse(GlobalVariables.storyLocations[GlobalVariables.storyLocations.Count - 1]);
		
		LevelControler.Instance.finishHomeButton.GetComponent<Button>().enabled = false;
		LevelControler.Instance.finishReplayButton.GetComponent<Button>().enabled = false;
		LevelControler.Instance.finishContinueButton.GetComponent<Button>().enabled = false;
		SoundManager.Instance.Stop_GameplayMusic();
		// Arriving at world 1, level 0 shows the rate popup once, unless the two rating keys in
		// PlayerPrefs already hold the compared values. Storing "Rate2" stops it from showing
		// again. This branch starts no level load itself.
		if (GlobalVariables.selectedWorld == 1 && GlobalVariables.selectedLevel == 0 && PlayerPrefs.GetInt("Rate2") != 27 && PlayerPrefs.GetInt("AlreadyRated") != 7)
		{
			LevelControler.Instance.menuManager.ShowPopUpMenu(LevelControler.Instance.ratePopup);
			PlayerPrefs.SetInt("Rate2", 27);
			PlayerPrefs.Save();
		}
		else if (GlobalVariables.locationIndex >= AssetBundleManager.minNumberForAssetBundles)
		{
			// Locations at or above minNumberForAssetBundles go through the asset bundle download
			// check instead of loading straight away.
			AssetBundleManager.Instance.AssetBundleDownloadSceneCheck();
		}
		else
			StartCoroutine("ReplayLevelCoroutine");
	}
}
