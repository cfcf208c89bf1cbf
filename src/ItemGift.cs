using System.Collections.Generic;

/// <summary>
/// A bundle from item-gift.xml: the gift item ItemId holds the items of ItemIdDic (id to amount).
/// </summary>
public class ItemGift
{
	private Dictionary<int, int> itemIdDic = new Dictionary<int, int>();

	public int Id { get; set; }
	public int ItemId { get; set; }

	public Dictionary<int, int> ItemIdDic
	{
		get { return itemIdDic; }
	}

	/// <summary>
	/// The bundle's items looked up by id, each with its amount.
	/// </summary>
	public Dictionary<Item, int> ItemDic
	{
		get
		{
			Dictionary<Item, int> dic = new Dictionary<Item, int>();
			foreach (KeyValuePair<int, int> kv in itemIdDic)
			{
				dic.Add(ResourcesMgr.Instance.GetItem(kv.Key), kv.Value);
			}
			return dic;
		}
	}
}
