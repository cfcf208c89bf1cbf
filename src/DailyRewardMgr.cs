/*
 * Runs the seven-day daily reward panel. Refresh works out the current day from the player's
 * stored reward id and time, gives each cell its status and reward from ResourcesMgr, and redraws
 * it. Receive claims the reward through a NetThreadProcessor that Update pumps. On success it
 * refreshes currencies, opens a bonus dialog and closes the module 1.5 seconds later. isClicked
 * blocks repeat claims until the module closes.
 */
using UnityEngine;
using ResponseMsgProto;
using System.Collections.Generic;

public class DailyRewardMgr : MonoBehaviour {
	public DailyRewardInfo dailyRewardInfo1;
	public DailyRewardInfo dailyRewardInfo2;
	public DailyRewardInfo dailyRewardInfo3;
	public DailyRewardInfo dailyRewardInfo4;
	public DailyRewardInfo dailyRewardInfo5;
	public DailyRewardInfo dailyRewardInfo6;
	public DailyRewardInfo dailyRewardInfo7;
	public MainSceneScript mainSceneScript;
	public GoldInfosScript goldInfo;
	public DiamondInfosScript diamondInfo;
	public Dialog dialog;
	public Load load;
	public FeedbackDialog feedbackDialog;
	public BonusDialog bonusDialog;
	
	/// <summary>
	/// The cells in day order, filled in Start. Refresh indexes this list by reward list position,
	/// so the reward list must hold no more than seven entries.
	/// </summary>
	private List<DailyRewardInfo> dailyRewardInfoList = new List<DailyRewardInfo>();
	
	private bool isClicked;
	// Use this for initialization
	public NetThreadProcessor processor = new NetThreadProcessor();
	void Start () {
		dailyRewardInfoList.Add(dailyRewardInfo1);
		dailyRewardInfoList.Add(dailyRewardInfo2);
		dailyRewardInfoList.Add(dailyRewardInfo3);
		dailyRewardInfoList.Add(dailyRewardInfo4);
		dailyRewardInfoList.Add(dailyRewardInfo5);
		dailyRewardInfoList.Add(dailyRewardInfo6);
		dailyRewardInfoList.Add(dailyRewardInfo7);
		Refresh ();
	}
	
	// Update is called once per frame
	void Update () {
		processor.Process();
	}
	
	public void Refresh() {
		// Cells before index id get status 0, the cell at id gets 1, and later cells get 2. An id
		// of 7 wraps back to the first cell.
		int id = Player.Instance.DailyRewardId;
		if (id == 7) {
			id = 0;
		}
		System.DateTime time = Player.Instance.DailyRewardTime.Date;
		System.DateTime nowTime =  System.DateTime.Now.Date;
		// Only whole calendar days are compared. A gap of 2 days resets to the first cell, while a
		// gap of exactly 1 keeps the streak.
		if ((nowTime - time).TotalDays > 1) {
			id = 0;
		}
		List<DailyReward> dailyRewardList = ResourcesMgr.Instance.DailyRewardList;
		
		for (int i = 0, L = dailyRewardList.Count; i < L; i ++) {
			if (i < id) {
				this.dailyRewardInfoList [i].status = 0;
				
			} else if (i == id) {
				this.dailyRewardInfoList [i].status = 1;
				
			} else {
				this.dailyRewardInfoList [i].status = 2;
				
			}
			
			this.dailyRewardInfoList [i].dailyReward = dailyRewardList [i];
			this.dailyRewardInfoList [i].Refresh();
		}
	}
	
	public void Receive() {
		processor.dialog = dialog;
		processor.load = load;
		ResponseMsgProto.ResponseReceiveDailyRewardCmd responseReceiveDailyRewardCmd = null;
		// Ignores presses while a claim is running or its bonus dialog is still waiting for the
		// delayed close.
		if (isClicked) {
			return;
		}
		isClicked = true;
		processor.threadProcess = delegate{
			Player player = Player.Instance;
			responseReceiveDailyRewardCmd = (ResponseReceiveDailyRewardCmd)player.GetPlayerDao().ReceiveDailyReward(player);
		};
		
		processor.succProcess = delegate {
			goldInfo.Refresh();
			diamondInfo.Refresh();
			// A positive cannon_id marks a cannon reward. Otherwise the item id and amount go to
			// the bonus dialog.
			if(responseReceiveDailyRewardCmd.cannon_id > 0)
			{
				bonusDialog.OpenCannonBonus();
			}else{
				bonusDialog.Open(responseReceiveDailyRewardCmd.item_id, responseReceiveDailyRewardCmd.amount);
			}
			// Invoke finds the method by name, so renaming CloseDailyReward breaks this call
			// without a compile error.
			Invoke("CloseDailyReward", 1.5f);
		};
		
		// Clears the guard and closes the module when the processor's dialog is cancelled, so a
		// failed claim can be retried later.
		processor.dialogCancelProcess = delegate {
			isClicked = false;
			mainSceneScript.CloseDailyRewardModule();
		};
		
		processor.OpenLoadAndStartThread();
	}
	
	void CloseDailyReward() {
		isClicked = false;
		mainSceneScript.CloseDailyRewardModule();
	}
}
