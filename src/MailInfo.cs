/*
 * Shows one mail row: the sender's head image, a title and content chosen by mail type, and an age
 * label updated every frame. The manager passes the mail in through Refresh(playerMail) after
 * cloning the row. The buttons forward to MailInfoMgr, which runs the requests and removes the
 * row.
 */
using UnityEngine;

public class MailInfo : MonoBehaviour
{
	public UILabel content;
	public UILabel title;
	public UILabel timeLabel;
	public GameObject receiveButton;
	public UITexture headImg;
	private PlayerMail playerMail;

	public Dialog dialog;
	public Load load;
	public MailInfoMgr mailInfoMgr;
	public FeedbackDialog feedbackDialog;
	public UIButton refuseButtton;
	public GameObject timeObj;
	public UILabel getButtonLabel;

	void Start ()
	{
		Refresh (); 
	}

	void Update ()
	{
		RefreshTimeLabel (); 
	}
	
	public void Refresh (PlayerMail playerMail)
	{
		this.playerMail = playerMail;
		Refresh ();
	}

	public PlayerMail PlayerMail {
		get {
			return playerMail;
		}
	}
	public void Refresh() {
		if (playerMail == null) {
			return;
		}
		// The head image file is named by the sender's player id under the persistent data path.
		LoadImgs.LoadMailHeadImg(Application.persistentDataPath + "/" + playerMail.FromPlayerId ,headImg);
		Debug.Log (playerMail.FromPlayerId + "...");
		if (playerMail != null) {
			// Type 1 hides the receive button. For type 2, ItemId -1 marks a friend request, shown
			// with a refuse button and no time, and any other item is a gift. All other types are
			// system item mails that show the amount.
			if(playerMail.Type == 1) {
				receiveButton.SetActive(false);
			} else if(playerMail.Type == 2) {
				title.text = playerMail.Name;
				Debug.Log("playerMail.ItemId == " + playerMail.ItemId);
				if(playerMail.ItemId == -1) {
					content.text = "请求加你为好友";
					refuseButtton.gameObject.SetActive(true);
					getButtonLabel.text = "同意";
					timeObj.SetActive(false);
				} else {
					content.text = "送了你一个爱心";
				}
			} else {
				title.text = "系统";
				content.text = "送了你" + playerMail.Amount + "个道具";
			}
			RefreshTimeLabel();
		}
	}

	public void Receive() {
		this.mailInfoMgr.ReceiveMail(this);
	}

	public void RecevieAll() {
		mailInfoMgr.ReceiveAll();
	}

	public void Refuse()
	{
		mailInfoMgr.RefuseMail (this);
	}

	private void RefreshTimeLabel()
	{
		// Does nothing while the time label is inactive.
		if (playerMail != null && timeLabel.gameObject.activeSelf)
		{
			System.TimeSpan timeSpan = System.DateTime.Now - this.playerMail.Time;
			int minutes = (int)timeSpan.TotalMinutes;
			int days = (int)timeSpan.TotalDays;
			int hours = timeSpan.Hours;
			string timeString = string.Empty;
			// Days take priority over hours, and hours over minutes. So 1 day 3 hours shows "1天前",
			// 2 hours 30 minutes shows "2小时前", and 45 minutes shows "45分钟前".
			if(days > 0)
			{
				timeString = days + "天前";
			}
			else if(hours > 0)
			{
				timeString = hours + "小时前";
			}else
			{
				timeString = minutes + "分钟前";
			}
			// This runs every frame, so the label is only assigned when the text actually changes.
			if (!timeLabel.text.Equals(timeString))
			{
				timeLabel.text = timeString;
			}
		}
	}
}
