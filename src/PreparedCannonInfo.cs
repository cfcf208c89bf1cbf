/*
 * Shows the player's current cannon: its name, its level and the one sprite that matches its id.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreparedCannonInfo : MonoBehaviour {
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UISprite[] cannonSprites;

	// Use this for initialization
	void Start () {
	
	}

	public void Refresh() {
		Player player = Player.Instance;
		PlayerCannon playerCannon = player.GetCurPlayerCannon ();
		Cannon cannon = ResourcesMgr.Instance.GetCannon (playerCannon.CannonId);
		ShowCannonSprite (cannon.Id);
		nameLabel.text = cannon.Name;
		levelLabel.text = "LV." + playerCannon.Level;
	}

	/// <summary>
	/// Sprites are indexed from id 1, so id 3 activates cannonSprites[2] and hides the rest. An id
	/// outside the array hides all of them.
	/// </summary>
	private void ShowCannonSprite(int id) {
		List<UISprite> sprites = new List<UISprite> ();
			for (int i = 0; i < cannonSprites.GetLength (0); i++) {
			if (i == id - 1) {
					cannonSprites[i].gameObject.SetActive (true);
			} else {
					cannonSprites[i].gameObject.SetActive (false);
			}
		}
	}
}
