/*
 * Shows the price of a goods item and which payment marker applies: cash goods show payLabel and
 * hide paySprite, and any other payment type shows the sprite instead.
 */
using UnityEngine;

public class RoleBuyButton : MonoBehaviour {

	public UILabel payLabel;
	public UISprite paySprite;
	public UILabel priceLabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Refresh(Goods goods){
		if(goods.PaymentType != PaymentType.Cash){
			payLabel.gameObject.SetActive(false);
			paySprite.gameObject.SetActive(true);
		}else{
			payLabel.gameObject.SetActive(true);
			paySprite.gameObject.SetActive(false);
		}
		priceLabel.text = goods.Price.ToString();
	}
}
