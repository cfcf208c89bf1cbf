/*
 * The player's data service. The login tokens and health stay on the device in PlayerPrefs; every
 * other member is one request to the servers (AUTH to the login server, the rest to the game
 * server), sent with Player.CommandSeq and answered by the reply carrying that seq. A non-zero ret
 * is thrown as a ResponseException with the text of error.xml. What the callers leave undone is
 * applied to the Player here: balances, items, cannons, lives, stages and scores from the reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Vallatix.Definition;
using PlayerProto;
using RequestMsgProto;
using ResponseMsgProto;
using com.almevex.wedgehog.common.proto;

/// <summary>
/// Each method that talks to a server changes the Player only after Request and Reply have
/// returned, so a thrown ResponseException leaves the Player as it was before the call.
/// </summary>
public class LocalPlayerDAOImpl : PlayerDAO {

	/** 等待回包的毫秒数 */
	private const int TIMEOUT = 10 * 1000;
	/** 活力上限 */
	private const int MAX_LIVE = 5;
	/** 默认每页好友数 */
	private const int PAGE_SIZE = 20;

	public LocalPlayerDAOImpl() {
	}

	/// <summary>
	/// Tokens are restored only when access_token was saved earlier, and health only when it was
	/// saved; MaxLiveAmount is set to MAX_LIVE (5) on every load, whatever was stored.
	/// </summary>
	public void LoadData(Player player) {
		if (PlayerPrefs.HasKey("access_token")) {
			player.PlatformId = PlayerPrefs.GetString("openid");
			player.AccessToken = PlayerPrefs.GetString("access_token");
			player.PayToken = PlayerPrefs.GetString("pay_token");
			player.Pf = PlayerPrefs.GetString("pf");
			player.PfKey = PlayerPrefs.GetString("pfkey");
		}
		if (PlayerPrefs.HasKey("health")) {
			player.Health = PlayerPrefs.GetInt("health");
		}
		player.MaxLiveAmount = MAX_LIVE;
	}

	/// <summary>
	/// Tokens are written only for a non-device login that holds an access token, with null
	/// optional tokens stored as empty strings; health is written every time.
	/// </summary>
	public void SaveData(Player player) {
		if (!player.useDevice && player.AccessToken != null) {
			PlayerPrefs.SetString("openid", player.PlatformId ?? string.Empty);
			PlayerPrefs.SetString("access_token", player.AccessToken);
			PlayerPrefs.SetString("pay_token", player.PayToken ?? string.Empty);
			PlayerPrefs.SetString("pf", player.Pf ?? string.Empty);
			PlayerPrefs.SetString("pfkey", player.PfKey ?? string.Empty);
		}
		PlayerPrefs.SetInt("health", player.Health);
		PlayerPrefs.SetString("healthTime", (DateTime.Now - player.HealthTimeSpan).ToString());
	}

	/// <summary>
	/// Sends one command and waits for its reply; no reply in time is a receive failure (-3).
	/// </summary>
	private ResponseMsg Request(Player player, SERVER server, string cmd, byte[] msg) {
		// The seq read here is both sent in the message and used to pick out the reply, so the two
		// must be the same value.
		int seq = player.CommandSeq;
		RequestMsg requestMsg = new RequestMsg();
		requestMsg.cmd = cmd;
		requestMsg.seq = seq;
		// A null Auth is sent as an empty string.
		requestMsg.auth = player.Auth ?? string.Empty;
		requestMsg.msg = msg;
		NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(server).Send(ProtobufUtility.SerializeProtobuf(requestMsg));
		// Null means no package with this seq came within TIMEOUT (10 * 1000 = 10000 ms), which
		// becomes code -3 below.
		DataPackage dp = NetworkCommunicationMgr.INSTANCE.GetDataPackage(seq, TIMEOUT);
		if (dp == null) {
			throw new ResponseException(-3, cmd + ", 网络不给力，接收数据失败。");
		}
		ResponseMsg responseMsg = ProtobufUtility.DeserializeProtobuf<ResponseMsg>(dp.bytes);
		// Any non-zero ret becomes an exception whose text comes from GetErrorMsg, which is also
		// given ret_msg, so callers only ever get back replies with ret 0.
		if (responseMsg.ret != 0) {
			throw new ResponseException(responseMsg.ret, ResourcesMgr.Instance.GetErrorMsg(responseMsg.ret, responseMsg.ret_msg));
		}
		return responseMsg;
	}

	/// <summary>
	/// The typed form always targets the game server; only Auth reaches the login server, through
	/// the byte form.
	/// </summary>
	private ResponseMsg Request<T>(Player player, string cmd, T request) {
		return Request(player, SERVER.GameServer, cmd, ProtobufUtility.SerializeProtobuf(request));
	}

	/// <summary>
	/// The caller must name the message type that the command answers with, since the body is
	/// decoded as T without any check.
	/// </summary>
	private T Reply<T>(ResponseMsg responseMsg) {
		return ProtobufUtility.DeserializeProtobuf<T>(responseMsg.msg);
	}

	/// <summary>
	/// The device id is sent on every login alongside is_device; the ResponseAuthCmd is returned as
	/// it is, and no Player field is set here.
	/// </summary>
	public object Auth(Player player) {
		RequestAuthCmd cmd = new RequestAuthCmd();
		cmd.platform_id = player.PlatformId;
		cmd.access_token = player.AccessToken;
		cmd.pay_token = player.PayToken;
		cmd.pf = player.Pf;
		cmd.pfkey = player.PfKey;
		cmd.is_device = player.useDevice;
		cmd.device_id = SystemInfo.deviceUniqueIdentifier;
		return Reply<ResponseAuthCmd>(Request(player, SERVER.LoginServer, Command.AUTH, ProtobufUtility.SerializeProtobuf(cmd)));
	}

	/// <summary>
	/// LoginServer copies the profile; the mail count it leaves is kept here.
	/// </summary>
	public object Login(Player player) {
		RequestLoginCmd cmd = new RequestLoginCmd();
		cmd.device_id = player.deviceId;
		cmd.syn_data = player.synData;
		// LOGIN goes through the typed Request, so it is sent to the game server.
		PlayerMsg playerMsg = Reply<PlayerMsg>(Request(player, Command.LOGIN, cmd));
		// The items in the bag go into the game (and again at each STARTGAME), where the item buttons
		// count them (PlayerTool).
		player.ClearPlayerGameItems();
		foreach (PlayerItemMsg item in playerMsg.playerItemMsgs) player.AddPlayerGameItem(item.item_id, item.amount);
		// Only the count (the badge): the mail module queries the mails when it opens.
		player.mailCount = playerMsg.playerMailMsgs.Count;
		return playerMsg;
	}

	/// <summary>
	/// Uses PAGE_SIZE (20) entries per page and does not ask for the player's own position.
	/// </summary>
	public PlayerFriendsInfo LoadPlayerFriends(Player player, int type, int pageNum) {
		return LoadPlayerFriends(player, type, pageNum, PAGE_SIZE, false);
	}

	public PlayerFriendsInfo LoadPlayerFriends(Player player, int type, int pageNum, int pageSize, bool needMyPosition) {
		RequestQueryFriendsCmd cmd = new RequestQueryFriendsCmd();
		cmd.type = type;
		cmd.page_num = pageNum;
		cmd.page_size = pageSize;
		cmd.need_my_position = needMyPosition;
		ResponseQueryPlayerFriendsCmd res = Reply<ResponseQueryPlayerFriendsCmd>(Request(player, Command.QUERYFRIENDS, cmd));
		List<PlayerFriend> list = new List<PlayerFriend>();
		for (int i = 0; i < res.player_friend_msgs.Count; i++) {
			PlayerFriend playerFriend = ToPlayerFriend(res.player_friend_msgs[i]);
			// Ranks continue across pages from the page the server returned, with the page size
			// asked for; for example, on page 3 with size 20 the first entry is (3-1)*20+0+1 = 41.
			playerFriend.Rank = (res.page_num - 1) * pageSize + i + 1;
			list.Add(playerFriend);
		}
		PlayerFriendsInfo info = new PlayerFriendsInfo();
		// Only one half of the info is filled: type 1 fills the PlayerFriend fields, and any other
		// type fills the SportFriend fields, so the other list stays at its default.
		if (type == (int)FriendMode.PlayerFriend) {
			info.PlayerFriendList = list;
			info.PlayerFriendPageNum = res.page_num;
			info.PlayerFriendTotalPage = res.total_page;
		} else {
			info.SportFriendList = list;
			info.SportFriendPageNum = res.page_num;
			info.SportFriendTotalPage = res.total_page;
		}
		return info;
	}

	public PlayerCannon BuyCannon(Player player, Cannon cannon) {
		RequestBuyCannonCmd cmd = new RequestBuyCannonCmd();
		cmd.cannon_id = cannon.Id;
		ResponseBuyCannonCmd res = Reply<ResponseBuyCannonCmd>(Request(player, Command.BUYCANNON, cmd));
		// Both balances are taken from the server rather than worked out from the price here.
		player.Gold = res.gold;
		player.Diamond = res.diamond;
		PlayerCannon playerCannon = ToPlayerCannon(res.player_cannon_msg);
		// The new cannon is appended to PlayerCannonList as it is.
		player.PlayerCannonList.Add(playerCannon);
		return playerCannon;
	}

	/// <summary>
	/// Pays the price; the caller sets the cannon's new level from the result.
	/// </summary>
	public PlayerCannon UpgradeCannon(Player player, PlayerCannon playerCannon) {
		RequestUpgradeCannonCmd cmd = new RequestUpgradeCannonCmd();
		cmd.cannon_id = playerCannon.CannonId;
		ResponseUpgradeCannonCmd res = Reply<ResponseUpgradeCannonCmd>(Request(player, Command.UPGRADECANNON, cmd));
		player.Gold = res.gold;
		player.Diamond = res.diamond;
		// Returns a new PlayerCannon built from the reply; the one passed in is not changed here.
		return ToPlayerCannon(res.player_cannon_msg);
	}

	/// <summary>
	/// Copies another player's profile and cannons into a new PlayerInfo; the calling Player is
	/// used only to send the request.
	/// </summary>
	public PlayerInfo QueryPlayerInfo(Player player, string playerId) {
		RequestQueryPlayerCmd cmd = new RequestQueryPlayerCmd();
		cmd.player_id = playerId;
		ResponseQueryPlayerCmd res = Reply<ResponseQueryPlayerCmd>(Request(player, Command.QUERYPLAYER, cmd));
		PlayerMsg msg = res.player_msg;
		PlayerInfo playerInfo = new PlayerInfo();
		playerInfo.PlayerId = msg.player_id;
		playerInfo.Name = msg.name;
		playerInfo.Level = msg.level;
		playerInfo.HeadImg = msg.head_img;
		playerInfo.MaxScore = msg.max_score;
		playerInfo.GoldMedal = msg.gold_medal;
		playerInfo.SilverMedal = msg.silver_medal;
		playerInfo.CuMedal = msg.cu_medal;
		playerInfo.CurCannonId = msg.cur_cannonId;
		playerInfo.IsFriend = res.is_friend;
		foreach (PlayerCannonMsg playerCannonMsg in msg.playerCannonMsgs) {
			playerInfo.AddPlayerCannon(ToPlayerCannon(playerCannonMsg));
		}
		return playerInfo;
	}

	/// <summary>
	/// Grants the bought item as Player.AddItem does, then takes the server's balances, which hold
	/// both the price and any gold, diamonds or lives gained.
	/// </summary>
	public Dictionary<int, int> BuyGoods(Player player, Goods goods) {
		RequestBuyGoodsCmd cmd = new RequestBuyGoodsCmd();
		cmd.goods_id = goods.Id;
		ResponseBuyGoodsCmd res = Reply<ResponseBuyGoodsCmd>(Request(player, Command.BUYGOODS, cmd));
		player.AddItem(res.item_id, res.amount);
		player.Gold = res.gold;
		player.Diamond = res.diamond;
		// Both flags are raised together, whichever balance actually changed.
		player.needRefreshGold = player.needRefreshDiamond = true;
		player.Live = res.live;
		// live_time is in server milliseconds and is turned into local time by DateUtil.
		player.LiveUpdateTime = DateUtil.ConvertServerTimeToDateTime(res.live_time);
		// Returns only the one granted pair, the same item and amount that were passed to AddItem.
		Dictionary<int, int> dic = new Dictionary<int, int>();
		dic.Add(res.item_id, res.amount);
		return dic;
	}

	public object StartGame(Player player, int chapterId, int stageId) {
		RequestStartGameCmd cmd = new RequestStartGameCmd();
		cmd.chapter_id = chapterId;
		cmd.stage_id = stageId;
		ResponseStartGameCmd res = Reply<ResponseStartGameCmd>(Request(player, Command.STARTGAME, cmd));
		// Keeps the server's game id and the live count this game left, then refills the in-game
		// items from the whole bag, as Login does.
		player.GameId = res.game_id;
		player.Live = res.live;
		player.LiveUpdateTime = DateUtil.ConvertServerTimeToDateTime(res.live_time);
		// Cleared first, so that items counted for an earlier game do not add up twice.
		player.ClearPlayerGameItems();
		foreach (PlayerItem item in player.GetPlayerItemDic().Values) player.AddPlayerGameItem(item.ItemId, item.Amount);
		return res;
	}

	/// <summary>
	/// Leaves the Player holding the values after the game, as the result panel expects. The
	/// rewards of levels gained come as an ADDITEM push, which HeartBeatThread applies.
	/// </summary>
	public object EndGame(Player player, string verifystr, int chapterId, int stageId, int star, int score, int gold, int waveAmount, Dictionary<Skill, int> skillDict, Dictionary<string, int> taskProcessDic) {
		RequestEndGameCmd cmd = new RequestEndGameCmd();
		// A null verify string is sent as an empty string.
		cmd.verify_str = verifystr ?? string.Empty;
		cmd.chapter_id = chapterId;
		cmd.stage_id = stageId;
		cmd.star = star;
		cmd.score = score;
		cmd.gold = gold;
		cmd.wave_amount = waveAmount;
		// Skills go out as two parallel lists, id and amount at the same index; task names and
		// progress below follow the same pattern.
		foreach (KeyValuePair<Skill, int> kvp in skillDict) {
			cmd.skill_ids.Add((int)kvp.Key);
			cmd.skill_amounts.Add(kvp.Value);
		}
		foreach (KeyValuePair<string, int> kvp in taskProcessDic) {
			cmd.task_names.Add(kvp.Key);
			cmd.task_progresses.Add(kvp.Value);
		}
		ResponseEndGameCmd res = Reply<ResponseEndGameCmd>(Request(player, Command.ENDGAME, cmd));
		// Gold from the reply is added to the balance, while exp and level are overwritten with
		// the server's values.
		player.AddGold(res.gold);
		player.Exp = res.exp;
		player.Level = res.level;
		// Each score record is set to the score that was sent, not to a value from the server, and
		// only when the server flags that record as beaten.
		if (res.is_historymaxscore) {
			player.MaxScore = score;
		}
		if (res.is_weekmaxscore) {
			player.Score = score;
		}
		if (res.is_dailymaxscore) {
			player.DailyScore = score;
		}
		// A star count of 0 records no stage and never opens a chapter.
		if (res.star > 0) {
			PlayerStage playerStage = new PlayerStage();
			playerStage.ChapterId = chapterId;
			playerStage.StageId = res.stage_id;
			playerStage.Star = res.star;
			player.AddPlayerStage(chapterId, playerStage);
			// MaxStageId only ever rises, even when an earlier stage is replayed.
			player.MaxStageId = Math.Max(player.MaxStageId, res.stage_id);
			// 本章最后一关已过且星数够了，开启下一章节
			if (player.MaxStageId == player.MaxChapterId * 8 && player.GetTotalStar() >= ResourcesMgr.Instance.GetChapter(player.MaxChapterId).Star) {
				// Stage ids run on across chapters in blocks of 8: chapter 2 ends at stage 16, so
				// reaching MaxStageId 16 with total stars at least chapter 2's Star opens chapter
				// 3.
				player.MaxChapterId++;
			}
		}
		return res;
	}

	/// <summary>
	/// The caller changes the row; to oneself this toggles accepting lives on the server.
	/// </summary>
	public void SendLive(Player player, string toPlayerId) {
		RequestSendLiveCmd cmd = new RequestSendLiveCmd();
		cmd.to_player_id = toPlayerId;
		// The reply body is not read, here or in SendAddFriend; only a thrown exception reports a
		// failure.
		Request(player, Command.SENDLIVE, cmd);
	}

	public void SendAddFriend(Player player, string toPlayerId) {
		RequestSendAddFriendCmd cmd = new RequestSendAddFriendCmd();
		cmd.to_player_id = toPlayerId;
		Request(player, Command.SENDADDFRIEND, cmd);
	}

	public List<PlayerMail> QueryMail(Player player) {
		// Sent with no body; times are turned into local time, and mailCount is not touched.
		ResponseQueryMailCmd res = Reply<ResponseQueryMailCmd>(Request(player, SERVER.GameServer, Command.QUERYMAIL, null));
		return ToPlayerMails(res.playerMailMsgs);
	}

	/// <summary>
	/// Grants the attachments; item -1 (a friend) grants nothing here. The mail badge counts the mails taken off.
	/// </summary>
	public object ReceiveMail(Player player, int type, int id, bool receiveAll) {
		RequestReceiveMailCmd cmd = new RequestReceiveMailCmd();
		cmd.type = type;
		cmd.id = id;
		cmd.all = receiveAll;
		ResponseReceiveMailCmd res = Reply<ResponseReceiveMailCmd>(Request(player, Command.RECEIVEMAIL, cmd));
		foreach (ReceiveMailItem receiveMailItem in res.receiveMailItems) {
			// Ids of 0 or below grant nothing.
			if (receiveMailItem.item_id > 0) {
				player.AddItem(receiveMailItem.item_id, receiveMailItem.amount);
			}
		}
		// The count falls by one for each returned entry; for example, receiving three entries
		// takes mailCount from 5 to 2.
		player.mailCount -= res.receiveMailItems.Count;
		player.updateMailCount = true;
		return res;
	}

	public void RefuseMail(Player player, int type, int id, bool refuseAll) {
		RequestRefuseMailCmd cmd = new RequestRefuseMailCmd();
		cmd.type = type;
		cmd.id = id;
		cmd.all = refuseAll;
		// Nothing from the reply is used, and the count falls only after the server has accepted
		// the request.
		Request(player, Command.REFUSEMAIL, cmd);
		player.mailCount--;
		player.updateMailCount = true;
	}

	/// <summary>
	/// The tasks of one type that the profile holds (LOGIN and NEWTASK keep them current).
	/// </summary>
	public List<PlayerTask> QueryPlayerTask(Player player, int type) {
		List<PlayerTask> list = new List<PlayerTask>();
		foreach (PlayerTask playerTask in player.playerTaskDict.Values) {
			Task task = ResourcesMgr.Instance.GetTask(playerTask.TaskId);
			// Tasks missing from the task table are left out rather than causing a failure.
			if (task != null && task.Type == type) {
				list.Add(playerTask);
			}
		}
		return list;
	}

	public Dictionary<int, int> ReceiveReward(Player player, int id) {
		RequestReceiveRewardCmd cmd = new RequestReceiveRewardCmd();
		cmd.id = id;
		// The reply is an ADDITEM message; amounts must hold an entry for each id in item_ids,
		// read at the same index.
		ResponseAddItemCmd res = Reply<ResponseAddItemCmd>(Request(player, Command.RECEIVEREWARD, cmd));
		Dictionary<int, int> dic = new Dictionary<int, int>();
		for (int i = 0; i < res.item_ids.Count; i++) {
			player.AddItem(res.item_ids[i], res.amounts[i]);
			// For a repeated id, the returned map keeps the last amount, while AddItem is still
			// called for every entry.
			dic[res.item_ids[i]] = res.amounts[i];
		}
		// Only a task that the profile holds is marked complete; for an unknown id the items are
		// still granted.
		if (player.playerTaskDict.ContainsKey(id)) {
			player.playerTaskDict[id].IsComplete = true;
		}
		return dic;
	}

	/// <summary>
	/// Grants the day's reward and moves the day on as DailyRewardMgr counts it.
	/// </summary>
	public object ReceiveDailyReward(Player player) {
		ResponseReceiveDailyRewardCmd res = Reply<ResponseReceiveDailyRewardCmd>(Request(player, Command.RECEIVEDAILYREWARD, new RequestReceiveDailyRewardCmd()));
		// Ids of 0 or below mean no item or no cannon; a cannon the player already owns is not
		// added again.
		if (res.item_id > 0) {
			player.AddItem(res.item_id, res.amount);
		}
		if (res.cannon_id > 0 && player.GetPlayerCannon(res.cannon_id) == null) {
			player.AddCannon(ResourcesMgr.Instance.GetCannon(res.cannon_id));
		}
		int id = player.DailyRewardId;
		// The cycle restarts at day 1 after day 7 or after a missed day: a last claim on Monday
		// and a claim on Wednesday gives 2 days, which is more than 1, so id becomes 1; claiming
		// on Tuesday instead gives 1 day and moves on, for example from day 3 to day 4.
		if (id == 7 || (DateTime.Now.Date - player.DailyRewardTime.Date).TotalDays > 1) {
			id = 0;
		}
		player.DailyRewardId = id + 1;
		player.DailyRewardTime = DateTime.Now;
		player.canGetDailyReward = false;
		return res;
	}

	public PlayerRankInfos QueryRank(Player player) {
		ResponseQueryRankCmd res = Reply<ResponseQueryRankCmd>(Request(player, Command.QUERYRANK, new RequestQueryRankCmd()));
		PlayerRankInfos playerRankInfos = new PlayerRankInfos();
		// Week ranks fill PlayerFriendList and daily ranks fill SportFriendList, matching
		// FriendMode 1 and 2; Rank is not set here, unlike in LoadPlayerFriends.
		foreach (PlayerFriendMsg playerFriendMsg in res.week_rank_msgs) {
			playerRankInfos.PlayerFriendList.Add(ToPlayerFriend(playerFriendMsg));
		}
		foreach (PlayerFriendMsg playerFriendMsg in res.daily_rank_msgs) {
			playerRankInfos.SportFriendList.Add(ToPlayerFriend(playerFriendMsg));
		}
		return playerRankInfos;
	}

	/// <summary>
	/// Returns the gold granted for the rank, and adds it.
	/// </summary>
	public int ReceiveRankReward(Player player, int type) {
		RequestReceiveRankRewardCmd cmd = new RequestReceiveRankRewardCmd();
		cmd.type = type;
		ResponseReceiveRankRewardCmd res = Reply<ResponseReceiveRankRewardCmd>(Request(player, Command.RECEIVERANKREWARD, cmd));
		player.AddGold(res.gold);
		return res.gold;
	}

	public void UseItem(Player player, int itemId, int amount) {
		Dictionary<int, int> itemDic = new Dictionary<int, int>();
		// Wraps the single item in a map for the batch form.
		itemDic.Add(itemId, amount);
		UseItem(player, itemDic);
	}

	public void UseItem(Player player, Dictionary<int, int> itemDic) {
		RequestUseItemCmd cmd = new RequestUseItemCmd();
		foreach (KeyValuePair<int, int> kvp in itemDic) {
			cmd.item_ids.Add(kvp.Key);
			cmd.amounts.Add(kvp.Value);
		}
		Request(player, Command.USEITEM, cmd);
		// Counts are lowered locally, by adding the negative amount, only after the server has
		// accepted the use.
		foreach (KeyValuePair<int, int> kvp in itemDic) {
			player.AddPlayerItem(kvp.Key, -kvp.Value);
		}
	}

	public void DoneNewerGuide(Player player) {
		Request(player, SERVER.GameServer, Command.DONENEWERGUIDE, null);
		// GuideDone is set only once the server has accepted the request.
		player.GuideDone = true;
	}

	public object QueryOverScore(Player player, int pageNum, int pageSize) {
		RequestQueryOverScoreCmd cmd = new RequestQueryOverScoreCmd();
		cmd.page_num = pageNum;
		cmd.page_size = pageSize;
		// The raw reply is returned, and no Player field changes.
		return Reply<ResponseQueryOverScoreCmd>(Request(player, Command.QUERYOVERSCORE, cmd));
	}

	public void HeartBeat(Player player) {
		// Sends a request with an empty body; its only visible effect is a thrown
		// ResponseException when the server fails or does not answer within TIMEOUT.
		Request(player, SERVER.GameServer, Command.HEARTBEAT, null);
	}

	private PlayerCannon ToPlayerCannon(PlayerCannonMsg playerCannonMsg) {
		PlayerCannon playerCannon = new PlayerCannon();
		playerCannon.Id = playerCannonMsg.cannon_id;
		// Id and CannonId both take cannon_id.
		playerCannon.CannonId = playerCannonMsg.cannon_id;
		playerCannon.Level = playerCannonMsg.level;
		return playerCannon;
	}

	private PlayerFriend ToPlayerFriend(PlayerFriendMsg msg) {
		PlayerFriend playerFriend = new PlayerFriend();
		playerFriend.PlayerId = msg.player_id;
		playerFriend.Name = msg.name;
		playerFriend.HeadImg = msg.head_img;
		playerFriend.Score = msg.score;
		playerFriend.LastWeekScore = msg.last_week_score;
		playerFriend.CannonId = msg.cannon_id;
		playerFriend.CannonLevel = msg.cannon_level;
		playerFriend.LiveSendStatus = msg.livesend_status;
		// livesend_time is in server milliseconds, and SendTime holds it as local time.
		playerFriend.SendTime = DateUtil.ConvertServerTimeToDateTime(msg.livesend_time);
		playerFriend.DailyScore = msg.daily_score;
		playerFriend.LastDailyScore = msg.last_daily_score;
		return playerFriend;
	}

	private List<PlayerMail> ToPlayerMails(List<PlayerMailMsg> playerMailMsgs) {
		List<PlayerMail> list = new List<PlayerMail>();
		foreach (PlayerMailMsg playerMailMsg in playerMailMsgs) {
			PlayerMail playerMail = new PlayerMail();
			playerMail.Id = playerMailMsg.id;
			playerMail.ItemId = playerMailMsg.item_id;
			playerMail.Amount = playerMailMsg.amount;
			playerMail.Time = DateUtil.ConvertServerTimeToDateTime(playerMailMsg.time);
			playerMail.Type = playerMailMsg.type;
			playerMail.FromPlayerId = playerMailMsg.from_player_id;
			// The mail's title is stored in Name.
			playerMail.Name = playerMailMsg.title;
			list.Add(playerMail);
		}
		return list;
	}
}
