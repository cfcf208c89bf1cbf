/*
 * Shows the top-three rank reward panel and lets the player claim that reward.
 * ScoreRankInfoMgr.OnClick calls Refresh with the list type and the player's rank, and Refresh
 * fills in the cup sprite, title sprite, text and reward amount. OnClick then sends the claim
 * through the NetThreadProcessor, which Update pumps every frame. On success it either moves on to
 * the daily list or closes the reward module.
 */
using UnityEngine;
using System;

public class CupRewardScript : MonoBehaviour
{
	
	public UISprite cupSprite;
	public UISprite fontSprite;
	public UILabel tipLabel;
	public UILabel rewardLabel;
	public int rank;

	public MainSceneScript mainSceneScript;
	public ScoreRankInfoMgr scoreRankInfoMgr;
	private int type;

	public Dialog dialog;
	public Load load;
	NetThreadProcessor processor = new NetThreadProcessor();
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		processor.Process();
	}
	
	/// <summary>
	/// Type 1 means the weekly list and any other value means the daily list. Ranks outside 1 to 3
	/// leave the widgets as they were. For example, type 1 with rank 2 shows the silver cup and
	/// 15000.
	/// </summary>
	public void Refresh(int type, int rank){
		gameObject.SetActive(true);
		this.type = type;
		String rankName = (type == 1) ? "上周" : "昨天";
		switch (rank) {
			case 1:
				cupSprite.spriteName = "cup-gold";
				tipLabel.text = "好厉害！你在" + rankName + "获得了金冠";
				fontSprite.spriteName = "font-first";
				if(type == 1){
					rewardLabel.text = "20000";
				}else{
					rewardLabel.text = "8888";
				}
				break;
			case 2:
				cupSprite.spriteName = "cup-silver";
				tipLabel.text = "好厉害！你在" + rankName + "获得了银冠";
				fontSprite.spriteName = "font-second";
				if(type == 1){
					rewardLabel.text = "15000";
				}else{
					rewardLabel.text = "5888";
				}
				break;
			case 3:
				cupSprite.spriteName = "cup-cu";
				tipLabel.text = "好厉害！你在" + rankName + "获得了铜冠";
				fontSprite.spriteName = "font-third";
				if(type == 1){
					rewardLabel.text = "10000";
				}else{
					rewardLabel.text = "2888";
				}
				break;

		}
	}

	public void OnClick(){
		processor.dialog = dialog;
		processor.load = load;
		processor.threadProcess = () => {
			Player player = Player.Instance;
			player.GetPlayerDao().ReceiveRankReward(player, type);
			// The success flag is set only after ReceiveRankReward returns.
			processor.isSucc = true;
		};
		
		
		processor.succProcess = () => {
			if(type == 1 && ScoreRankInfoMgr.playerRankInfos.SportFriendList.Count > 0){
				this.gameObject.SetActive(false);
				scoreRankInfoMgr.Refresh(2);
			}else{
				mainSceneScript.CloseWeekRankRewardModule();
			}
		};
		
		
		processor.OpenLoadAndStartThread ();
	}
	
	public void ShareButton(){
		StartCoroutine (LoadImgs.GetCapture ());
	}

}
