/*
 * Builds the scrolling mail rows for one mail type and runs the receive and refuse requests.
 * Refresh clones the hidden template row once for each matching mail in
 * Player.Instance.playerMailList. ReceiveAll, ReceiveMail and RefuseMail each give the one shared
 * NetThreadProcessor a request delegate and a success delegate, and Update pumps it. The success
 * delegates update the player's mail list, the rows and the tab count together so they stay in
 * step.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.almevex.wedgehog.common.proto;
using ResponseMsgProto;

public class MailInfoMgr : MonoBehaviour
{
	/// <summary>
	/// Template row, hidden in Start and cloned once per mail.
	/// </summary>
	public MailInfo mailInfo;
	public UIGrid grid;
	public UIScrollView scrollView;
	public UIPanel panel;
	private Vector3 panelPosition;
	private Vector4 panelCenter;
	public MailTabMgr mailTabMgr;
	public FeedbackDialog feedbackDialog;
	public BonusDialog bonusDialog;
	public Dialog dialog;
	public Load load;
    /// <summary>
    /// Rows currently shown, in grid order. Remove relies on this order to shift rows up.
    /// </summary>
    public List<MailInfo> mailInfoList = new List<MailInfo> ();
	// Use this for initialization
	NetThreadProcessor processor = new NetThreadProcessor ();
	void Start ()
	{
		mailInfo.gameObject.SetActive (false);
		SoundMgr.Instance.LoadSound("getItem");
	}

	void Update ()
	{
		processor.Process();
	}

	public void Refresh (int type)
	{
		Debug.Log ("MailInfoMgr");
		List<PlayerMail> playerMailList = Player.Instance.playerMailList;
		// A null mail list leaves the existing rows untouched.
		if (playerMailList != null) {
			// Old clones are destroyed first so repeated refreshes do not pile up rows.
			foreach (MailInfo oldMailInfo in mailInfoList) {
				UnityEngine.Object.Destroy (oldMailInfo.gameObject);
			}
			mailInfoList.Clear ();
			foreach (PlayerMail playerMail in Player.Instance.playerMailList) {
				if (playerMail.Type == type) {
					GameObject mailObject = UnityEngine.Object.Instantiate (mailInfo.gameObject, mailInfo.transform.localPosition, mailInfo.transform.localRotation) as GameObject;
					// After reparenting under the grid, the template's local position and scale
					// are copied so the clone matches it.
					mailObject.transform.parent = grid.transform;
					mailObject.transform.localPosition = mailInfo.transform.localPosition;
					mailObject.transform.localScale = mailInfo.transform.localScale;
					mailObject.SetActive (true);
					MailInfo newMailInfo = mailObject.GetComponent<MailInfo> ();
					newMailInfo.Refresh (playerMail);
					mailInfoList.Add (newMailInfo);
				}
			}
			// Lays the new rows out and scrolls back to the top.
			grid.repositionNow = true;
			grid.Reposition ();
			scrollView.SetDragAmount (0, 0, false);
			panel.Refresh ();
			MailTabScript tabScript = mailTabMgr.GetMailTab (type);
			if (tabScript != null) {
				tabScript.amount.Refresh ();
			}
		}
	}
	
	private void initPanel ()
	{
	}

	public void Remove(MailInfo mailInfo) {
		// deleteIndex becomes the row's position in the list. If the row is absent it ends at
		// Count, and no rows shift.
		int deleteIndex = 0;
		foreach(MailInfo _mailInfo in mailInfoList) {
			if(_mailInfo == mailInfo) {
				break;
			}
			deleteIndex ++;
		}
		mailInfoList.Remove(mailInfo);
		UnityEngine.Object.Destroy(mailInfo.gameObject);
		// Unity destroys objects at the end of the frame, so the removed row's position can still
		// be read here.
		Vector3 previousPosition = mailInfo.transform.localPosition;
		// Each later row takes the slot of the row before it. Removing the 2nd of 4 rows moves row
		// 3 into slot 2 and row 4 into slot 3.
		for (int i = deleteIndex; i < mailInfoList.Count; i ++) {
            Vector3 position = mailInfoList[i].transform.localPosition;
			mailInfoList[i].transform.localPosition = previousPosition;
			previousPosition = position;
			mailInfoList[i].gameObject.SetActive(false);
			mailInfoList[i].gameObject.SetActive(true);
		}
	}

	public void ReceiveAll ()
	{
		Player player = Player.Instance;
		processor.dialog = dialog;
		processor.load = load;
		bool has = false;
		// With no mail of the current tab's type there is nothing to request.
		foreach (PlayerMail playerMail in player.playerMailList) {
			if (playerMail.Type == mailTabMgr.type) {
				has = true;
				break;
			}
		}
		if (!has) {
			return;
		}

		Dictionary<int, int> dic = new Dictionary<int, int> ();
		// The type is captured now so that switching tabs during the request does not change which
		// mails are removed.
		int _type = mailTabMgr.type;
		processor.threadProcess = delegate {
			ResponseReceiveMailCmd _responseReceiveMailCmd = (ResponseReceiveMailCmd)player.GetPlayerDao ().ReceiveMail (player, _type, 0, true);
			foreach (ReceiveMailItem receiveMailItem in _responseReceiveMailCmd.receiveMailItems) {
				// Friend requests (item -1) flag the friend list for reloading and add nothing to
				// the totals. Other items are summed by id, so item 5 received as 10 and 20 gives
				// {5: 30}.
				if (receiveMailItem.item_id == -1) {
					player.NeedLoadPlayerFriend = true;
				} else if (dic.ContainsKey (receiveMailItem.item_id)) {
					dic [receiveMailItem.item_id] += receiveMailItem.amount;
				} else {
					dic.Add (receiveMailItem.item_id, receiveMailItem.amount);
				}
			}
		};

		processor.succProcess = delegate {
			SoundMgr.Instance.PlaySound("getItem", false);
			//载入奖励窗口
			bonusDialog.Open(dic);
			// Matches are gathered first, because removing from playerMailList while iterating it
			// would throw.
			List<PlayerMail> _removeList = new List<PlayerMail> ();
			foreach (PlayerMail playerMail in player.playerMailList) {
				if (playerMail.Type == _type) {
					_removeList.Add (playerMail);
				}
			}
			foreach (PlayerMail playerMail in _removeList) {
				player.playerMailList.Remove (playerMail);
			}
			// Rebuilds the rows from the trimmed list.
			Refresh (_type);
		};
		processor.OpenLoadAndStartThread ();
	}
	
	public void ReceiveMail (MailInfo mailInfo)
	{
		PlayerMail playerMail = mailInfo.PlayerMail;
		processor.dialog = dialog;
		processor.load = load;
		Player player = Player.Instance;
		Dictionary<int, int> dic = new Dictionary<int, int> ();
		processor.threadProcess = delegate {
			ResponseReceiveMailCmd _responseReceiveMailCmd = (ResponseReceiveMailCmd)player.GetPlayerDao ().ReceiveMail (player, playerMail.Type, playerMail.Id, false);
			foreach (ReceiveMailItem receiveMailItem in _responseReceiveMailCmd.receiveMailItems) {
				// Unlike ReceiveAll, the -1 item also goes into the totals passed to the feedback
				// dialog.
				if (receiveMailItem.item_id == -1) {
					player.NeedLoadPlayerFriend = true;
				}
				if (dic.ContainsKey (receiveMailItem.item_id)) {
					dic [receiveMailItem.item_id] += receiveMailItem.amount;
				} else {
					dic.Add (receiveMailItem.item_id, receiveMailItem.amount);
				}
			}
		};
		
		processor.succProcess = delegate {
			SoundMgr.Instance.PlaySound("getItem", false);
			feedbackDialog.Open(dic, 2);
			// Removed from the player's list before the tab count refresh below, so the count no
			// longer includes it.
			player.playerMailList.Remove (playerMail);
			Remove (mailInfo);
			MailTabScript tabScript = mailTabMgr.GetMailTab (playerMail.Type);
			if (tabScript != null) {
				tabScript.amount.Refresh ();
			}
		};
		processor.OpenLoadAndStartThread ();
	}

	public void RefuseMail(MailInfo mailInfo)
	{
		PlayerMail playerMail = mailInfo.PlayerMail;
		Player player = Player.Instance;
		processor.dialog = dialog;
		processor.load = load;
		processor.threadProcess = delegate {
			player.GetPlayerDao().RefuseMail(player, playerMail.Type, playerMail.Id, false);
		};
		
		processor.succProcess = delegate {
			SoundMgr.Instance.PlaySound("getItem", false);
			player.playerMailList.Remove (playerMail);
			Remove (mailInfo);
			MailTabScript tabScript = mailTabMgr.GetMailTab (playerMail.Type);
			if (tabScript != null) {
				tabScript.amount.Refresh ();
			}
		};
		processor.OpenLoadAndStartThread ();
	}
}
