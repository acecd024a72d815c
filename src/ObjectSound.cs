using UnityEngine;

// An ambient or idle sound of the level that plays again every repeatTime seconds.
[RequireComponent(typeof(AudioSource))]
public class ObjectSound : MonoBehaviour
{
	public float repeatTime = 5f;

	public void StartInvokingPlayAudioSound()
	{
		CancelInvoke("PlayAudioSound");
		InvokeRepeating("PlayAudioSound", repeatTime, repeatTime);
	}

	public void StopInvokingPlayAudioSound()
	{
		CancelInvoke("PlayAudioSound");
		GetComponent<AudioSource>().Stop();
	}

	void PlayAudioSound()
	{
		GetComponent<AudioSource>().Play();
	}
}
