/*
 * Shows the player's Live count, redrawn on Start, on each enable, and when the live-refresh flag
 * is raised, which it then clears.
 */
using UnityEngine;

public class LiveInfos : MonoBehaviour{
	public UILabel liveLabel;
	void Start(){
		Refresh ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Player.Instance.needRefreshLive) {
			Refresh();
			Player.Instance.needRefreshLive=false;
		}
	}
	
	
	public void Refresh(){
		liveLabel.text=Player.Instance.Live+"";
	}

	private void OnEnable(){
		Refresh ();
	}
}
