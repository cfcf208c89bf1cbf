/*
 * Coordinates the mail tabs through a static list that MailTabScript instances fill while enabled.
 * Refresh highlights the tab that matches the type and updates every tab's count. It only rebuilds
 * the mail rows when the type changed or needRefreshMail is set.
 */
using UnityEngine;
using System.Collections.Generic;
using com.almevex.wedgehog.common.proto;

public class MailTabMgr : MonoBehaviour {
	public MailInfoMgr mailInfoMgr;
	public int type;
	/// <summary>
	/// Static, so it is shared by every instance. Its contents come from MailTabScript's OnEnable
	/// and OnDisable.
	/// </summary>
	public static List<MailTabScript> mailTabList = new List<MailTabScript>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Refresh(int type) {
		Debug.Log ("MailTabMgr");
		foreach(MailTabScript mailTabScript in mailTabList) {
			if(mailTabScript.type != type) {
				mailTabScript.SetChoiceStatus(false);
			} else
			{
				mailTabScript.SetChoiceStatus(true);
			}
			mailTabScript.amount.Refresh();
		}
		// Reselecting the same tab with no pending refresh flag skips the rebuild.
		if (type == this.type && !Player.Instance.needRefreshMail)
		{
			return;
		}
		Player.Instance.needRefreshMail = false;
		this.type = type;
		mailInfoMgr.Refresh(type);
	}

	public MailTabScript GetMailTab(int type)
	{
		foreach(MailTabScript mailTabScript in mailTabList) {
			if (mailTabScript.type == type)
			{
				return mailTabScript;
			}
		}
		// Returns null when no registered tab has this type.
		return null;
	}

	private void OnEnable()
	{
	}
}
