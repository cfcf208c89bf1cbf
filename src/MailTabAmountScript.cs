/*
 * Shows how many of the player's mails have this tab's type. At zero it hides itself and shows the
 * tip label instead.
 */
using UnityEngine;

public class MailTabAmountScript : MonoBehaviour {
	public UILabel label;
	public int type;
	public UILabel tipLabel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Refresh() {
		Player player = Player.Instance;
		int amount = 0;
		// Recounts the whole mail list on every call, so the number follows any change to
		// playerMailList.
		foreach(PlayerMail playerMail in player.playerMailList)
		{
			if(playerMail.Type == type)
			{
				amount ++;
			}
		}
		if(amount == 0)
		{
			this.gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(true);
		}else{
			this.gameObject.SetActive(true);
			label.text = amount + "";
			tipLabel.gameObject.SetActive(false);
		}
	}
}
