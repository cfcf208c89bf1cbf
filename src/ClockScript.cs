using UnityEngine;

public class ClockScript : MonoBehaviour {
	public UISprite minutesSprite;
	public UISprite seconds1Sprite;
	public UISprite seconds2Sprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Refresh(int minutes,int seconds){
		minutesSprite.spriteName = minutes + "";
		seconds1Sprite.spriteName = seconds / 10 + "";
		seconds2Sprite.spriteName = seconds % 10 + "";
	}
}
