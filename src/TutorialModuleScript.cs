/*
 * Opens and closes the tutorial panel and starts the tutorial level. Open hides topObj and records
 * in PlayerPrefs that the tutorial was opened. Close moves the panel back to its start position
 * and shows topObj again.
 */
using UnityEngine;
using GarriRen;

public class TutorialModuleScript : BaseModuleScript
{
	
	private Vector3 initPosition;
	
	public GameObject topObj;
	
	public static bool Opened = false;
	
	// Use this for initialization
	void Start ()
	{
		initPosition = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void StartTutorial(){
		
		LevelMgr.Instance.LevelToLoad = "-2";
		LevelMgr.Instance.LoadLevelByLoading ("-2");
		SoundMgr.Instance.StopSound("m4");
	}
	
	public override void Open(){
		Opened = true;
		this.gameObject.SetActive (true);
		this.transform.localPosition = Vector3.zero;
		this.topObj.SetActive (false);
		PlayerPrefs.SetString("tutorialOpened", "1");
	}
	
	public override void Close(){
		Close (true);
	}

	/// <summary>
	/// The finished-guide report is sent only when the player has not yet done the guide and the
	/// caller passes true, as Close() does.
	/// </summary>
	public void Close(bool doneNewerGuide){
		Opened = true;
		this.transform.localPosition = initPosition;
		this.gameObject.SetActive (false);
		
		topObj.SetActive (true);
		
		if(!Player.Instance.GuideDone && doneNewerGuide){
			Player.Instance.GetPlayerDao().DoneNewerGuide(Player.Instance);
		}
	}
}
