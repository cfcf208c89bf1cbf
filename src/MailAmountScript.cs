/*
 * Shows the mail count badge and hides both its background and label when the count is zero. It
 * updates on the first frame and whenever the player's mail-count flag is raised, then clears that
 * flag.
 */
using UnityEngine;

public class MailAmountScript:MonoBehaviour {
	public UILabel label;
	public UISprite background;
	private bool isInited;
	
	// Update is called once per frame
	void Update () {
		if (!isInited||Player.Instance.updateMailCount) {
			Refresh();
			if(Player.Instance.mailCount==0){
				Close();
			}else{
				Open();
			}
			Player.Instance.updateMailCount=false;
			isInited=true;
		}
		
	}
	
	public void Refresh(){
		label.text=Player.Instance.mailCount+"";
	}
	public void Open(){
		background.gameObject.SetActive (true);
		label.gameObject.SetActive (true);
	}
	public void Close(){
		background.gameObject.SetActive (false);
		label.gameObject.SetActive (false);
	}
}
