using UnityEngine;

public class SoundSceneBegin : MonoBehaviour {
	[SerializeField]
	AudioClip[] clipMusic;
	[SerializeField]
	AudioSource sourceSingle;
	[SerializeField]
	AudioSource sourceMusic;
	public static SoundSceneBegin instan;

	void Start()
	{
		// Play runs before the preferences are applied. Disabling a source afterwards silences it,
		// and both default to on.
		if(instan == null)instan = this;
		SoundTrack(clipMusic);
		ControlSoundNormal();
		ControlSoundTrack();
	}

	/// <summary>
	/// Controls the sound normal.
	/// </summary>
	void ControlSoundNormal()
	{
		if(PlayerPrefs.GetInt("SoundNormal",1) == 1)
		{
			sourceSingle.enabled = true;
		}
		else{
			sourceSingle.enabled = false;
		}
	}
	/// <summary>
	/// Controls the sound track.
	/// </summary>
	void ControlSoundTrack()
	{
		if(PlayerPrefs.GetInt("SoundTrack",1) == 1)
		{
			sourceMusic.enabled = true;
		}else{
			sourceMusic.enabled = false;
		}
	}
	/// <summary>
	///  PlaySingle the specified clip.
	/// </summary>
	/// <param name="clip">Clip.</param>
	public void PlaySingle(AudioClip clip)
	{
		sourceSingle.clip = clip;
		sourceSingle.Play();
	}
	/// <summary>
	///  SoundTrack the specified clip.
	/// </summary>
	/// <param name="clip">Clip.</param>
	void SoundTrack(AudioClip[] clip)
	{
		// clipMusic must hold at least one clip, or indexing fails.
		int i = UnityEngine.Random.Range(0, clip.Length);
		sourceMusic.clip = clip[i];
		sourceMusic.Play();
	}


}
