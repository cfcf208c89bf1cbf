/*
 * Shows the reward panel for one task. Open parses the task's reward string into an item-to-amount
 * dictionary, Refresh clones one EverydayBonus row per entry into a grid, and RefreshButton sets
 * the claim button for the task state. Close, through Clear, destroys the rows and empties the
 * dictionary, so Open should not run again before Close; otherwise Dictionary.Add throws on a
 * repeated item id. Receive passes the open task to EverydayTask.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusMgr : Singleton<BonusMgr> {

	public EverydayBonus tempBonus;
	public UIGrid grid;
	public UILabel numberLabel;
	public UIButton ReceiveButton;
	public UISprite ReceiveSprite;
	public GameObject bonusInfo;
	public EverydayTask everydayTask;
	public UISprite hasReceivedSprite;

	private Task curTask;
	public List<Task> everydayTaskList = new List<Task> ();
	private List<EverydayBonus> bonusList = new List<EverydayBonus> ();
	/// <summary>
	/// Maps item id to amount. Open fills it, Refresh reads it, and only Clear empties it.
	/// </summary>
	private Dictionary<int, int> bonusDic = new Dictionary<int, int> ();

	/// <summary>
	/// Only the parameterless RefreshButton reads this; Open does not store its taskState argument
	/// here.
	/// </summary>
	private int _taskState = PlayerDAO.TaskCompletedAndReceived;

	public static BonusMgr Instance {
		get {
			return mInstance;
		}
		set {
			mInstance = value;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Open(Task task, int taskState) {
		gameObject.SetActive (true);
		curTask = task;
		if (curTask != null) {
			// The reward is a list of id_amount entries joined by '|'. For example,
			// "1001_5|1002_20" becomes {1001: 5, 1002: 20}. int.Parse throws on a part that is not
			// a number.
			string[] bonusStrArr = curTask.Reward.Split('|');
			for (int i = 0; i < bonusStrArr.Length; i++) {
				string[] bonusStr = bonusStrArr[i].Split('_');
				bonusDic.Add(int.Parse(bonusStr[0]), int.Parse(bonusStr[1]));
			}
		}
		Refresh ();
		numberLabel.text = "达到" + task.Completion + "活跃度可领取";
		RefreshButton (taskState);
	}

	public void RefreshButton() {
		RefreshButton (this._taskState);
	}

	/// <summary>
	/// Uncompleted keeps the button visible but disabled, completed-but-not-received enables it,
	/// and received hides it behind the received sprite. A value outside these three leaves the UI
	/// as it was.
	/// </summary>
	public void RefreshButton(int state) {
		switch(state) {
			case PlayerDAO.TaskUncompleted:
				hasReceivedSprite.gameObject.SetActive(false);
				ReceiveButton.gameObject.SetActive(true);
				ReceiveButton.enabled = false;
				ReceiveSprite.spriteName = "everydayTask0";
				break;
			case PlayerDAO.TaskCompletedButNotReceived:
				hasReceivedSprite.gameObject.SetActive(false);
				ReceiveButton.gameObject.SetActive(true);
				ReceiveButton.enabled = true;
				ReceiveSprite.spriteName = "everydayTask1";
				break;
			case PlayerDAO.TaskCompletedAndReceived:
				hasReceivedSprite.gameObject.SetActive(true);
				ReceiveButton.gameObject.SetActive(false);
				ReceiveButton.enabled = false;
				break;
		}
	}

	private void Refresh() {
		foreach (int itemId in bonusDic.Keys) {
			GameObject go = Instantiate(tempBonus.gameObject) as GameObject;
			go.transform.parent = grid.gameObject.transform;
			// Reparenting keeps world scale, so the template's local scale is copied back
			// afterwards.
			go.transform.localScale = tempBonus.gameObject.transform.localScale;
			go.SetActive (true);
			EverydayBonus everydayBonus = go.GetComponent<EverydayBonus>();
			everydayBonus.ItemId = itemId;
			everydayBonus.Amount = bonusDic[itemId];
			bonusList.Add (everydayBonus);
		}
		grid.Reposition ();
	}

	public void Clear() {
		foreach (EverydayBonus eb in bonusList) {
			// Destroyed Unity objects compare equal to null, so rows that are already gone are
			// skipped.
			if (eb != null) {
				Destroy(eb.gameObject);
			}
		}
		bonusDic.Clear ();
	}

	public void Close() {
		Clear ();
		gameObject.SetActive (false);
	}

	public void Receive() {
		if (curTask != null) {
			everydayTask.Receive (curTask);
		}
	}
}
