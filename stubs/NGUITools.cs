// Stand-in for NGUI's NGUITools (NGUI plug-in): the helper that clears a widget's children.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Destroys every child of t (at frame end, as Object.Destroy does).</summary>
	public static void DestroyChildren(Transform t)
	{
		if (t == null)
		{
			return;
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Object.Destroy(t.GetChild(i).gameObject);
		}
	}
}
