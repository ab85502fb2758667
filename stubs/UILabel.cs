// Stand-in for NGUI's UILabel (NGUI plug-in): a widget showing a text with a colour.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = new Color(1f, 1f, 1f, 1f);
}
