/*
 * Start hides both displays and subscribes OnFingerUp to the finger message. Either show method
 * freezes the monster list and sets the shared IsShowing flag, and OnFingerUp undoes all of it at
 * once.
 */
using UnityEngine;

public class TalkingPanel : MonoBehaviour
{
	private void Start()
	{
		this.talkObj.SetActive(false);
		this.sprs.gameObject.SetActive(false);
		// Paired with the removal in OnDestroy, so a destroyed panel is not called back.
		Messenger.AddListener("FingerMessage", new Callback(this.OnFingerUp));
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener("FingerMessage", new Callback(this.OnFingerUp));
	}

	public void ShowTalkAt(Vector3 _pos, string _text, bool isLocal)
	{
		MonsterListMgr.Instance.OnFrozenByTutorial();
		this.talkObj.SetActive(true);
		TalkingPanel.IsShowing = true;
		if (isLocal)
		{
			this.talkObj.transform.localPosition = _pos;
		}
		else
		{
			this.talkObj.transform.position = _pos;
		}
		this.talkText.text = _text;
	}

	public void ShowPicWithText(int _picIndex, string _text)
	{
		this.sprs.gameObject.SetActive(true);
		MonsterListMgr.Instance.OnFrozenByTutorial();
		TalkingPanel.IsShowing = true;
		this.picText.text = _text;
	}

	private void OnFingerUp()
	{
		// Returning here keeps the bubble, the freeze and IsShowing in place until a later
		// release.
		if (SkillShower.isSkillTutorial)
		{
			return;
		}
		TalkingPanel.IsShowing = false;
		MonsterListMgr.Instance.DisFrozen();
		this.sprs.gameObject.SetActive(false);
		this.talkObj.SetActive(false);
		this.talkObj.transform.localPosition = Vector3.up * 10000f;
		this.talkText.text = string.Empty;
	}

	/// <summary>
	/// Static, so every panel reads and writes one shared flag.
	/// </summary>
	public static bool IsShowing = false;

	public GameObject talkObj;

	public UILabel talkText;

	public UILabel picText;

	public UISprite sprs;
}
