/// <summary>
/// Layer numbers as in the layer settings.
/// </summary>
public enum LayerIndex
{
	Default = 0,
	Enemy = 8,
	CirlceCollider = 9
}
