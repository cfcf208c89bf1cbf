/// <summary>
/// Item types of bundles, compared with Item.ItemType: Gift matches ItemType.ItemGift (5).
/// </summary>
public enum ItemGiftType
{
	Gift = 5,
	ItemBox = 7
}
