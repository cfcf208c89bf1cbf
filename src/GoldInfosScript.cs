using UnityEngine;

public class GoldInfosScript:MonoBehaviour {
	public UILabel goldLabel;
	// Use this for initialization
	void Start () {
		Refresh ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Player.Instance.needRefreshGold) {
			Refresh();
			Player.Instance.needRefreshGold=false;
		}
	}

	public void Refresh(){
		goldLabel.text=""+Player.Instance.GetGold ();
	}

}
