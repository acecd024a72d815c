using UnityEngine;

public class LanguageManager : MonoBehaviour
{
	// The index of the player's language in every list of translations.
	public static int selectedLanguage;
}
