/*
 * When a "ShowOverReminder" message arrives, plays the game-over sound and slides two banners in
 * from the sides. After 1.2 seconds it hides itself and hands the stored relife flag to
 * MonsterListMgr.
 */
using UnityEngine;

public class GameOverReminder : MonoBehaviour {
	public GameObject eOver;
	public GameObject cOver;
	public Transform leftPos;
	public Transform rightPos;
	public GameObject obj;
	bool relife = true;
	// Use this for initialization
	void Start () {
		SoundMgr.Instance.LoadSound("gameover");
		obj.SetActive(false);
		Messenger<bool>.AddListener("ShowOverReminder",ShowOverReminder);
	}
	
	void OnDestroy()
	{
		Messenger<bool>.RemoveListener("ShowOverReminder",ShowOverReminder);
	}
	void DisActive()
	{
		obj.SetActive(false);
		MonsterListMgr.Instance.OnGameLostDelay(relife);
	}

	void ShowOverReminder(bool _relife)
	{
		relife = _relife;
		SoundMgr.Instance.PlaySound("gameover",false);
		obj.SetActive(true);
		iTween.MoveFrom(eOver,iTween.Hash("position",rightPos.position,"easetype",iTween.EaseType.linear,"time",0.2f,"ignoretimescale",true));						
		iTween.MoveFrom(cOver,iTween.Hash("position",leftPos.position,"easetype",iTween.EaseType.linear,"time",0.2f,"ignoretimescale",true));						
		// Moves leftPos's object from its own position, so nothing visibly moves; the tween serves
		// as an unscaled 1.2-second timer whose completion calls DisActive on this object.
		iTween.MoveFrom(leftPos.gameObject,iTween.Hash("position",leftPos.position,"time",1.2f,"ignoretimescale",true,"oncomplete","DisActive","oncompletetarget",gameObject));						
	}
}
