/// <summary>
/// Gun names as the gun menu shows them.
/// </summary>
public class NameFireCracker
{
	public string nameFireNormal = "Field Gun";
	public string nameFireRocket = "Rocket Gun";
}
