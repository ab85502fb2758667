/// <summary>
/// Axis a map swipe moves along.
/// </summary>
public enum StypeSwipe
{
	X,
	Y
}
