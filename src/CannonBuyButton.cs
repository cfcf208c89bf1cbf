/*
 * Shows the buy-or-upgrade button for one cannon. It takes a cannon and the player's owned copy of
 * it, which is null when the cannon is not owned, and toggles sprites and labels accordingly. An
 * owned cannon shows the next level's gold price; an unowned one shows its shop price and payment
 * type. Start replays whatever pair was stored last through the properties or a prior Refresh.
 */
using UnityEngine;

public class CannonBuyButton : MonoBehaviour {

	public UISprite fontSprite;
	public UISprite goldSprite;
	public UISprite diamondSprite;
	public UILabel priceLabel;

	private Cannon cannon;
	private PlayerCannon playerCannon;
	public UILabel unbuyLabel;
	public UILabel priceFlagLabel;
	// Use this for initialization
	void Start () {
		Refresh();
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Re-runs the display with the stored pair; this does nothing until a cannon has been set.
	/// </summary>
	public void Refresh(){
		Refresh(cannon,playerCannon);
	}
	public void Refresh(Cannon cannon,PlayerCannon playerCannon){
		if(cannon == null){
			return;
		}
		this.cannon = cannon;
		this.playerCannon = playerCannon;
		unbuyLabel.gameObject.SetActive(false);
		if(playerCannon != null){
			int maxLevel = cannon.MaxLevel;
			// At max level there is nothing left to upgrade, so the whole button hides itself.
			if(playerCannon.Level == maxLevel){
				gameObject.SetActive(false);
				return;
			}else{
				gameObject.SetActive(true);
			}
			int curLevel = playerCannon.Level;
			if( (curLevel+1) <= maxLevel){
				// The level list is indexed by level, so a cannon at level 2 shows the price at
				// index 3. When Gold is not positive, the sprites and price label keep their
				// previous state.
				CannonLevel levelPrice = cannon.GetCannonLevels()[curLevel+1];
				if(levelPrice.Gold > 0){
					goldSprite.gameObject.SetActive(true);
					diamondSprite.gameObject.SetActive(false);
					priceLabel.gameObject.SetActive(true);
					priceLabel.text = levelPrice.Gold+"";
				}
			}
			fontSprite.gameObject.SetActive(true);
			priceFlagLabel.gameObject.SetActive(false);
			fontSprite.spriteName = "font-levelup";
		}else{
			// When the cannon is not owned, the price comes from the first cannon-type shop goods
			// whose item points at this cannon.
			gameObject.SetActive(true);
			priceLabel.gameObject.SetActive(true);
			Goods tmpGoods = null;
			foreach(Goods goods in ResourcesMgr.Instance.GoodsList){
				if(goods.ItemType == ItemType.Cannon){
					Item item = ResourcesMgr.Instance.GetItem(goods.ItemId);
					if(item.CannonId == cannon.Id){
						tmpGoods = goods;
						break;
					}
				}
			}
			diamondSprite.gameObject.SetActive(false);
			// Gold payment shows the gold icon, and cash payment hides it and shows the price flag
			// label instead. The diamond icon stays off in this branch.
			if(tmpGoods.PaymentType == PaymentType.Gold){
				goldSprite.gameObject.SetActive(true);
				priceFlagLabel.gameObject.SetActive(false);

			}else if(tmpGoods.PaymentType == PaymentType.Cash){
				goldSprite.gameObject.SetActive(false);
				priceFlagLabel.gameObject.SetActive(true);
			}
			priceLabel.text = tmpGoods.Price.ToString();
			fontSprite.gameObject.SetActive(true);
			fontSprite.spriteName = "font-buy-pink";
		}
	}
	public Cannon Cannon{
		get{
			return cannon;
		}
		set{
			cannon = value;
		}
	}
	public PlayerCannon PlayerCannon{
		get{
			return playerCannon;
		}
		set{
			playerCannon = value;
		}
	}
}
