/*
 * Switches a two-state mode button. Refresh(true) shows the chosen sprite with the week label, and
 * Refresh(false) shows the unchosen sprite with the day label.
 */
using UnityEngine;

public class FriendModeButtonScript : MonoBehaviour {
	public UISprite choiceSprite;
	public UISprite unchoiceSprite;
	public UILabel dayLabel;
	public UILabel weekLabel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Both objects of each pair are set on every call, so the result does not depend on the
	/// earlier state.
	/// </summary>
	public void Refresh(bool choice)
	{
		if (choice)
		{
			this.choiceSprite.gameObject.SetActive(true);
			this.unchoiceSprite.gameObject.SetActive(false);

			this.dayLabel.gameObject.SetActive(false);
			this.weekLabel.gameObject.SetActive(true);
		}
		else
		{
			this.choiceSprite.gameObject.SetActive(false);
			this.unchoiceSprite.gameObject.SetActive(true);
			
			this.dayLabel.gameObject.SetActive(true);
			this.weekLabel.gameObject.SetActive(false);
		}
		
	}
}
