/*
 * Fills one page of up to three cannon slots from RoleList and lets the player buy cannons and
 * select owned ones. Refresh writes each cannon's image, text, skill and score-power bar into the
 * slot given by its Order, and names the slot object "Role" plus the cannon id. OnTap and Update
 * read that id back from the name. ChooseRole and Update keep the highlight sprites in step with
 * Player.CurCannonId. Purchases go through BuyCannon, and the buy buttons are re-synced with
 * ownership on every frame and on the "RefreshCannonRole" message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Role : MonoBehaviour {

	private List<Cannon> roleList;
	public UISprite[] roleSprite;
	public UILabel[] nameLable;
	public UILabel[] descriptionLabel;
	public UISprite[] skillSpite;
	public UISprite[] scrollBar;
	public UILabel[] percentLabel;
	public UIButton[] buyButton;
	public Dialog dialog;
	public GoldItemMgr goldItemMgr;
	public UISprite[] bgSprite;
	public GameObject[] roleObj;
	public RoleBuyButton[] roleBuyButtons;
	public int i;
	/// <summary>
	/// Shared by every Role instance, so only one instance at a time registers the message
	/// listener.
	/// </summary>
	private static bool isStarted = false;

	public void OnTap (TapGesture e) {
		if (e.Selection != null) {
			string name = e.Selection.name;
			// Checked first because any "Roles…" name also starts with "Role"; tapping "Role7"
			// parses 7 and chooses cannon 7.
			if (name.StartsWith("Roles")) {
				return;
			}
			else if (name.StartsWith("Role")) {
				int cannonId = Int32.Parse(name.Substring(4));
				ChooseRole(cannonId);
			}
		}
	}
	// Use this for initialization
	void Start () {
		Refresh();
		// Only the first instance to start while the flag is clear registers its RefreshButton;
		// the other instances rely on their per-frame refresh.
		if(!isStarted){
			Messenger.AddListener("RefreshCannonRole",RefreshButton);
		}
		isStarted = true;
	}

	void OnDestroy(){
		// Clearing the flag lets the next instance that starts register again.
		Messenger.RemoveListener("RefreshCannonRole",RefreshButton);
		isStarted = false;
	}

	public void RefreshAndChoice(){
		Refresh();
		RefreshButton();
	}

	private void Refresh () {
		if (roleList != null) {
			foreach(Cannon cannon in roleList){
				Goods goods = null;
				foreach(Goods good in ResourcesMgr.Instance.GoodsList){
					if(good.ItemType == ItemType.Cannon){
						Item item = ResourcesMgr.Instance.GetItem(good.ItemId);
						if(item.CannonId == cannon.Id){
							goods = good;
							break;
						}
					}
				}
				// Orders 1–3 map to slots 0–2 and orders from 4 up map through Order-4, so Order 5
				// fills slot 1; both branches must stay identical apart from the offset.
				if(cannon.Order < 4){
					roleObj[cannon.Order-1].name = "Role" + cannon.Id;
					roleSprite[cannon.Order-1].spriteName = cannon.Img;
					nameLable[cannon.Order-1].text = cannon.Name;
					descriptionLabel[cannon.Order-1].text = cannon.Description;
					// Skill details come from the second entry of the cannon's level list, so
					// every cannon needs at least two levels.
					CannonLevel level = cannon.GetCannonLevels () [1];
					int skillId = 0;
					float per = 0;
					// The last key that is not SCOREPOWER becomes the skill icon, and the
					// SCOREPOWER value drives the bar and the text, so 0.25 shows "25%".
					foreach (var pair in level.GetSkillValueDic()) {
						if (pair.Key != (int)Skill.SCOREPOWER) {
							skillId = pair.Key;
						} else {
							per = pair.Value;
						}
					}
					skillSpite[cannon.Order-1].spriteName = "skill"+skillId;
					scrollBar[cannon.Order-1].fillAmount = per;
					percentLabel[cannon.Order-1].text = per * 100 + "%";
					Player player = Player.Instance;
					if(player.GetPlayerCannon(cannon.Id) != null){
						buyButton[cannon.Order-1].gameObject.SetActive(false);
					}else{
						buyButton[cannon.Order-1].gameObject.SetActive(true);
						// Only unowned cannons get a price, taken from the goods matched above by
						// the item's CannonId.
						roleBuyButtons[cannon.Order-1].Refresh(goods);
					}
				}else{
					roleObj[cannon.Order-4].name = "Role" + cannon.Id;
					roleSprite[cannon.Order-4].spriteName = cannon.Img;
					nameLable[cannon.Order-4].text = cannon.Name;
					descriptionLabel[cannon.Order-4].text = cannon.Description;
					CannonLevel level = cannon.GetCannonLevels () [1];
					int skillId = 0;
					float per = 0;
					foreach (var pair in level.GetSkillValueDic()) {
						if (pair.Key != (int)Skill.SCOREPOWER) {
							skillId = pair.Key;
						} else {
							per = pair.Value;
						}
					}
					skillSpite[cannon.Order-4].spriteName = "skill"+skillId;
					scrollBar[cannon.Order-4].fillAmount = per;
					percentLabel[cannon.Order-4].text = per * 100 + "%";
					Player player = Player.Instance;
					if(player.GetPlayerCannon(cannon.Id) != null){
						buyButton[cannon.Order-4].gameObject.SetActive(false);
					}else{
						buyButton[cannon.Order-4].gameObject.SetActive(true);
						roleBuyButtons[cannon.Order-4].Refresh(goods);
					}
				}
			}
		}
	}

	private void RefreshButton () {
		if (roleList != null) {
			foreach(Cannon cannon in roleList){
				Player player = Player.Instance;
				if(cannon.Order < 4){
					if(player.GetPlayerCannon(cannon.Id) != null){
						buyButton[cannon.Order-1].gameObject.SetActive(false);
					}else{
						buyButton[cannon.Order-1].gameObject.SetActive(true);
					}
				}
				else{
					if(player.GetPlayerCannon(cannon.Id) != null){
						buyButton[cannon.Order-4].gameObject.SetActive(false);
					}else{
						buyButton[cannon.Order-4].gameObject.SetActive(true);
					}
				}
			}
		}
	}

	public void ChooseRole(int cannonId){
		if(Player.Instance.GetPlayerCannon(cannonId)!=null){
			Cannon cannon = ResourcesMgr.Instance.GetCannon(cannonId);
			if(cannon.Order < 4){
				CloseAllBgSprite();
				bgSprite[cannon.Order-1].gameObject.SetActive(true);
			}else{
				CloseAllBgSprite();
				bgSprite[cannon.Order-4].gameObject.SetActive(true);
			}
			Player.Instance.CurCannonId = cannonId;
		}
	}

	private void CloseAllBgSprite () {
		for (int i = 0; i < bgSprite.Length; i++) {
			bgSprite[i].gameObject.SetActive(false);
		}
	}
	
	void Update () {
		for (int i = 0; i < roleObj.Length; i++) {
			// Every slot object must already be named "Role" plus digits, as Refresh does, or
			// Int32.Parse throws.
			int cannonId = Int32.Parse(roleObj[i].name.Substring(4));
			Cannon cannon = ResourcesMgr.Instance.GetCannon(cannonId);
			if(Player.Instance.CurCannonId == cannonId){
				if(cannon.Order < 4){
					bgSprite[cannon.Order-1].gameObject.SetActive(true);
				}else{
					bgSprite[cannon.Order-4].gameObject.SetActive(true);
				}
			}else{
				if(cannon.Order < 4){
					bgSprite[cannon.Order-1].gameObject.SetActive(false);
				}else{
					bgSprite[cannon.Order-4].gameObject.SetActive(false);
				}
			}
		}
		// Re-checks ownership every frame, so a purchase that completes elsewhere shows without
		// any message.
		RefreshButton();
	}	

	public List<Cannon> RoleList {
		set{
			this.roleList = value;
		}
		get{
			return this.roleList;
		}
	}
	//购买角色1
	public void BuyCannon1 () {
		// Buttons 1–3 map to list positions 0–2 of this page.
		BuyCannon(roleList[0]);
	}
	//购买角色2
	public void BuyCannon2 () {
		BuyCannon(roleList[1]);
	}
	//购买角色3
	public void BuyCannon3 () {
		BuyCannon(roleList[2]);
	}
	//购买Cannon
	public void BuyCannon (Cannon cannon) {
		Player player = Player.Instance;
		PlayerDAO playerDAO = player.GetPlayerDao ();
		// Buying goes ahead only for a page holding at least three cannons.
		if (roleList.Count >= 3) {
			Goods goods = null;
			foreach(Goods good in ResourcesMgr.Instance.GoodsList){
				Debug.Log(good.ItemType);
				if(good.ItemType == ItemType.Cannon){
					Item item = ResourcesMgr.Instance.GetItem(good.ItemId);
					if(item.CannonId == cannon.Id){
						goods = good;
						break;
					}
				}
			}
			try {
				if (goods.PaymentType == PaymentType.Cash) {
					// Test mode buys at once and broadcasts the message, so the listening instance
					// hides its button.
					if (player.testMode) {
						playerDAO.BuyGoods (player, goods);
						Messenger.Broadcast("RefreshCannonRole");
					} else {
						// Real cash payment is handed off with no callback; the selection below
						// only happens if the player already owns the cannon.
						AndroidPurchaseController.Instance.PurchaseUseCash (goods, null);
					}
				} else {
					playerDAO.BuyGoods (player, goods);
					RefreshButton();
				}
				// ChooseRole does nothing unless the player owns the cannon, so a pending cash
				// purchase leaves the selection unchanged.
				ChooseRole(cannon.Id);
			} catch (ResponseException e) {
				// A ResponseException from the purchase opens the error dialog, and choosing OK
				// then opens the gold item screen.
				dialog.Open (e, new Dialog.OKProcess(delegate() {
					goldItemMgr.Open();
				}));
			}	
		}
	}
}
