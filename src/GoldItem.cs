/*
 * One gold pack tile: Start fills the sprite, amount and price from the assigned goods, and
 * BuyGold either credits the pack at once in test mode and shows the reward in the bonus dialog,
 * or starts a cash purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldItem : MonoBehaviour {
	public Goods goods;
	public UISprite goldSprite;
	public UILabel goodNumberLabel;
	public UISprite goodPriceSprite;
	public GoldInfosScript goldInfo;
	public UILabel priceLabel;
	public BonusDialog bonus;
	
	// Use this for initialization
	void Start () {
		// SetGoods has to run before Start for the labels to be filled; later calls only change
		// what BuyGold buys.
		if (goods != null)
		{
			goldSprite.spriteName = goods.Img;
		    goodNumberLabel.text = goods.Amount.ToString();
		    priceLabel.text = "￥" + goods.Price;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetGoods(Goods goods)
	{
		this.goods = goods;
	}
	
	public void BuyGold()
	{
		Debug.Log("zuma pay: buyGold");
		Player player = Player.Instance;
		if (player.testMode)
        {
            Dictionary<int, int> dic = player.GetPlayerDao().BuyGoods(player, goods);
            bonus.Open(dic);
        }
        else
        {
			// Outside test mode this method neither credits goods nor opens the bonus dialog.
			AndroidPurchaseController.Instance.PurchaseUseCash(goods, null);
		}
	}

}
