/// <summary>
/// The items of the item panel, the shop button and the panel's on/off button.
/// </summary>
public enum NameItem
{
	item1,
	item2,
	item3,
	item4,
	item5,
	item6,
	itemShop,
	enableItem
}
