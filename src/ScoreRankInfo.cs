/*
 * Renders one row of the friend score ranking from its playerFriend, or hides the row when none is
 * set. ScoreRankInfoMgr.InitScoreRankList sets the friend and its rank and then calls Refresh.
 */
using UnityEngine;

public class ScoreRankInfo : MonoBehaviour
{

	public UISprite medalSprite;
	public UILabel rankLabel;
	public UILabel nameLabel;
	public UISprite headSprite;
	public UILabel scoreLabel;
	public UISprite cannonSprite;
	public UILabel cannonLevelLabel;
	public UISprite bottom;
	
	public PlayerFriend playerFriend;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void Refresh(int type)
	{
		if(playerFriend != null)
		{
			Debug.Log(playerFriend.PlayerId + " " + playerFriend.Name);
			nameLabel.text = playerFriend.Name; 
			// Type 1 shows the last weekly score, and any other type shows the last daily score.
			scoreLabel.text = (type == 1) ? playerFriend.LastWeekScore + "" : ""+ playerFriend.LastDailyScore;
			cannonSprite.spriteName = "cannon-rank-" + playerFriend.CannonId;
			cannonLevelLabel.text = "LV." + playerFriend.CannonLevel;
			rankLabel.text = playerFriend.Rank + "";
			// The viewer's own row gets the orange background.
			if(!playerFriend.PlayerId.Equals(Player.Instance.PlayerId)){
				bottom.spriteName = "bottom";
			}else{
				bottom.spriteName = "bottom-orange";
			}
			// Ranks 1 to 3 replace the rank number with a medal sprite; for example, rank 2 uses
			// medals-2.
			if(playerFriend.Rank >= 1 && playerFriend.Rank <= 3)
			{
				medalSprite.spriteName = "medals-" + playerFriend.Rank;
				rankLabel.gameObject.SetActive(false);
			}
			else
			{
				medalSprite.gameObject.SetActive(false);
				rankLabel.gameObject.SetActive(true);
			}
			
			this.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
}
