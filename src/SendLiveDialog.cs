/*
 * A popup that shows a head sprite and a platform sprite; the no-argument Open uses "head" and
 * "QQ", and both buttons simply hide it.
 */
using UnityEngine;

public class SendLiveDialog : MonoBehaviour {

	public UISprite headSprite;
	public UISprite platformSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Open(){
		Open("head","QQ");
	}

	public void Open(string headImg,string platformImg){
		this.gameObject.SetActive(true);
		headSprite.spriteName = headImg;
		platformSprite.spriteName = platformImg;
	}

	public void NextTime(){
		this.gameObject.SetActive(false);
	}

	public void TellHer(){

		this.gameObject.SetActive(false);
	}
}
