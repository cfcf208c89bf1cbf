/*
 * Highlights the shop title tab for a given item type. Start assigns each of the three buttons its
 * type, and Refresh marks all three unchosen before choosing the matching one.
 */
using UnityEngine;

public class TitleMgr : MonoBehaviour {
	public BuyModuleTitleButtonScript liveButton;
	public BuyModuleTitleButtonScript goldButton;
	public BuyModuleTitleButtonScript diamondButton;

	void Start () {
		liveButton.ItemType = ItemType.Live;
		goldButton.ItemType = ItemType.Gold;
		diamondButton.ItemType = ItemType.Diamond;
	}

	void Update () {
	
	}
	public void Refresh(ItemType itemType){
		BuyModuleTitleButtonScript tmpButton = null;
		switch(itemType){
		case ItemType.Diamond:
			tmpButton = diamondButton;
			break;
		case ItemType.Gold:
			tmpButton = goldButton;
			break;
		case ItemType.Live:
			tmpButton = liveButton;
			break;
		}
		liveButton.Refresh(TitleButtonStatus.Unchoice);
		goldButton.Refresh(TitleButtonStatus.Unchoice);
		diamondButton.Refresh(TitleButtonStatus.Unchoice);
		// Only Diamond, Gold and Live map to a button; for any other type, tmpButton stays null.
		tmpButton.Refresh(TitleButtonStatus.Choice);
	}
}
