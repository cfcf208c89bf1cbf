/*
 * One shop row for a skill goods entry on the prepare screen. PreparedItemInfoMgr sets Goods on a
 * fresh clone, and Start then fills in the price, description, owned count and currency icon. Buy
 * runs the purchase through a NetThreadProcessor whose callbacks share the captured itemDic:
 * threadProcess fills it from PlayerDAO.BuyGoods, and succProcess reads it. Update calls the
 * processor's Process every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreparedItemInfo : MonoBehaviour {
	public PreparedModuleScript preparedModuleScript;
	private Goods goods;
	public UISprite itemSprite;
	public UILabel descriptionLabel;
	public UILabel priceLabe;
	public UISprite goldSprite;
	public UISprite diamondSprite;
	public UILabel amountLabel;
	public UISprite amountSprite;

	public DiamondInfosScript diamondInfos;
	public GoldInfosScript goldInfos;
	public UILabel numMoveLabel;

	public Dialog dialog;
	public Load load;
	
	public ParticleSystem blessPar;

	public UIScrollView scrollView;

	private NetThreadProcessor processor = new NetThreadProcessor ();

	private string tempLabelStr;
	// Use this for initialization
	void Start () {
		priceLabe.text = "" + goods.Price;
		Player player = Player.Instance;
		// A positive ItemId shows the owned count, or 0 when the item is not owned. ItemId 0 uses
		// the goods' own description and hides the count.
		if (goods.ItemId > 0) {
			PlayerItem playerItem = player.GetPlayerItem(goods.ItemId);
			SetAmountActive(true);
			if (playerItem != null) {
				amountLabel.text = "" + playerItem.Amount;
			} else {
				amountLabel.text = "" + 0;
			}
			Item item = ResourcesMgr.Instance.GetItem(goods.ItemId);
			descriptionLabel.text = "[00688B]" + item.Description;
		} else if (goods.ItemId == 0) {
			descriptionLabel.text = "[00688B]" + goods.Description;
			SetAmountActive(false);
			// For ItemId 0, the first item tied to this goods that the player owns replaces the
			// description and uses a different color tag.
			foreach (Item item in ResourcesMgr.Instance.ItemList) {
				if (item.GoodsId == goods.Id) {
					PlayerItem playerItem = player.GetPlayerItem(item.Id);
					if (playerItem != null) {
						descriptionLabel.text = "[FF4040]" + ResourcesMgr.Instance.GetItem(playerItem.ItemId).Description;
						break;
					}
				}
			}
		}
		if (goods.Img != null && !goods.Img.Equals("")) {
			itemSprite.spriteName = goods.Img;
		}
		// Only the icon of the paying currency stays visible.
		switch (goods.PaymentType) {
			case PaymentType.Gold:
				diamondSprite.gameObject.SetActive(false);
				break;
			case PaymentType.Diamond:
				goldSprite.gameObject.SetActive(false);
				break;
		}

		SoundMgr.Instance.LoadSound ("buyButton");
	}

	private void SetAmountActive(bool active) {
		amountLabel.gameObject.SetActive (active);
		amountSprite.gameObject.SetActive (active);
	}
	
	// Update is called once per frame
	void Update () {
		processor.Process ();
		// Particles started by a purchase are hidden as soon as the list is dragged.
		if (scrollView.isDragging == true) {
			blessPar.gameObject.SetActive(false);
		}
	}

	public void Buy() {
		SoundMgr.Instance.PlaySound ("buyButton", false);
		// threadProcess writes this and succProcess reads it, so it only holds a value after
		// BuyGoods has returned.
		Dictionary<int, int> itemDic = null;
		processor.dialog = dialog;
		processor.load = load;
		// Opens the buy module for the currency this goods is paid in: gold, unless the payment
		// type is diamond.
		processor.dialogProcess = () => {
			ItemType itemType = ItemType.Gold;
			if (goods.PaymentType == PaymentType.Diamond) {
				itemType = ItemType.Diamond;
			}
			preparedModuleScript.OpenModule(Module.BuyModule, itemType);
		};
		processor.succProcess = () => {
			goldInfos.Refresh();
			diamondInfos.Refresh();
			if (goods.ItemId > 0) {
				numMoveLabel.gameObject.SetActive(true);
				numMoveLabel.transform.position = itemSprite.transform.position;
				// A number label flies from the item icon straight to the count label's height in
				// 0.5 s. iTween then calls NumSpriteMoveOnComplete by name, so that method must
				// keep its name.
				iTween.MoveTo(numMoveLabel.gameObject, iTween.Hash("position",  new Vector3(numMoveLabel.transform.position.x, 
				                                                                                                amountLabel.transform.position.y,
				                                                                                                numMoveLabel.transform.position.z), 
				                                                                                                "time", 0.5f,
				                                                                                                "easetype", iTween.EaseType.linear,
				                                                                                                "oncomplete", "NumSpriteMoveOnComplete",
				                                                                                                "oncompletetarget", gameObject));
			} else if (goods.ItemId == 0) {
				blessPar.gameObject.SetActive(true);
				blessPar.Play();
				// Only the first key of itemDic is used, and dictionary order is not defined.
				// CancelInvoke drops any pending ShowDescriptionLabel, so a quick repeat purchase
				// restarts the 1.2 s delay.
				foreach (int itemId in itemDic.Keys) {
					Item item = ResourcesMgr.Instance.GetItem(itemId);
					tempLabelStr = item.Description;
					CancelInvoke();
					Invoke("ShowDescriptionLabel", 1.2f);
					break;
				}
			}
		};
		processor.threadProcess = () => {
			Player player = Player.Instance;
			PlayerDAO playerDao = player.GetPlayerDao();

			itemDic = playerDao.BuyGoods(player, goods);

		};
		processor.OpenLoadAndStartThread ();
	}

	private void ShowDescriptionLabel() {
		descriptionLabel.text = "[FF4040]" + tempLabelStr;
	}

	/// <summary>
	/// Hides the flying label and reads the count again from Player, showing 0 if the item is not
	/// owned.
	/// </summary>
	private void NumSpriteMoveOnComplete() {
		numMoveLabel.gameObject.SetActive(false);
		PlayerItem playerItem = Player.Instance.GetPlayerItem (goods.ItemId);
		int amount = 0;
		if (playerItem != null) {
			amount = playerItem.Amount;
		}
		amountLabel.text = "" + amount;
	}

	public Goods Goods {
		get {
			return goods;
		}
		set {
			goods = value;
		}
	}
}
