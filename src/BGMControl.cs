/*
 * Mutes this object's AudioSource whenever SoundManager's music setting is off, and checks again
 * on each change event.
 */
using UnityEngine;

public class BGMControl : MonoBehaviour
{

	AudioSource bgmAudio;

	void Awake ()
	{
		bgmAudio = GetComponent<AudioSource> ();
		SoundManager.onEnabledMusic += HandleActivedBGM;
		UpdateBGM ();
	
	}

	void HandleActivedBGM (bool actived)
	{
		UpdateBGM ();
	}

	void UpdateBGM ()
	{
		bgmAudio.mute = !SoundManager.EnableMusic;
	}

	void OnDestroy ()
	{
		// The event is static, so the handler must be removed here.
		SoundManager.onEnabledMusic -= HandleActivedBGM;
	}


}
