/// <summary>
/// An entry of items.xml. ItemType is an ItemType number; SkillId and PowerValue give what an
/// in-game item does, GoodsId the goods that sells it, CannonId the cannon a cannon item grants.
/// </summary>
public class Item
{
	public int Id { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public int ItemType { get; set; }
	public int SkillId { get; set; }
	public float PowerValue { get; set; }
	public int GoodsId { get; set; }
	public int CannonId { get; set; }
	public string Img { get; set; }
}
