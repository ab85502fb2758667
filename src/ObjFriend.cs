using UnityEngine;

/// <summary>
/// A Facebook friend: id, name, score (the friend's highest map) and picture.
/// </summary>
public class ObjFriend
{
	public string id;
	public string name;
	public int score;
	public Sprite sprite;
}
