/// <summary>
/// An entry of goods.xml: Amount of item ItemId sold for Price, paid as PaymentType.
/// </summary>
public class Goods
{
	public int Id { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public float Price { get; set; }
	public int Amount { get; set; }
	public int ItemId { get; set; }
	public ItemType ItemType { get; set; }
	public PaymentType PaymentType { get; set; }
	public int FreeGive { get; set; }
	public bool ShowInShop { get; set; }
	public int OrderId { get; set; }
	public string Img { get; set; }
	public string PayCode { get; set; }
	public int SystemPlatform { get; set; }
	public int PublishPlatform { get; set; }
}
