/*
 * Keeps one persistent background-music object across scene loads and switches it between a title
 * track and a stage track.
 */
using UnityEngine;

public class MusicSingleton : MonoBehaviour {

	public AudioSource bgm_01;
	public AudioSource bgm_02;
	public AudioSource se_01;
	public AudioSource se_02;

	private enum CurrentBGM
	{
		title,
		stage
	};
	CurrentBGM current_bgm;
	
	static MusicSingleton instance = null;
	public static MusicSingleton Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		current_bgm = CurrentBGM.title;
		// A later copy hands its bgm_01 clip and volume to the surviving instance, restarting
		// playback only if the clip differs, then destroys itself.
		if (instance != null && instance != this)
		{
			bgm_01.Stop();
			if (instance.bgm_01.clip != bgm_01.clip)
			{
				instance.bgm_01.clip = bgm_01.clip;
				instance.bgm_01.volume = bgm_01.volume;
				instance.bgm_01.Play();
			}
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		bgm_01.Play();
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Update () {
	}

	public void PlayBGM02 ()
	{
		// The stop and play happen only on a real change, so repeated calls don't restart the
		// track.
		if (current_bgm == CurrentBGM.title)
		{
			bgm_01.Stop();
			bgm_02.Play();
		}

		current_bgm = CurrentBGM.stage;
	}

	public void PlayBGM01 ()
	{
		if (current_bgm == CurrentBGM.stage)
		{
			bgm_02.Stop();
			bgm_01.Play();
		}

		current_bgm = CurrentBGM.title;
	}
}
