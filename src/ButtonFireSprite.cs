/*
 * Serializable grouping of a fire-buying button, its price text object and its price.
 */
using UnityEngine;

[System.Serializable]
public class ButtonFireSprite{
	public GameObject buttonBuyFire;
	public GameObject moneyBuyFireText;
	public int moneyBuy;
}
