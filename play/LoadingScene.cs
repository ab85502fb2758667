using UnityEngine;

/// <summary>
/// The SceneLoading scene: a camera, a "Loading..." text and LoadScenePlay, which loads GamePlay at
/// once.
/// </summary>
public static class LoadingScene
{
	public static void BuildScene()
	{
		Build.Camera("Main Camera", 0f, 0f, 5f, 0f, null, "MainCamera");
		Build.Text("TextLoading", null, 0f, 0f, "Loading...");
		Build.Obj("LoadScenePlay").AddComponent<LoadScenePlay>();
	}
}
