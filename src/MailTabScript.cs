/*
 * One mail tab button. It is in MailTabMgr's static list while enabled and removes itself when
 * disabled. A click flips its highlight and asks the manager to refresh for its type, and that
 * refresh then sets the highlight to match.
 */
using UnityEngine;

public class MailTabScript : MonoBehaviour {
	public UISprite choice;
	public UISprite unchoice;
	public UILabel choiceLabel;
	public UILabel unchoiceLabel;
	public int type = 1;
	private bool choiceStatus = false;
	public MailTabMgr mailTabMgr;
	public MailTabAmountScript amount;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The toggle here is followed by mailTabMgr.Refresh. While this tab is registered, that call
	/// marks it chosen again, so a click ends with the tab selected.
	/// </summary>
	public void OnClick() {
		if(!choiceStatus) {
			SetChoiceStatus(true);
		} else
		{
			SetChoiceStatus(false);
		}
		mailTabMgr.Refresh(type);
	}

	public void SetChoiceStatus(bool choiceStatus) {
		choice.gameObject.SetActive (choiceStatus);
		unchoice.gameObject.SetActive (!choiceStatus);
		choiceLabel.gameObject.SetActive (choiceStatus);
		unchoiceLabel.gameObject.SetActive (!choiceStatus);
		this.choiceStatus = choiceStatus;
	}

	void OnEnable()
	{
		// The Contains check keeps a tab from being listed twice.
		if (!(MailTabMgr.mailTabList.Contains(this)))
		{
			MailTabMgr.mailTabList.Add(this);
		}
		amount.Refresh();
	}
	
	void OnDisable()
	{
		MailTabMgr.mailTabList.Remove(this);
	}
}
