/*
 * A short-lived toast that lists bought or obtained items. Each Open restarts the animation and
 * schedules Close 1.5 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FeedbackDialog : MonoBehaviour {
	public UILabel label;
	DateTime time;
	public Animation anim;

	
	public void Open(int itemId, int amount) {
		Open(itemId, amount, 1);
	}
	public void Open(string str){
		anim.Stop();
		gameObject.SetActive(true);

		anim.Play();

		label.text = str;
		time = DateTime.Now;
		Invoke("Close", 1.5f);
	}
	public void Open(int itemId, int amount, int messageType) {
		Dictionary<int, int> dic = new Dictionary<int, int>();
		dic.Add(itemId, amount);
		Open(dic, messageType);
	}
	public void Open(Dictionary<int, int> itemDic, int messageType) {
		string str = string.Empty;
		// Positive ids show the item name and amount, -1 shows a friend count, and other ids are
		// skipped. The last separator is trimmed, so {3: 2} gives the name of item 3 followed by
		// x2.
		foreach(KeyValuePair<int, int> entry in itemDic) {
			int itemId = entry.Key;
			int amount = entry.Value;
			if (itemId > 0) {
				str += ResourcesMgr.Instance.GetItem(itemId).Name + "x" + amount + "，";
			} else if (itemId == -1) {
				str += "好友x" + amount + "，";
			}
		}
		if (str.Length > 0) {
			str = str.Substring(0, str.Length - 1);
		}

		// Type 1 reads as a purchase and 2 as a gain, both in yellow; other types show nothing.
		switch (messageType) {
		case 1:
			Open("你购买了[FFFF00]" + str);
			break;
		case 2:
			Open("你获得了[FFFF00]" + str);
			break;
		}
	}

	private void Close () {
		TimeSpan ts = DateTime.Now - time;
		float totalSecond = (float)ts.TotalSeconds;
		// Hides only if 1.4 s have passed since the latest Open, so an earlier Close cannot cut a
		// newer message short. Opened at 0 and again at 1.0, the first Close at 1.5 sees 0.5 s and
		// keeps the toast shown.
		if (totalSecond > 1.4f) {
			gameObject.SetActive(false);
		}
	}


	// Use this for initialization
	void Start () {
	
	}
}
