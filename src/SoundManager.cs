/*
 * Plays all game audio from one object that survives scene loads. There are four looping effect
 * channels, a round-robin pool of one-shot sources and a randomly picked music track. The sound
 * and music on/off states are stored in PlayerPrefs under "SoundNormal" and "SoundTrack", both
 * defaulting to on. Every effect call checks the sound flag first, while music is silenced by
 * volume alone.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	[SerializeField]
	private AudioSource sourceLoopLaze;

	[SerializeField]
	private AudioSource sourceLoopSlow;

	[SerializeField]
	private AudioSource sourceLoopBurnFire;

	[SerializeField]
	private AudioSource sourceLoopLight;

	[SerializeField]
	private AudioSource musicSource;

	[SerializeField]
	private AudioSource[] arrSourceSinger;

	[SerializeField]
	private AudioClip[] clipMusic;

	public AudioClip clipUpLevel;

	public AudioClip clipUpComplete;

	public AudioClip clipHellFire;

	public AudioClip clipButtonTargetNearest;

	public AudioClip clipButtonTargetStrongest;

	public AudioClip clipButtonTargetWeakest;

	public AudioClip clipButtonSell;

	[SerializeField]
	private TextMesh textButtonSoundNormal;

	[SerializeField]
	private TextMesh textButtonSoundTrack;

	private float timeRepeatMusic = 23f;

	/// <summary>
	/// The id of the last caller of each loop channel; -10 means no caller yet.
	/// </summary>
	private int lazeOldIndex = -10;

	private int slowOldIndex = -10;

	private int burnFireOldIndex = -10;

	private int lightOldIndex = -10;

	public static SoundManager instan;

	/// <summary>
	/// Next slot in arrSourceSinger for PlaySingle; it wraps to 0.
	/// </summary>
	private int countSound;

	private void Start()
	{
		if (SoundManager.instan == null)
		{
			SoundManager.instan = this;
		}
		else if (SoundManager.instan != this)
		{
			Destroy(gameObject);
		}
		// Applies the saved sound setting and relabels the menu button to match.
		if (this.StartScenePlaySoundNormal())
		{
			this.textButtonSoundNormal.text = "Sound On";
			this.PlayAllSoundLoop();
		}
		else
		{
			this.textButtonSoundNormal.text = "Sound Off";
		}
		if (this.StartScenePlaySoundTrack())
		{
			this.textButtonSoundTrack.text = "Music On";
		}
		else
		{
			this.textButtonSoundTrack.text = "Music Off";
		}
		// The interval is read once here, so later changes to timeRepeatMusic in RandomizeMusic do not alter
		// the repeat rate, which stays 23 seconds.
		InvokeRepeating("RandomSoundTrack", 0f, this.timeRepeatMusic);
		DontDestroyOnLoad(gameObject);
	}

	private bool StartScenePlaySoundNormal()
	{
		// Both branches write the flag back, so a missing key is saved as on.
		if (PlayerPrefs.GetInt("SoundNormal", 1) == 1)
		{
			this.OnAllSoundNormal();
			return true;
		}
		this.OffAllSoundNormal();
		return false;
	}

	private bool StartScenePlaySoundTrack()
	{
		if (PlayerPrefs.GetInt("SoundTrack", 1) == 1)
		{
			this.OnSoundTrack();
			return true;
		}
		this.OffSoundTrack();
		return false;
	}

	/// <summary>
	/// Flips the sound setting and returns the new state: true means now on.
	/// </summary>
	public bool ControlSoundNormal()
	{
		if (PlayerPrefs.GetInt("SoundNormal", 1) == 1)
		{
			this.OffAllSoundNormal();
			return false;
		}
		this.OnAllSoundNormal();
		return true;
	}

	public bool ControlSoundTrack()
	{
		if (PlayerPrefs.GetInt("SoundTrack", 1) == 1)
		{
			this.OffSoundTrack();
			return false;
		}
		this.OnSoundTrack();
		return true;
	}

	private void OffAllSoundNormal()
	{
		PlayerPrefs.SetInt("SoundNormal", 0);
		this.sourceLoopBurnFire.enabled = false;
		// Clips are cleared as well, so turning sound back on leaves the loops silent until the
		// next Play call.
		this.sourceLoopBurnFire.clip = null;
		this.sourceLoopLaze.enabled = false;
		this.sourceLoopLaze.clip = null;
		this.sourceLoopSlow.enabled = false;
		this.sourceLoopSlow.clip = null;
		this.sourceLoopLight.enabled = false;
		this.sourceLoopLight.clip = null;
		foreach (AudioSource audioSource in this.arrSourceSinger)
		{
			audioSource.enabled = false;
		}
	}

	private void OnAllSoundNormal()
	{
		PlayerPrefs.SetInt("SoundNormal", 1);
		this.sourceLoopBurnFire.enabled = true;
		this.sourceLoopLaze.enabled = true;
		this.sourceLoopSlow.enabled = true;
		this.sourceLoopLight.enabled = true;
		foreach (AudioSource audioSource in this.arrSourceSinger)
		{
			// Re-enabling gives no clips back to the loop channels.
			audioSource.enabled = true;
		}
	}

	private bool CheckOffSoundNormal()
	{
		return PlayerPrefs.GetInt("SoundNormal", 1) == 0;
	}

	private void OnSoundTrack()
	{
		PlayerPrefs.SetInt("SoundTrack", 1);
		this.musicSource.volume = 1f;
	}

	private void OffSoundTrack()
	{
		PlayerPrefs.SetInt("SoundTrack", 0);
		// Music is only muted, so the track keeps playing and RandomizeMusic will not switch it
		// while it runs.
		this.musicSource.volume = 0f;
	}

	private void RandomSoundTrack()
	{
		this.RandomizeMusic(this.clipMusic);
	}

	public void StopAllSoundLoop()
	{
		// Stop keeps each assigned clip, so PlayAllSoundLoop can resume it.
		this.sourceLoopBurnFire.Stop();
		this.sourceLoopLaze.Stop();
		this.sourceLoopSlow.Stop();
		this.sourceLoopLight.Stop();
	}

	public void PlayAllSoundLoop()
	{
		this.sourceLoopBurnFire.Play();
		this.sourceLoopLaze.Play();
		this.sourceLoopSlow.Play();
		this.sourceLoopLight.Play();
		this.sourceLoopBurnFire.volume = 1f;
		this.sourceLoopLaze.volume = 1f;
		this.sourceLoopSlow.volume = 1f;
		this.sourceLoopLight.volume = 1f;
	}

	public void PlayLazeLoop(AudioClip clip, int id)
	{
		if (this.CheckOffSoundNormal())
		{
			return;
		}
		// The caller's id takes ownership of the channel. A matching Stop call is needed to
		// silence it.
		this.lazeOldIndex = id;
		this.sourceLoopLaze.clip = clip;
		this.sourceLoopLaze.Play();
	}

	public void StopLazeLoop(AudioClip clip, int id)
	{
		if (this.CheckOffSoundNormal())
		{
			return;
		}
		// Only the most recent caller can stop the loop. If A plays with id 3 and B then plays
		// with id 7, A's stop with id 3 is ignored.
		if (this.lazeOldIndex != id)
		{
			return;
		}
		this.sourceLoopLaze.Stop();
		this.sourceLoopLaze.clip = null;
	}

	public void PlaySlowLoop(AudioClip clip, int id)
	{
		if (this.CheckOffSoundNormal())
		{
			return;
		}
		this.slowOldIndex = id;
		this.sourceLoopSlow.clip = clip;
		this.sourceLoopSlow.Play();
	}

	public void StopSlowLoop(AudioClip clip, int id)
	{
		if (this.CheckOffSoundNormal())
		{
			return;
		}
		if (this.slowOldIndex != id)
		{
			return;
		}
		this.sourceLoopSlow.Stop();
		this.sourceLoopSlow.clip = null;
	}

	public void PlayBurnFireLoop(AudioClip clip, int id)
	{
		if (this.CheckOffSoundNormal())
		{
			return;
		}
		this.burnFireOldIndex = id;
		this.sourceLoopBurnFire.clip = clip;
		this.sourceLoopBurnFire.Play();
	}

	public void StopBurnFireLoop(AudioClip clip, int id)
	{
		if (this.CheckOffSoundNormal())
		{
			return;
		}
		if (id != this.burnFireOldIndex)
		{
			return;
		}
		this.sourceLoopBurnFire.Stop();
		this.sourceLoopBurnFire.clip = null;
	}

	public void PlayLightLoop(AudioClip clip, int id)
	{
		if (this.CheckOffSoundNormal())
		{
			return;
		}
		this.lightOldIndex = id;
		this.sourceLoopLight.clip = clip;
		this.sourceLoopLight.Play();
	}

	public void StopLightLoop(AudioClip clip, int id)
	{
		if (this.CheckOffSoundNormal())
		{
			return;
		}
		if (id != this.lightOldIndex)
		{
			return;
		}
		this.sourceLoopLight.Stop();
		this.sourceLoopLight.clip = null;
	}

	public void PlaySingle(AudioClip clip)
	{
		if (this.CheckOffSoundNormal())
		{
			return;
		}
		// Round-robin: with 4 sources, the fifth call reuses source 0 and cuts off whatever it was
		// playing.
		if (this.countSound >= this.arrSourceSinger.Length)
		{
			this.countSound = 0;
		}
		this.arrSourceSinger[this.countSound].clip = clip;
		this.arrSourceSinger[this.countSound].Play();
		this.countSound++;
	}

	public void RandomizeMusic(AudioClip[] clip)
	{
		// The integer Range excludes the upper bound, so any clip index can be picked. The array
		// needs at least one clip.
		int indexClip = UnityEngine.Random.Range(0, clip.Length);
		// A new track is chosen only after the current one has finished.
		if (!this.musicSource.isPlaying)
		{
			this.musicSource.clip = clip[indexClip];
			this.timeRepeatMusic = UnityEngine.Random.Range(clip[indexClip].length + 24f, clip[indexClip].length + 28f);
			this.musicSource.Play();
		}
	}
}
