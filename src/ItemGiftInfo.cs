/*
 * Gift item display that copies its assigned goods' name, image and price into labels when Refresh
 * is called.
 */
using UnityEngine;

public class ItemGiftInfo : MonoBehaviour {
	
	public UILabel nameLabel;
	public UILabel priceLabel;
	public UISprite itemSprite;
	public UILabel prePriceLabel;
	
	private Goods goods;	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public Goods Goods
	{
		get
		{
			return goods;
		}
		set
		{
			goods  = value;
		}
	}

	public void Refresh()
	{
		nameLabel.text = goods.Name;
		priceLabel.text = goods.Price + "";
		itemSprite.spriteName = goods.Img;
		// If Price and FreeGive are numeric, they are added before the string conversion, so 6 and
		// 4 display as 10.
		prePriceLabel.text = goods.Price + goods.FreeGive + "";				
	}	
}
