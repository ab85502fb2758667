// Stand-in for NGUI's UIButton (NGUI plug-in): a click on the button's collider runs its onClick list.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// The engine sends OnMouseUp to the collider under the pointer; the button only answers while
	/// its BoxCollider is enabled, as NGUI ignores buttons whose collider is off.
	/// </summary>
	void OnMouseUp()
	{
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		if (boxCollider != null && boxCollider.enabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
