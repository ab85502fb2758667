/*
 * Plays the welcome open or close clip through SoundSceneBegin's single source, so that source's
 * sound setting applies.
 */
using UnityEngine;

public class SoundWellCome : MonoBehaviour {
	[SerializeField]
	AudioClip clipCloseWellCome;
	[SerializeField]
	AudioClip clipOpenWellCome;

	void SoundCloseWellCome()
	{
		CallSound(clipCloseWellCome);
	}

	void SoundOpenWellCome()
	{
		CallSound(clipOpenWellCome);
	}

	void CallSound(AudioClip clip)
	{
		SoundSceneBegin.instan.PlaySingle(clip);
	}
}
