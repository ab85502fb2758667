/*
 * Sets the map-selected flag and forwards to the Pobup banner, the begin-scene rope and the
 * loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SetAnimationNextScene : MonoBehaviour {
	[HideInInspector]
	public bool isSelectMap;
	public static SetAnimationNextScene instan;
	[SerializeField]
	Transform posGooglePlus;

	void Awake()
	{
		if(instan == null)instan = this;
	}

	/// <summary>
	/// play ani finish.
	/// </summary>
	void FinishAnimationSelectMap()
	{
		isSelectMap = true;

		// Any exception is swallowed, including a missing Pobup instance, so the flag above stays
		// set.
		try{
			Pobup.instan.DisplayPobupMission();
		}
		catch{}
	}

	void OffPopup()
	{
		try{
			Pobup.instan.OffPobopUp();
		}catch{}
	}

	void OnPopUp()
	{
		try{
			Pobup.instan.OnPobopUp();
        }catch{}
	}

	public void ShowRope()
	{
		ControllerSeneBegin.instan.DisPlayRope();
	}

	void WhenCloseLoadScenePlay()
	{
		Application.LoadLevel("SceneLoading");
	}
}
