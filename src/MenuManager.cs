/*
 * Shows and hides menus by switching objects on and off. The pop-up variants also restart
 * PopUpArriving on the menu's AnimationHolder Animator, and the dialog text methods find
 * PopupDialog by name, so it must be active.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
	public void ShowMenu(GameObject menu)
	{
		menu.SetActive(true);
	}

	public void CloseMenu(GameObject menu)
	{
		menu.SetActive(false);
	}

	public void ShowPopUpMenu(GameObject popUp)
	{
		popUp.SetActive(true);
		// Throws when the pop-up has no AnimationHolder child with an Animator.
		popUp.transform.Find("AnimationHolder").GetComponent<Animator>().Play("PopUpArriving", 0, 0f);
	}

	public void ShowPopUpDialogTitleText(string title)
	{
		GameObject popUpDialog = GameObject.Find("PopupDialog");
		popUpDialog.transform.Find("AnimationHolder/RatePopup/Header/TextLevel").GetComponent<Text>().text = title;
		ShowPopUpMenu(popUpDialog);
	}

	public void ShowPopUpDialogCustomMessageText(string message)
	{
		GameObject.Find("PopupDialog").transform.Find("AnimationHolder/RatePopup/TextHolder/Text").GetComponent<Text>().text = message;
	}
}
