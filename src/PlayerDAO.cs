/*
 * Declares the operations a player-data service must provide, and each one takes the current
 * Player as its first argument. Methods that return object leave the result type to the
 * implementation, so callers must cast what they get back. Dictionary results and arguments pair
 * integer keys with integer values.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Collections.Generic;

public interface PlayerDAO {
	// States of a daily activeness chest, as EverydayTask counts them and BonusMgr shows them.
	const int TaskUncompleted = 0;
	const int TaskCompletedButNotReceived = 1;
	const int TaskCompletedAndReceived = 2;

	void LoadData(Player player);
	void SaveData(Player player);
	
	PlayerFriendsInfo LoadPlayerFriends(Player player,int type,int pageNum);
	/// <summary>
	/// Adds an explicit page size and a needMyPosition flag to the type and page arguments of the
	/// overload above.
	/// </summary>
	PlayerFriendsInfo LoadPlayerFriends(Player player,int type,int pageNum,int pageSize,bool needMyPosition);
	
	PlayerCannon BuyCannon(Player player,Cannon cannon);
	PlayerCannon UpgradeCannon(Player player,PlayerCannon playerCannon);
	
	PlayerInfo QueryPlayerInfo(Player player,string playerId);
	Dictionary<int,int> BuyGoods(Player player, Goods goods);
	object StartGame(Player player,int chapterId,int stageId);	
	/// <summary>
	/// Reports a finished stage with its verify string, its result figures, per-skill counts keyed
	/// by Skill, and task progress keyed by string.
	/// </summary>
	object EndGame(Player player,string verifystr,int chapterId,int stageId,int star,int score,int gold,int waveAmount,Dictionary<Skill,int> skillDict,Dictionary<string,int> taskProcessDic);
	
	object Auth(Player player);
	object Login(Player player);
	void SendLive(Player player,string toPlayerId);
	void SendAddFriend(Player player,string toPlayerId);
	List<PlayerMail> QueryMail(Player player);
	object ReceiveMail(Player player,int type,int id,bool receiveAll);
	void RefuseMail(Player player,int type,int id,bool refuseAll);
	
	List<PlayerTask> QueryPlayerTask(Player player,int type);
	Dictionary<int,int> ReceiveReward(Player player,int id);
	object ReceiveDailyReward(Player player);
	
	PlayerRankInfos QueryRank(Player player);
	int ReceiveRankReward(Player player,int type);
	
	void UseItem(Player player,int itemId,int amount);
	/// <summary>
	/// Batch form of the UseItem above, taking the id and amount pairs as one dictionary.
	/// </summary>
	void UseItem(Player player,Dictionary<int,int> itemDic);
	
	void DoneNewerGuide(Player player);
	object QueryOverScore(Player player,int pageNum,int pageSize);
	void HeartBeat(Player player);
}
