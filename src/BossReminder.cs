/*
 * When a "ShowBossReminder" message arrives, plays the warning sound and shows the backdrop, and
 * DisActive hides it three seconds later. DisActive also hides it at startup.
 */
using UnityEngine;

public class BossReminder : MonoBehaviour {
	public GameObject backObj;

	// Use this for initialization
	void Start () {
		SoundMgr.Instance.LoadSound("warning");
		DisActive();
		Messenger.AddListener("ShowBossReminder",ShowBossReminder);
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener("ShowBossReminder",ShowBossReminder);
	}
	void ShowBossReminder()
	{
		SoundMgr.Instance.PlaySound("warning",false);
		backObj.SetActive(true);
		Invoke("DisActive",3);
	}
	void DisActive()
	{
		backObj.SetActive(false);
	}
}
