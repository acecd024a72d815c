/*
 * Plays or stops four audio sources wired by Scenes; Awake keeps its root across scene loads, so
 * Instance stays valid after Splash.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public AudioSource addCoinsSound;
	public AudioSource winStarSound;
	public AudioSource buttonClickSound;
	public AudioSource gameplayMusic;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Play_AddCoins()
	{
		addCoinsSound.Play();
	}

	public void Play_WinStar()
	{
		winStarSound.Play();
	}

	public void Play_ButtonClick()
	{
		buttonClickSound.Play();
	}

	public void Stop_GameplayMusic()
	{
		gameplayMusic.Stop();
	}
}
