/// <summary>
/// Steps of the map 1 tutorial that the item panel reports.
/// </summary>
public enum TypeTutorial
{
	ChoseOnItemed,
	ChoseItem1ed,
	ChoseItem2ed
}
