// Stand-in for Android Native Plugin's AndroidSocialGate: the Android share sheet; the share is
// reported instead of sent.
using UnityEngine;

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern = "")
	{
		string what = "Share: screenshot";
		if (texture != null)
		{
			what += " " + texture.width + "x" + texture.height;
		}
		if (!string.IsNullOrEmpty(caption))
		{
			what += " \"" + caption + "\"";
		}
		if (!string.IsNullOrEmpty(message))
		{
			what += " " + message;
		}
		EngineHost.Report(what);
	}
}
