/*
 * Shows the player's total star count against a fixed maximum whenever Refresh runs.
 */
using UnityEngine;

public class ChapterStar : MonoBehaviour {

	public UILabel label;
	private int maxLevel= 1;

	// Use this for initialization
	void Start () {
		Refresh ();
	}
	
	public void Refresh(){
        label.text = Player.Instance.GetTotalStar() + "/288";
        
	}
}
