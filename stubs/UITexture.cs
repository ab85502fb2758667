// Stand-in for NGUI's UITexture (NGUI plug-in): a widget drawing one texture with a tint.
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public Texture mainTexture;
}
