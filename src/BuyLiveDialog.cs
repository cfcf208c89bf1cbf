/*
 * Shows a stamina-refill prompt, then on confirmation looks up goods 44 and requests its purchase
 * through the player's DAO or the store's cash purchase.
 */
using UnityEngine;

public class BuyLiveDialog : MonoBehaviour {
	private int price;
	public UISprite buyButtonSpr;
	public UILabel tipLabel;

	private void Start () {
		Goods g = ResourcesMgr.Instance.GetGoods(44);
		price = (int)g.Price;
	}

	public void Open () {
        Open("你确定要补充满体力？");
	}

    public void Open(string tipStr)
    {
        this.gameObject.SetActive(true);
        tipLabel.text = tipStr;
    }
	
	public void Close () {
		this.gameObject.SetActive(false);
	}

	public void BuyLive () {
        Player player = Player.Instance;

        // Exact equality, so only Live equal to MaxLiveAmount is refused.
        if (player.Live == player.MaxLiveAmount)
        {
            Messenger<string>.Broadcast("ShowDialog", "体力已经到达最大值，不能购买。");

            return;
        }

        Goods goods = ResourcesMgr.Instance.GetGoods(44);

        if (player.testMode)
        {
            player.GetPlayerDao().BuyGoods(player, goods);
		}
		else
		{
			AndroidPurchaseController.Instance.PurchaseUseCash(goods, null);
		}

        // The dialog closes after either purchase branch; the refusal above returns early and
        // leaves it open.
        Close();
	}
}
