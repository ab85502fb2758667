/*
 * Plays an opening or a closing clip through the shared SoundManager.instan, and both private
 * entry points pass their clip to CallSound.
 */
using UnityEngine;

public class SoundWellComeScenePlay : MonoBehaviour {
	[SerializeField]
	private AudioClip clipCloseWellCome;
	[SerializeField]
	private AudioClip clipOpenWellCome;


	private void SoundCloseWellCome(){
		CallSound (clipCloseWellCome);
	}
	private void SoundOpenWellCome(){
		CallSound (clipOpenWellCome);
	}

	private void CallSound(AudioClip clip){
		SoundManager.instan.PlaySingle (clip);
	}

}
