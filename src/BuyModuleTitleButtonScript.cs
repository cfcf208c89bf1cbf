/*
 * Tab button of the buy module that switches between a chosen and an unchosen sprite-and-label
 * pair, and on click asks the buy module to show items of the type assigned through ItemType.
 */
using UnityEngine;

public class BuyModuleTitleButtonScript : MonoBehaviour {
	
	private ItemType itemType;
	
	public UIButton button;
	public UISprite choiceBackground;
	public UISprite unchoiceBackground;
	public UILabel choiceLabel;
	public UILabel unchoiceLabel;
	public BuyModuleScript buyModuleScript;

	// Use this for initialization
	void Start () {
		// Every tab starts unchosen; this class never switches itself to chosen, so another caller
		// must call Refresh(Choice).
		Refresh(TitleButtonStatus.Unchoice);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//刷新
	public void Refresh(TitleButtonStatus status)  
	{
		if (status == TitleButtonStatus.Choice)
		{
			choiceBackground.gameObject.SetActive(true);
			choiceLabel.gameObject.SetActive(true);
			
			// The button's tween target follows whichever background is visible, so it is swapped
			// together with the visibility.
			button.tweenTarget = choiceBackground.gameObject;
			
			unchoiceBackground.gameObject.SetActive(false);
			unchoiceLabel.gameObject.SetActive(false);
		}
		else
		{	
			button.tweenTarget = unchoiceBackground.gameObject;		
						
			choiceBackground.gameObject.SetActive(false);
			choiceLabel.gameObject.SetActive(false);
			
			unchoiceBackground.gameObject.SetActive(true);
			unchoiceLabel.gameObject.SetActive(true);		
		}		
	}
	
	void OnClick()  
	{
		// Sends the type set through ItemType; if it was never set, the enum's default value is
		// sent.
		buyModuleScript.ShowItemInfoList(itemType);
	}
	
	public ItemType ItemType
	{
		get
		{
			return itemType;
		}
		set
		{
			itemType = value;
		}
	}
}
