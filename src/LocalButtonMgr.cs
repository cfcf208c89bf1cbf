/*
 * Keeps main-screen buttons in sync with player state. The cannon button sprite follows
 * CurCannonId, so Id 2 uses "btn_cannon_2". The new-gift button hides once the gift is bought, and
 * Update rechecks both every frame.
 */
using UnityEngine;

public class LocalButtonMgr : MonoBehaviour {
	public UISprite cannonBtnSprite;
	public BuyGiftDialog buyGiftDialog;
	public GameObject newGiftBtnObj;

	void Start () {
		cannonBtnSprite.spriteName = "btn_cannon_"+Player.Instance.CurCannonId;
		if(Player.Instance.IsBuyNewGift){
			newGiftBtnObj.gameObject.SetActive(false);
		}
	}

	void Update () {
		if(Player.Instance.IsBuyNewGift && newGiftBtnObj.gameObject.activeSelf){
			newGiftBtnObj.gameObject.SetActive(false);
		}
		if(!("btn_cannon_"+Player.Instance.CurCannonId).Equals(cannonBtnSprite.spriteName)){
			cannonBtnSprite.spriteName = "btn_cannon_"+Player.Instance.CurCannonId;
		}
	}

	public void OpenNewGiftDialog(){
		OpenGiftDilog(1);
	}
	public void OpenOverFlowGiftDialog(){
		OpenGiftDilog(2);
	}
	/// <summary>
	/// Type 1 serves the new gift button and type 2 the overflow gift button.
	/// </summary>
	private void OpenGiftDilog(int type){
		buyGiftDialog.Open(type);
	}
	public void OpenStarRewardDialog(){
	}
}
