/*
 * Shows the player's own id and takes another player's id to send a friend request. Send loads a
 * NetThreadProcessor with the request and a success callback, then starts it; Update calls Process
 * every frame so the processor can handle its results.
 */
using UnityEngine;

public class AddFriendScript : MonoBehaviour
{
	public UIInput input;
	public UILabel gameIdLabel;
	public Dialog dialog;
	public Load load;
	// Use this for initialization
	private NetThreadProcessor processor = new NetThreadProcessor();
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		processor.Process();
	}

	public void Open()
	{
		this.gameObject.SetActive(true);
		this.gameIdLabel.text = Player.Instance.PlayerId;
		input.label.text = string.Empty;
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
	}

	public void Send()
	{
		string addId = input.label.text;
		// Null, empty or whitespace-only input only shows a prompt dialog, and no request is sent.
		if (addId == null || string.Empty.Equals(addId.Trim()))
		{
			dialog.OpenSingle("请输入对方id。", null);
			return;
		}
		processor.load = load;
		processor.dialog = dialog;
		processor.succProcess = delegate {
			dialog.OpenSingle("好友请求发送成功", null);
		};

		processor.threadProcess = delegate {
			PlayerDAO dao = Player.Instance.GetPlayerDao();
			dao.SendAddFriend(Player.Instance, addId);
		};
		
		processor.OpenLoadAndStartThread();
	}
}
