/*
 * Fills a player profile card from a PlayerInfo and lets the viewer send a friend request. The
 * data arrives either through the PlayerInfo property before Start, which then renders it, or
 * through a direct Refresh call. AddFriend reads the stored info, so one of these must happen
 * first.
 */
using UnityEngine;
using System;

public class RoleInfo : MonoBehaviour
{

	public UILabel levelLabel;
	public UILabel nameLabel;
	public UILabel maxScoreLabel;
	public UILabel goldMedalLabel;
	public UILabel silverMedalLabel;
	public UILabel cuMedalLabel;

	public UISprite headSprite;

	private PlayerInfo playerInfo;

	public UITexture headImgTexture;

	public Dialog dialog;
	public Load load;
	NetThreadProcessor processor = new NetThreadProcessor();

	public UIButton AddFriendButton;

	// Use this for initialization
	void Start()
	{

		if (playerInfo != null) {
			Refresh(playerInfo);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		processor.Process();
	}

	public void Refresh(PlayerInfo playerInfo)
	{
		this.playerInfo = playerInfo;
		Debug.Log(playerInfo.PlayerId);
		nameLabel.text = playerInfo.Name;
		levelLabel.text = "LV." + playerInfo.Level;
		maxScoreLabel.text = playerInfo.MaxScore + "";
		cuMedalLabel.text = playerInfo.CuMedal + "";
		goldMedalLabel.text = playerInfo.GoldMedal + "";
		silverMedalLabel.text = playerInfo.SilverMedal + "";

		// The head image is loaded from a file named after the player id under persistentDataPath.
		string imgPath = Application.persistentDataPath + "/" + playerInfo.PlayerId;
		LoadImgs.LoadPersistentDataPathImg("head", imgPath, headImgTexture);
		// The add-friend button is hidden on cards of existing friends and on the viewer's own
		// card.
		if (playerInfo.IsFriend || Player.Instance.Id.Equals(playerInfo.PlayerId)) {
			AddFriendButton.gameObject.SetActive(false);
		} else {
			AddFriendButton.gameObject.SetActive(true);
		}
	}

	public PlayerInfo PlayerInfo{
		get{
			return this.playerInfo;
		}
		set{
			this.playerInfo = value;
		}
	}
	
	public void AddFriend(){
		processor.load = load;
		processor.dialog = dialog;
		// The success callback only opens a confirmation dialog; nothing on the card changes.
		processor.succProcess = delegate {
			dialog.Open("发送成功", null);
		};
		processor.threadProcess = delegate {
			PlayerDAO playerDAO = Player.Instance.GetPlayerDao();
			playerDAO.SendAddFriend(Player.Instance, playerInfo.PlayerId);
		};
		processor.OpenLoadAndStartThread();
	}
}
