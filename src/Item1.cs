/*
 * On entering a trigger tagged Enemy, deals its damage once and deactivates itself.
 */
using UnityEngine;

public class Item1: MonoBehaviour {
	[SerializeField]
	int damage;

	void OnTriggerEnter2D (Collider2D colli)
	{

		if (colli.gameObject.tag == "Enemy") {
			print ("Cham Enemy");
			colli.gameObject.GetComponent<Enemy> ().LossHeartEnemy (damage);
			gameObject.SetActive (false);
		}
	}
}
