/*
 * Runs the end-of-period ranking screen: it shows the weekly list first, then the daily list, and
 * routes the reward claim. The static playerRankInfos holds both lists and is also read by the
 * reward panels. The static isShowed makes the parameterless Refresh run once, until ChangeUser
 * resets it. OnClick finds the player's position in the current list and either claims the reward
 * directly or hands off to the cup or finalist panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreRankInfoMgr : MonoBehaviour
{

	public ScoreRankInfo scoreRankInfo;
	public MainSceneScript mainSecenScript;
	public UIScrollView scrollView;
	public UIGrid grid;

	public Dialog dialog;
	public Load load;
	
	private int type;//1 周排行榜 2 每日排行榜

	private Vector2 clipOffset;
	private Vector3 scrollViewInitPosition;
	public CupRewardScript cupReward;
	public FinalistRewardScript finalistReward;
	public GameObject gameObj;

	public UILabel titleLabel;
	
	NetThreadProcessor processor = new NetThreadProcessor();
	// Use this for initialization

	public static PlayerRankInfos playerRankInfos = null;
	private List<ScoreRankInfo> scoreRankList = new List<ScoreRankInfo>();
	
	void Start ()
	{
		processor.dialog = dialog;
		processor.load = load;
	}
	
	// Update is called once per frame
	void Update ()
	{
		processor.Process();
	}

	public static bool isShowed = false;

	public void Refresh ()
	{
		this.gameObj.SetActive (true);
		// The weekly list is shown when both lists have entries; if both are empty, the module
		// closes at once.
		if (playerRankInfos != null && !isShowed) {
			if (playerRankInfos.PlayerFriendList.Count != 0) {
				type = 1;
				titleLabel.text = "每周排行";
				InitScoreRankList (playerRankInfos.PlayerFriendList, type);
			} else if (playerRankInfos.SportFriendList.Count != 0) {
				type = 2;
				titleLabel.text = "每日排行";
				InitScoreRankList (playerRankInfos.SportFriendList, type);
			}

			if (playerRankInfos.PlayerFriendList.Count == 0 && playerRankInfos.SportFriendList.Count == 0) {
				mainSecenScript.CloseWeekRankRewardModule ();
			}
			isShowed = true;
		}

	}
	
	/// <summary>
	/// Switches to the given list. If that list is empty, the existing rows and title stay
	/// unchanged.
	/// </summary>
	public void Refresh(int type){
		gameObj.SetActive(true);
		if(playerRankInfos != null) {
			this.type = type;
			if(type == 1 && playerRankInfos.PlayerFriendList.Count != 0){
				titleLabel.text = "每周排行";
				InitScoreRankList(playerRankInfos.PlayerFriendList, type);
			}
			if(type == 2 && playerRankInfos.SportFriendList.Count != 0){
				titleLabel.text = "每日排行";
				InitScoreRankList(playerRankInfos.SportFriendList, type);
			}

		}
	}

	public void OnClick(){
		bool joined = false;
		int rank = 0;
		Player player = Player.Instance;
		// rank counts the entries up to and including the player's, which gives a 1-based
		// position; the loop stops at the match.
		List<PlayerFriend> list = (type == 1) ? playerRankInfos.PlayerFriendList : playerRankInfos.SportFriendList;
		foreach(PlayerFriend playerFriend in list){
			rank ++;
			if(playerFriend.PlayerId.Equals(player.Id)){
				joined = true;
				break;
			}
		}
		Debug.Log(rank);
		// Weekly ranks above 5 and daily ranks above 20 have no panel and are claimed straight
		// away. For example, daily rank 25 claims here, daily rank 7 opens the finalist panel and
		// weekly rank 2 opens the cup panel.
		if((type == 1 && rank > 5) || (type == 2 && rank > 20)){
			processor.dialog = dialog;
			processor.load = load;
			processor.threadProcess = () => {
				player.GetPlayerDao().ReceiveRankReward(player, type);
				processor.isSucc = true;
			};
			
			
			processor.succProcess = () => {
				gameObj.SetActive(false);
				// After a weekly claim, a non-empty daily list is shown next; otherwise the module
				// closes.
				if(type == 1){
					if(playerRankInfos.SportFriendList.Count > 0){
						Refresh(2);
					}else{
						mainSecenScript.CloseWeekRankRewardModule();
						return;
					}
				}else{
					mainSecenScript.CloseWeekRankRewardModule();
					return;
				}
			};
			
			// Cancelling the dialog closes the whole reward module.
			processor.dialogCancelProcess = () => {
				mainSecenScript.CloseWeekRankRewardModule();
			};
			
			processor.OpenLoadAndStartThread ();
		}else{
			gameObj.SetActive(false);
			if(rank < 4){
				cupReward.Refresh(type, rank);
			}else{
				finalistReward.Rrefresh(type, rank);
			}
		}
	}

	private void ClearScoreRankList ()
	{
		foreach (ScoreRankInfo scoreRank in scoreRankList) {
			Destroy (scoreRank.gameObject);
		}
		this.scoreRankList.Clear ();
	}
	/// <summary>
	/// Rows are rebuilt from scratch: the old clones are destroyed, each friend's Rank is set to
	/// its index plus one, and the template row is cloned under the grid.
	/// </summary>
	private void InitScoreRankList (List<PlayerFriend> playerFriendList, int type)
	{
		this.ClearScoreRankList ();
		for (int i = 0; i < playerFriendList.Count; i++) {
			PlayerFriend playerFriend = playerFriendList [i];
			playerFriend.Rank = i + 1;
			GameObject go = GameObject.Instantiate (this.scoreRankInfo.gameObject, this.scoreRankInfo.transform.localPosition, this.scoreRankInfo.transform.localRotation) as GameObject;
			go.transform.parent = this.grid.transform;
			go.transform.localPosition = this.scoreRankInfo.transform.localPosition;
			go.transform.localScale = this.scoreRankInfo.transform.localScale;
			go.SetActive (true);
			ScoreRankInfo rankRow = go.GetComponent<ScoreRankInfo>();
			scoreRankList.Add (rankRow);
			rankRow.playerFriend = playerFriend;
			Debug.Log (playerFriend.PlayerId + " " + playerFriend.Name);
			rankRow.Refresh (type);
		}

		// Lays out the new rows and resets the scroll view to its start.
		grid.repositionNow = true;
		grid.Reposition();
		scrollView.SetDragAmount(0f, 0f, false);
		scrollView.panel.Refresh ();
		scrollView.ResetPosition();

	}
}
