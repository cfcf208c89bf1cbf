/*
 * A mail screen module. It reloads mail from the server when the player's mailCount differs from
 * the loaded list, then selects the tab with the lowest mail type. Open moves the module to the
 * origin, activates it and refreshes it and both panels. Close restores the position saved in
 * Awake. Update pumps the processor.
 */
using UnityEngine;

public class MailModuleScript : BaseModuleScript
{
	private Vector3 initPosition;
	public MailTabMgr mailTabMgr;
	public MainSceneScript mainScene;
	public UIPanel uiPanel;
	public UIPanel panel;
	private NetThreadProcessor processor = new NetThreadProcessor();
	// Use this for initialization
	public override void Awake()
	{
		base.Awake();
		// Saved in Awake, which runs before Start, so Close can restore the position even if Open
		// comes first.
		this.initPosition = base.transform.localPosition;
	}

	// Use this for initialization
	void Start ()
	{

	}

	void Update()
	{
		processor.Process();
	}
	
	public override void Open ()
	{
		transform.localPosition = Vector3.zero;
		this.gameObject.SetActive(true);
		Refresh();
		uiPanel.Refresh();
		panel.Refresh();
	}

	public override void Close ()
	{
		transform.localPosition = initPosition;
		this.gameObject.SetActive(false);
	}

	private void Refresh()
	{
		Player player = Player.Instance;
		//获取邮件
		if (player.mailCount != player.playerMailList.Count)
		{
			// Starts at int.MaxValue and keeps the smallest type seen, so types 3, 1, 2 give 1. It
			// stays int.MaxValue if there is no mail.
			int type = int.MaxValue;
			foreach (PlayerMail mail in Player.Instance.playerMailList)
			{
				if (mail.Type < type)
				{
					type = mail.Type;
				}
			}
			//读取邮件
			processor.dialog = mainScene.dialog;
			processor.load = mainScene.load;
			processor.threadProcess = delegate{
				player.playerMailList = player.GetPlayerDao().QueryMail(player);
				// Comparing mail2 to mail1 sorts newest first.
				player.playerMailList.Sort (delegate(PlayerMail playerMail1, PlayerMail playerMail2) {
					return playerMail2.Time.CompareTo(playerMail1.Time);
				});
				foreach (PlayerMail mail in player.playerMailList)
				{
					if (mail.Type < type)
					{
						type = mail.Type;
					}
				}
			};

			processor.succProcess = delegate {
				mailTabMgr.Refresh(type);
				// The loading overlay is closed here explicitly after the tabs refresh.
				processor.load.Close();
			};
			processor.OpenLoadAndStartThread();
		}
		else
		{
			mailTabMgr.Refresh(mailTabMgr.type);
		}
	}
}
