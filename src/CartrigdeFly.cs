using UnityEngine;

/// <summary>
/// A shot in flight: moves to posTarget at speedMove (world units a second), does its damage to
/// the enemies there and hides.
/// </summary>
public class CartrigdeFly : MonoBehaviour {
	[HideInInspector]
	public float speedMove;
	[HideInInspector]
	public Vector3 posTarget;
	[HideInInspector]
	public float damage;

	[SerializeField]
	float radiusDamage = 0.3f;
	[SerializeField]
	LayerMask layerEnemy = 1 << (int)LayerIndex.Enemy;

	void Update ()
	{
		transform.position = Vector3.MoveTowards (transform.position, posTarget, speedMove * Time.deltaTime);
		if (Vector2.Distance (transform.position, posTarget) < 0.01f) {
			Collider2D[] lisEnemy = Physics2D.OverlapCircleAll (posTarget, radiusDamage, layerEnemy);
			foreach (Collider2D cc in lisEnemy) {
				if (cc != null && cc.gameObject.tag == "Enemy") {
					Enemy enemy = cc.gameObject.GetComponent<Enemy> ();
					enemy.LossHeartEnemy (damage);
					enemy.EffectWhenCatrigded ((int)TypeCatrigdeEffect.Rocket);
				}
			}
			gameObject.SetActive (false);
		}
	}
}
