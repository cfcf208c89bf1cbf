/*
 * Shows the send-live button for a ranking row. Refresh picks its sprite from a status code, and
 * RefreshSendBoxCllider turns clicks on or off.
 */
using UnityEngine;

public class SendLiveScript : MonoBehaviour {
	public RankInfo rankInfo;
	public UISprite sendSprite;
	private int status = 0;
	public BoxCollider boxCollider;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Refresh(int status) {
		this.status = status;
		string spriteName = "livesend-send";
		// Codes 1 to 5 each pick a sprite; any other value keeps the send sprite.
		switch (status) {
		case 1:
			spriteName = "livesend-send";
			break;
		case 2:
			spriteName = "livesend-ok";
			break;
		case 3:
			spriteName = "livesend-forbit";
			break;
		case 4:
			spriteName = "livesend-on";
			break;
		case 5:
			spriteName = "livesend-off";
			break;
		default:
			break;
		}
		sendSprite.spriteName = spriteName;
	}

	public void RefreshSendBoxCllider(int status) {
		// Status 2 disables the collider so the button ignores taps.
		if (status == 2) {
			CloseSend();
		} else {
			OpenSend();
		}
	}

	public void SendLive() {
		rankInfo.SendLive();
	}

	public void CloseSend() {
		boxCollider.enabled = false;
	}

	public void OpenSend() {
		boxCollider.enabled = true;
	}
}
