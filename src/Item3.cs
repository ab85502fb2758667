/*
 * Moves this object toward tra_PosTarget by speedMove / 100 units per frame and deactivates it on
 * arrival.
 */
using System.Collections;
using UnityEngine;

public class Item3 : MonoBehaviour {
	[SerializeField]
	float speedMove;

	[SerializeField]
	Transform tra_PosTarget;

	void Start ()
	{
		StartCoroutine (MovetowarToPos1 (tra_PosTarget));

	}

	IEnumerator MovetowarToPos1 (Transform posTarget)
	{
		speedMove = speedMove / 100;
		// MoveTowards lands exactly on the target once within one step, so the exact != comparison
		// ends the loop; a moving target keeps it running.
		while (transform.position != posTarget.position) {
				Vector3 positionMediate = Vector3.MoveTowards (transform.position, posTarget.position, speedMove);
				transform.position = positionMediate;
				yield return null;
		}
		gameObject.SetActive (false);
	}

}
