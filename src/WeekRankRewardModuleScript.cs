/*
 * Opens and closes the ranking reward module. Open centres the module, hides the gold and diamond
 * displays and starts ScoreRankInfoMgr.Refresh. Close returns it to the position saved in Start,
 * then shows and refreshes the displays.
 */
using UnityEngine;

public class WeekRankRewardModuleScript : BaseModuleScript
{
	
	private Vector3 initPosition;

	public GoldInfosScript goldInfo;
	public DiamondInfosScript diamondInfo;
	public ScoreRankInfoMgr scoreRankInfoMgr;
	// Use this for initialization
	void Start ()
	{
		initPosition = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public override void Open(){
		this.transform.localPosition = Vector3.zero;
		goldInfo.gameObject.SetActive (false);
		diamondInfo.gameObject.SetActive (false);
		this.gameObject.SetActive (true);
		scoreRankInfoMgr.Refresh();
	}
	
	public override void Close(){
		this.transform.localPosition = initPosition;
		goldInfo.gameObject.SetActive (true);
		diamondInfo.gameObject.SetActive (true);
		this.gameObject.SetActive (false);
		goldInfo.Refresh ();
		diamondInfo.Refresh ();
	}
}
