/*
 * Shows the reward panel for ranks just below the cups and claims it the same way CupRewardScript
 * does. Rrefresh fills the labels, and OnClick runs the claim through the processor that Update
 * pumps. On success it moves on to the daily list or closes the module.
 */
using UnityEngine;

public class FinalistRewardScript : MonoBehaviour
{
	public UILabel rankLabel;
	public UILabel rewardLabel;
	public int rank;
	public MainSceneScript mainSceneScript;
	public ScoreRankInfoMgr scoreRankInfoMgr;
	public Dialog dialog;
	public Load load;

	private int type;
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
	
	public void Rrefresh(int type, int rank){
		Debug.Log("player.id=" + Player.Instance.PlayerId);
		gameObject.SetActive(true);
		this.type = type;
		// The weekly list pays only ranks 4 and 5. The daily list pays 988 for ranks 4 to 10 and
		// 588 for ranks 11 to 20, so daily rank 15 shows 588. Any other rank keeps the previous
		// reward text.
		if(type == 1){
			switch(rank){
			case 4:
				rankLabel.text = "第4名";
				rewardLabel.text = "8000";
				break;
			case 5:
				rankLabel.text = "第5名";
				rewardLabel.text = "5000";
				break;
			}
		}
		if(type == 2){
			rankLabel.text = "第" + rank + "名";
			if(rank >= 4 && rank <= 10){
				rewardLabel.text = "988";
			}else if(rank >= 11 && rank <= 20){
				rewardLabel.text = "588";
			}
		}
	}
	
	public void OnClick(){
		processor.dialog = dialog;
		processor.load = load;
		processor.threadProcess = () => {
			Player player = Player.Instance;
			player.GetPlayerDao().ReceiveRankReward(player, type);
			processor.isSucc = true;
		};
		
		
		processor.succProcess = () => {
			Debug.Log((type == 1 && ScoreRankInfoMgr.playerRankInfos.SportFriendList.Count > 0));
			if(type == 1 && ScoreRankInfoMgr.playerRankInfos.SportFriendList.Count > 0){
				this.gameObject.SetActive(false);
				scoreRankInfoMgr.Refresh(2);
			}else{
				mainSceneScript.CloseWeekRankRewardModule();
			}
		};
		
		
		processor.OpenLoadAndStartThread ();
	}
}
