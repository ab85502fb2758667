/// <summary>
/// Kind of hit a cartridge makes on an enemy.
/// </summary>
public enum TypeCatrigdeEffect
{
	Cannon,
	Rocket
}
