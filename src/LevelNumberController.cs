/*
 * Shows the player's level with two digit sprites named by digit.
 */
using UnityEngine;

public class LevelNumberController : MonoBehaviour {
    public UISprite numberSprite1;
    public UISprite numberSprite2;
    private int level;

	// Use this for initialization
	void Start () {
	
	}
	public void Refresh() {
		level = Player.Instance.Level;
		// Levels 1 to 9 use only the first sprite. From 10 the tens go first and the ones second,
		// so 27 gives "2" and "7" and 123 gives "12" and "3". Zero or below leaves the sprites
		// unchanged.
		if (level > 0 && level < 10) {
			numberSprite1.spriteName = level.ToString();
			numberSprite2.gameObject.SetActive(false);
		} else if (level > 9) {
			int onesDigit = level % 10;
			numberSprite2.gameObject.SetActive(true);
			numberSprite2.spriteName = onesDigit.ToString();
			numberSprite1.spriteName = ((level - onesDigit)/10).ToString();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
