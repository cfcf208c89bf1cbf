// Stands in for the game's servers: the commands of the login and game servers, each answered
// from the request, the account and the game's own data files (read through ResourcesMgr).
using System;
using System.Collections.Generic;
using System.Linq;
using PlayerProto;
using RequestMsgProto;
using ResponseMsgProto;
using com.almevex.wedgehog.common.proto;

namespace GameServer
{
	/// <summary>
	/// Thrown by a command to answer with a non-zero ret.
	/// </summary>
	public class CommandError : Exception
	{
		public readonly int Ret;

		public CommandError(int ret) : base("error " + ret)
		{
			Ret = ret;
		}
	}

	public class Game
	{
		public const int LoginAgain = 1006;
		public const int NotEnoughGold = 3001;
		public const int NotEnoughDiamond = 3002;
		public const int Unpaid = 3003;
		public const int NoLives = 3004;
		public const int UnknownPlayer = 3005;
		public const int AlreadyFriends = 3006;
		public const int NotReceivable = 3007;
		public const int MaxLevel = 3008;
		public const int BadGameId = 3009;
		public const int NotOwned = 3010;

		/// <summary>one life comes back every 20 minutes, as the client counts</summary>
		private const long LiveMillis = 20 * 60 * 1000L;
		private const int MaxMails = 50;
		private const int FriendMailType = 2;
		private static readonly int[] WeekRankGold = { 20000, 15000, 10000, 8000, 5000 };
		private static readonly int[] DailyRankGold = { 8888, 5888, 2888 };

		private readonly Server server;
		private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		private readonly Dictionary<string, Account> byPlatform = new Dictionary<string, Account>();
		private readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
		private readonly Dictionary<string, Connection> sessions = new Dictionary<string, Connection>();
		private int nextId = 10001;
		private int nextMailId = 1;

		public Game(Server server)
		{
			this.server = server;
		}

		private static ResourcesMgr Res
		{
			get { return ResourcesMgr.Instance; }
		}

		private static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		private static DateTime Day(long time)
		{
			return DateTimeOffset.FromUnixTimeMilliseconds(time).LocalDateTime.Date;
		}

		private static DateTime WeekStart(DateTime day)
		{
			return day.AddDays(-(((int)day.DayOfWeek + 6) % 7));
		}

		private static T Parse<T>(RequestMsg request)
		{
			return ProtobufUtility.DeserializeProtobuf<T>(request.msg);
		}

		private static byte[] Bytes<T>(T msg)
		{
			return ProtobufUtility.SerializeProtobuf(msg);
		}

		private static ResponseMsg Answer(RequestMsg request, Func<byte[]> command)
		{
			ResponseMsg response = new ResponseMsg();
			response.cmd = request.cmd;
			response.seq = request.seq;
			try
			{
				response.msg = command();
			}
			catch (CommandError e)
			{
				response.ret = e.Ret;
			}
			return response;
		}

		public ResponseMsg HandleLogin(RequestMsg request)
		{
			lock (this)
			{
				return Answer(request, delegate() { return Auth(Parse<RequestAuthCmd>(request)); });
			}
		}

		public ResponseMsg HandleGame(Connection connection, RequestMsg request)
		{
			lock (this)
			{
				return Answer(request, delegate()
				{
					Account a;
					if (!tokens.TryGetValue(request.auth ?? string.Empty, out a))
					{
						throw new CommandError(LoginAgain);
					}
					Roll(a);
					switch (request.cmd)
					{
						case "LOGIN": return Login(connection, a, Parse<RequestLoginCmd>(request));
						case "QUERYRANK": return QueryRank(a);
						case "QUERYFRIENDS": return QueryFriends(a, Parse<RequestQueryFriendsCmd>(request));
						case "QUERYPLAYER": return QueryPlayer(a, Parse<RequestQueryPlayerCmd>(request));
						case "BUYGOODS": return BuyGoods(a, Parse<RequestBuyGoodsCmd>(request));
						case "BUYCANNON": return BuyCannon(a, Parse<RequestBuyCannonCmd>(request));
						case "UPGRADECANNON": return UpgradeCannon(a, Parse<RequestUpgradeCannonCmd>(request));
						case "STARTGAME": return StartGame(a);
						case "ENDGAME": return EndGame(a, Parse<RequestEndGameCmd>(request));
						case "SENDLIVE": return SendLive(a, Parse<RequestSendLiveCmd>(request));
						case "SENDADDFRIEND": return SendAddFriend(a, Parse<RequestSendAddFriendCmd>(request));
						case "QUERYMAIL": return QueryMail(a);
						case "RECEIVEMAIL":
							RequestReceiveMailCmd receive = Parse<RequestReceiveMailCmd>(request);
							return ReceiveMail(a, ChosenMails(a, receive.type, receive.id, receive.all));
						case "REFUSEMAIL":
							RequestRefuseMailCmd refuse = Parse<RequestRefuseMailCmd>(request);
							a.Mails.RemoveAll(ChosenMails(a, refuse.type, refuse.id, refuse.all).Contains);
							return null;
						case "RECEIVEREWARD": return ReceiveReward(a, Parse<RequestReceiveRewardCmd>(request).id);
						case "RECEIVEDAILYREWARD": return ReceiveDailyReward(a);
						case "RECEIVERANKREWARD": return ReceiveRankReward(a, Parse<RequestReceiveRankRewardCmd>(request).type);
						case "USEITEM": return UseItem(a, Parse<RequestUseItemCmd>(request));
						case "DONENEWERGUIDE":
							a.GuideDone = true;
							return null;
						case "QUERYOVERSCORE": return QueryOverScore(a, Parse<RequestQueryOverScoreCmd>(request));
						default: return null;
					}
				});
			}
		}

		private void Push(Account to, string cmd, byte[] msg)
		{
			Connection connection;
			if (!sessions.TryGetValue(to.Id, out connection))
			{
				return;
			}
			ResponseMsg push = new ResponseMsg();
			push.cmd = cmd;
			push.msg = msg;
			try
			{
				connection.Send(push);
			}
			catch (Exception)
			{
				sessions.Remove(to.Id);
			}
		}

		// ---- accounts ----

		private Account Create(string platformId, bool isDevice)
		{
			long now = Now();
			Account a = new Account();
			a.Id = (nextId++).ToString();
			a.PlatformId = platformId;
			a.IsDevice = isDevice;
			a.Name = "玩家" + a.Id;
			a.RegisterTime = now;
			a.LiveTime = now;
			a.ScoreTime = now;
			a.DailyScoreTime = now;
			a.Cannons[NewAccount.CannonId] = NewAccount.CannonLevel;
			for (int i = 0; i < NewAccount.Items.GetLength(0); i++)
			{
				a.Items[NewAccount.Items[i, 0]] = NewAccount.Items[i, 1];
			}
			accounts[a.Id] = a;
			byPlatform[platformId] = a;
			return a;
		}

		private Account Find(string playerId)
		{
			Account a;
			if (playerId == null || !accounts.TryGetValue(playerId, out a))
			{
				throw new CommandError(UnknownPlayer);
			}
			return a;
		}

		/// <summary>
		/// Brings an account up to now: lives come back, a new week or day moves the scores to
		/// last week's / yesterday's, daily tasks start again.
		/// </summary>
		private void Roll(Account a)
		{
			long now = Now();
			if (a.Live >= NewAccount.MaxLives)
			{
				a.LiveTime = now;
			}
			else
			{
				long n = (now - a.LiveTime) / LiveMillis;
				if (n > 0)
				{
					a.Live = (int)Math.Min(NewAccount.MaxLives, a.Live + n);
					a.LiveTime = a.Live >= NewAccount.MaxLives ? now : a.LiveTime + n * LiveMillis;
				}
			}
			DateTime today = Day(now);
			if (Day(a.ScoreTime) < WeekStart(today))
			{
				a.LastWeekScore = Day(a.ScoreTime) >= WeekStart(today).AddDays(-7) ? a.Score : 0;
				a.Score = 0;
				a.ScoreTime = now;
			}
			if (Day(a.DailyScoreTime) < today)
			{
				a.LastDailyScore = Day(a.DailyScoreTime) == today.AddDays(-1) ? a.DailyScore : 0;
				a.DailyScore = 0;
				a.DailyScoreTime = now;
			}
			foreach (Task task in Res.TaskList)
			{
				TaskState state = State(a, task.Id);
				if (task.Type == 1 && Day(state.Time) < today)
				{
					state.Progress = 0;
					state.Complete = false;
					state.Time = now;
				}
			}
		}

		private TaskState State(Account a, int taskId)
		{
			TaskState state;
			if (!a.Tasks.TryGetValue(taskId, out state))
			{
				state = new TaskState();
				state.Time = Now();
				a.Tasks[taskId] = state;
			}
			return state;
		}

		/// <summary>
		/// Grants an item by its type in items.xml: 1 gold, 2 diamonds, 3 lives, 4 an item,
		/// 5 a gift from item-gift.xml (amount times), 6 a cannon at level 1.
		/// </summary>
		private void Grant(Account a, int itemId, int amount)
		{
			Item item = Res.GetItem(itemId);
			switch (item.ItemType)
			{
				case 1:
					a.Gold += amount;
					break;
				case 2:
					a.Diamond += amount;
					break;
				case 3:
					a.Live += amount;
					break;
				case 4:
					int have;
					a.Items.TryGetValue(itemId, out have);
					a.Items[itemId] = have + amount;
					break;
				case 5:
					ItemGift gift = Res.GetItemGiftByItemId(itemId);
					for (int i = 0; i < amount; i++)
					{
						foreach (KeyValuePair<int, int> kv in gift.ItemIdDic)
						{
							Grant(a, kv.Key, kv.Value);
						}
					}
					break;
				case 6:
					if (!a.Cannons.ContainsKey(item.CannonId))
					{
						a.Cannons[item.CannonId] = 1;
					}
					break;
			}
		}

		/// <summary>
		/// Pays goods at their goods.xml price; goods paid in cash are refused as unpaid.
		/// </summary>
		private void Pay(Account a, Goods goods)
		{
			int price = (int)goods.Price;
			switch (goods.PaymentType)
			{
				case PaymentType.Gold:
					if (a.Gold < price)
					{
						throw new CommandError(NotEnoughGold);
					}
					a.Gold -= price;
					break;
				case PaymentType.Diamond:
					if (a.Diamond < price)
					{
						throw new CommandError(NotEnoughDiamond);
					}
					a.Diamond -= price;
					break;
				default:
					throw new CommandError(Unpaid);
			}
		}

		/// <summary>
		/// The account and its friends, best first by the given score; only those with a score
		/// when onlyScored.
		/// </summary>
		private List<Account> Ranking(Account a, Func<Account, int> score, bool onlyScored)
		{
			List<Account> list = new List<Account>();
			list.Add(a);
			foreach (string id in a.Friends)
			{
				Roll(accounts[id]);
				list.Add(accounts[id]);
			}
			return list.Where(x => !onlyScored || score(x) > 0).OrderByDescending(score).ThenBy(x => x.Id).ToList();
		}

		private void SendMail(Account to, int itemId, int amount, Account from)
		{
			Mail mail = new Mail();
			mail.Id = nextMailId++;
			mail.Type = FriendMailType;
			mail.ItemId = itemId;
			mail.Amount = amount;
			mail.Time = Now();
			mail.From = from.Id;
			mail.Title = from.Name;
			to.Mails.Add(mail);
			Push(to, "NEWMAIL", Bytes(MailMsg(mail)));
		}

		private List<Mail> ChosenMails(Account a, int type, int id, bool all)
		{
			return a.Mails.Where(m => all ? m.Type == type : m.Id == id).ToList();
		}

		// ---- messages ----

		private PlayerMsg ProfileMsg(Account a, bool whole)
		{
			PlayerMsg msg = new PlayerMsg();
			msg.player_id = a.Id;
			msg.name = a.Name;
			msg.level = a.Level;
			msg.max_score = a.MaxScore;
			msg.cur_cannonId = a.CurCannonId;
			foreach (KeyValuePair<int, int> kv in a.Cannons)
			{
				PlayerCannonMsg cannon = new PlayerCannonMsg();
				cannon.cannon_id = kv.Key;
				cannon.level = kv.Value;
				msg.playerCannonMsgs.Add(cannon);
			}
			if (!whole)
			{
				return msg;
			}
			msg.exp = a.Exp;
			msg.live = a.Live;
			msg.live_time = a.LiveTime;
			msg.gold = a.Gold;
			msg.diamond = a.Diamond;
			msg.score = a.Score;
			msg.score_time = a.ScoreTime;
			msg.daily_score = a.DailyScore;
			msg.daily_score_time = a.DailyScoreTime;
			msg.open_live_send = a.OpenLiveSend;
			msg.daily_reward_time = a.DailyRewardTime;
			msg.daily_reward_id = a.DailyRewardId;
			msg.can_get_daily_reward = Day(a.DailyRewardTime) != Day(Now());
			msg.week_rank_reward_time = a.WeekRankRewardTime;
			msg.guide_done = a.GuideDone;
			msg.register_time = a.RegisterTime;
			msg.is_loaded_friends = a.LoadedFriends;
			msg.platform_id = a.PlatformId;
			msg.max_chapter_id = a.MaxChapterId;
			msg.max_stage_id = a.MaxStageId;
			foreach (KeyValuePair<int, int> kv in a.Items)
			{
				msg.playerItemMsgs.Add(ItemMsg(kv.Key, kv.Value));
			}
			foreach (KeyValuePair<int, TaskState> kv in a.Tasks)
			{
				msg.playerTaskMsgs.Add(TaskMsg(kv.Key, kv.Value));
			}
			foreach (KeyValuePair<int, int[]> kv in a.Stages)
			{
				PlayerStageMsg stage = new PlayerStageMsg();
				stage.stage_id = kv.Key;
				stage.chapter_id = kv.Value[0];
				stage.star = kv.Value[1];
				msg.playerStageMsgs.Add(stage);
			}
			msg.playerMailMsgs.AddRange(MailMsgs(a));
			return msg;
		}

		private static PlayerItemMsg ItemMsg(int itemId, int amount)
		{
			PlayerItemMsg msg = new PlayerItemMsg();
			msg.item_id = itemId;
			msg.amount = amount;
			return msg;
		}

		private static PlayerTaskMsg TaskMsg(int taskId, TaskState state)
		{
			PlayerTaskMsg msg = new PlayerTaskMsg();
			msg.task_id = taskId;
			msg.progress = state.Progress;
			msg.is_complete = state.Complete;
			msg.time = state.Time;
			return msg;
		}

		private static PlayerMailMsg MailMsg(Mail mail)
		{
			PlayerMailMsg msg = new PlayerMailMsg();
			msg.id = mail.Id;
			msg.item_id = mail.ItemId;
			msg.amount = mail.Amount;
			msg.time = mail.Time;
			msg.type = mail.Type;
			msg.from_player_id = mail.From;
			msg.title = mail.Title;
			return msg;
		}

		private static List<PlayerMailMsg> MailMsgs(Account a)
		{
			return a.Mails.OrderByDescending(m => m.Time).ThenByDescending(m => m.Id).Take(MaxMails).Select(MailMsg).ToList();
		}

		/// <summary>
		/// f as a's friend row; livesend_status 1 may send, 2 sent today (with the time), 3 f
		/// takes no lives.
		/// </summary>
		private PlayerFriendMsg FriendMsg(Account a, Account f)
		{
			PlayerFriendMsg msg = new PlayerFriendMsg();
			msg.player_id = f.Id;
			msg.name = f.Name;
			msg.level = f.Level;
			msg.score = f.Score;
			msg.score_time = f.ScoreTime;
			msg.last_week_score = f.LastWeekScore;
			msg.daily_score = f.DailyScore;
			msg.daily_score_time = f.DailyScoreTime;
			msg.last_daily_score = f.LastDailyScore;
			msg.cannon_id = f.CurCannonId;
			msg.cannon_level = f.Cannons[f.CurCannonId];
			long sent;
			if (!f.OpenLiveSend)
			{
				msg.livesend_status = 3;
			}
			else if (a.LiveSent.TryGetValue(f.Id, out sent) && Day(sent) == Day(Now()))
			{
				msg.livesend_status = 2;
				msg.livesend_time = sent;
			}
			else
			{
				msg.livesend_status = 1;
			}
			return msg;
		}

		// ---- commands ----

		/// <summary>
		/// Finds or makes the account of the platform id. A QQ sign-in whose account never logged
		/// in, on a device a guest account used, is asked whether to take the guest's data.
		/// </summary>
		private byte[] Auth(RequestAuthCmd cmd)
		{
			Account a;
			if (!byPlatform.TryGetValue(cmd.platform_id, out a))
			{
				a = Create(cmd.platform_id, cmd.is_device);
			}
			string token = Guid.NewGuid().ToString("N");
			tokens[token] = a;
			Account guest;
			ResponseAuthCmd res = new ResponseAuthCmd();
			res.auth = token;
			res.auth_succ = true;
			res.gameserver_ip = Server.Ip;
			res.gameserver_port = server.GamePort;
			res.imgserver_ip = Server.Ip;
			res.imgserver_port = server.ImgPort;
			res.payserver_ip = Server.Ip;
			res.payserver_port = server.PayPort;
			res.need_sync = !cmd.is_device && !a.LoggedIn && byPlatform.TryGetValue(cmd.device_id, out guest) && guest.IsDevice;
			return Bytes(res);
		}

		/// <summary>
		/// With the merge flag, the guest's record becomes this platform account's (the new, empty
		/// one is dropped). The first log-in of an account is followed by a LOADFRIENDS push.
		/// </summary>
		private byte[] Login(Connection connection, Account a, RequestLoginCmd cmd)
		{
			Account guest;
			if (cmd.syn_data && !a.LoggedIn && byPlatform.TryGetValue(cmd.device_id, out guest) && guest.IsDevice)
			{
				accounts.Remove(a.Id);
				byPlatform.Remove(guest.PlatformId);
				guest.PlatformId = a.PlatformId;
				guest.IsDevice = false;
				byPlatform[a.PlatformId] = guest;
				foreach (string token in tokens.Keys.ToList())
				{
					if (tokens[token] == a)
					{
						tokens[token] = guest;
					}
				}
				a = guest;
			}
			a.LoggedIn = true;
			sessions[a.Id] = connection;
			PlayerMsg msg = ProfileMsg(a, true);
			if (!a.LoadedFriends)
			{
				a.LoadedFriends = true;
				Push(a, "LOADFRIENDS", null);
			}
			return Bytes(msg);
		}

		/// <summary>
		/// Last week's and yesterday's rankings, each only while its reward is not yet taken and
		/// the player had a score then.
		/// </summary>
		private byte[] QueryRank(Account a)
		{
			DateTime today = Day(Now());
			ResponseQueryRankCmd res = new ResponseQueryRankCmd();
			if (a.LastWeekScore > 0 && Day(a.WeekRankRewardTime) < WeekStart(today))
			{
				foreach (Account f in Ranking(a, x => x.LastWeekScore, true))
				{
					res.week_rank_msgs.Add(FriendMsg(a, f));
				}
			}
			if (a.LastDailyScore > 0 && Day(a.DailyRankRewardTime) < today)
			{
				foreach (Account f in Ranking(a, x => x.LastDailyScore, true))
				{
					res.daily_rank_msgs.Add(FriendMsg(a, f));
				}
			}
			return Bytes(res);
		}

		/// <summary>
		/// The player and friends by this week's score (type 1) or today's (type 2), one page;
		/// with need_my_position the page that holds the player.
		/// </summary>
		private byte[] QueryFriends(Account a, RequestQueryFriendsCmd cmd)
		{
			List<Account> list = Ranking(a, cmd.type == 1 ? (Func<Account, int>)(x => x.Score) : (x => x.DailyScore), false);
			int size = cmd.page_size > 0 ? cmd.page_size : 20;
			ResponseQueryPlayerFriendsCmd res = new ResponseQueryPlayerFriendsCmd();
			res.total_page = (list.Count + size - 1) / size;
			res.page_num = cmd.need_my_position ? list.IndexOf(a) / size + 1 : Math.Max(1, Math.Min(cmd.page_num, res.total_page));
			foreach (Account f in list.Skip((res.page_num - 1) * size).Take(size))
			{
				res.player_friend_msgs.Add(FriendMsg(a, f));
			}
			return Bytes(res);
		}

		private byte[] QueryPlayer(Account a, RequestQueryPlayerCmd cmd)
		{
			Account f = Find(cmd.player_id);
			ResponseQueryPlayerCmd res = new ResponseQueryPlayerCmd();
			res.player_msg = ProfileMsg(f, false);
			res.is_friend = a.Friends.Contains(f.Id);
			return Bytes(res);
		}

		private byte[] BuyGoods(Account a, RequestBuyGoodsCmd cmd)
		{
			Goods goods = Res.GetGoods(cmd.goods_id);
			Pay(a, goods);
			Grant(a, goods.ItemId, goods.Amount);
			ResponseBuyGoodsCmd res = new ResponseBuyGoodsCmd();
			res.item_id = goods.ItemId;
			res.amount = goods.Amount;
			res.gold = a.Gold;
			res.diamond = a.Diamond;
			res.live = a.Live;
			res.live_time = a.LiveTime;
			if (a.Items.ContainsKey(goods.ItemId))
			{
				res.playerItem_msg = ItemMsg(goods.ItemId, a.Items[goods.ItemId]);
			}
			return Bytes(res);
		}

		/// <summary>
		/// A cannon is bought as the goods that sell it.
		/// </summary>
		private byte[] BuyCannon(Account a, RequestBuyCannonCmd cmd)
		{
			Goods goods = Res.GoodsList.First(g => g.ItemType == ItemType.Cannon && Res.GetItem(g.ItemId).CannonId == cmd.cannon_id);
			Pay(a, goods);
			Grant(a, goods.ItemId, goods.Amount);
			ResponseBuyCannonCmd res = new ResponseBuyCannonCmd();
			res.gold = a.Gold;
			res.diamond = a.Diamond;
			res.player_cannon_msg = new PlayerCannonMsg();
			res.player_cannon_msg.cannon_id = cmd.cannon_id;
			res.player_cannon_msg.level = a.Cannons[cmd.cannon_id];
			return Bytes(res);
		}

		/// <summary>
		/// The next level costs the gold of cannons.xml's entry for that level.
		/// </summary>
		private byte[] UpgradeCannon(Account a, RequestUpgradeCannonCmd cmd)
		{
			int level;
			if (!a.Cannons.TryGetValue(cmd.cannon_id, out level))
			{
				throw new CommandError(NotOwned);
			}
			Cannon cannon = Res.GetCannon(cmd.cannon_id);
			if (level >= cannon.MaxLevel)
			{
				throw new CommandError(MaxLevel);
			}
			int price = cannon.GetCannonLevels()[level + 1].Gold;
			if (a.Gold < price)
			{
				throw new CommandError(NotEnoughGold);
			}
			a.Gold -= price;
			a.Cannons[cmd.cannon_id] = level + 1;
			ResponseUpgradeCannonCmd res = new ResponseUpgradeCannonCmd();
			res.gold = a.Gold;
			res.diamond = a.Diamond;
			res.player_cannon_msg = new PlayerCannonMsg();
			res.player_cannon_msg.cannon_id = cmd.cannon_id;
			res.player_cannon_msg.level = level + 1;
			return Bytes(res);
		}

		private byte[] StartGame(Account a)
		{
			if (a.Live < 1)
			{
				throw new CommandError(NoLives);
			}
			a.Live--;
			a.GameId = Guid.NewGuid().ToString("N");
			ResponseStartGameCmd res = new ResponseStartGameCmd();
			res.game_id = a.GameId;
			res.live = a.Live;
			res.live_time = a.LiveTime;
			return Bytes(res);
		}

		/// <summary>
		/// Checks the game id, then records stars and the furthest stage (the next chapter opens
		/// once its last stage is passed with chapter.xml's stars), the scores, the gold, exp and
		/// levels (level.xml; each level passed grants its reward, pushed as ADDITEM) and the
		/// task progress (each changed task pushed as NEWTASK).
		/// </summary>
		private byte[] EndGame(Account a, RequestEndGameCmd cmd)
		{
			if (a.GameId == null || cmd.verify_str != a.GameId)
			{
				throw new CommandError(BadGameId);
			}
			a.GameId = null;
			long now = Now();
			ResponseEndGameCmd res = new ResponseEndGameCmd();
			if (cmd.chapter_id > 0 && cmd.star > 0)
			{
				int[] stage;
				if (!a.Stages.TryGetValue(cmd.stage_id, out stage))
				{
					stage = new int[] { cmd.chapter_id, 0 };
					a.Stages[cmd.stage_id] = stage;
				}
				stage[1] = Math.Max(stage[1], cmd.star);
				a.MaxStageId = Math.Max(a.MaxStageId, cmd.stage_id);
				if (a.MaxStageId == a.MaxChapterId * 8 && a.Stages.Values.Sum(s => s[1]) >= Res.GetChapter(a.MaxChapterId).Star)
				{
					a.MaxChapterId++;
				}
				res.stage_id = cmd.stage_id;
				res.star = stage[1];
			}

			res.score = cmd.score;
			res.is_historymaxscore = cmd.score > a.MaxScore;
			res.is_weekmaxscore = cmd.score > a.Score;
			res.is_dailymaxscore = cmd.score > a.DailyScore;
			if (res.is_historymaxscore)
			{
				a.MaxScore = cmd.score;
			}
			if (res.is_weekmaxscore)
			{
				int oldScore = a.Score;
				a.Score = cmd.score;
				a.ScoreTime = now;
				List<Account> ranking = Ranking(a, x => x.Score, false);
				foreach (Account f in ranking.Where(f => f.Score > oldScore && f.Score < cmd.score))
				{
					PlayerFriendScoreMsg over = new PlayerFriendScoreMsg();
					over.player_id = f.Id;
					over.name = f.Name;
					over.score = f.Score;
					over.rank = ranking.IndexOf(f) + 1;
					res.player_friend_score_msgs.Add(over);
				}
			}
			if (res.is_dailymaxscore)
			{
				a.DailyScore = cmd.score;
				a.DailyScoreTime = now;
			}

			a.Gold += cmd.gold;
			res.gold = cmd.gold;
			res.add_exp = cmd.score / 100;
			a.Exp += res.add_exp;
			ResponseAddItemCmd rewards = new ResponseAddItemCmd();
			while (Res.GetLevel(a.Level + 1) != null && a.Exp >= Res.GetLevelExp(a.Level))
			{
				a.Exp -= Res.GetLevelExp(a.Level);
				foreach (KeyValuePair<int, int> kv in Res.GetLevel(a.Level).Reward)
				{
					Grant(a, kv.Key, kv.Value);
					rewards.item_ids.Add(kv.Key);
					rewards.amounts.Add(kv.Value);
					res.reward_item_msgs.Add(ItemMsg(kv.Key, kv.Value));
				}
				a.Level++;
				res.is_upgrade = true;
			}
			res.level = a.Level;
			res.exp = a.Exp;
			if (rewards.item_ids.Count > 0)
			{
				Push(a, "ADDITEM", Bytes(rewards));
			}

			for (int i = 0; i < cmd.task_names.Count; i++)
			{
				TaskEnum key;
				if (!Enum.TryParse(cmd.task_names[i], out key))
				{
					continue;
				}
				foreach (Task task in Res.TaskList.Where(t => t.DetailType == (int)key))
				{
					TaskState state = State(a, task.Id);
					int old = state.Progress;
					state.Progress = task.IsAdd ? old + cmd.task_progresses[i] : Math.Max(old, cmd.task_progresses[i]);
					if (!state.Complete && state.Progress != old)
					{
						state.Time = now;
						Push(a, "NEWTASK", Bytes(TaskMsg(task.Id, state)));
					}
				}
			}
			return Bytes(res);
		}

		/// <summary>
		/// To oneself: switches taking lives on or off. To a friend: a mail holding one life.
		/// </summary>
		private byte[] SendLive(Account a, RequestSendLiveCmd cmd)
		{
			if (cmd.to_player_id == a.Id)
			{
				a.OpenLiveSend = !a.OpenLiveSend;
				return null;
			}
			Account f = Find(cmd.to_player_id);
			a.LiveSent[f.Id] = Now();
			SendMail(f, Res.ItemList.First(i => i.ItemType == (int)ItemType.Live).Id, 1, a);
			return null;
		}

		/// <summary>
		/// A friend request is a mail with item -1; taking it makes the two friends.
		/// </summary>
		private byte[] SendAddFriend(Account a, RequestSendAddFriendCmd cmd)
		{
			Account f = Find(cmd.to_player_id);
			if (f == a || a.Friends.Contains(f.Id))
			{
				throw new CommandError(AlreadyFriends);
			}
			SendMail(f, -1, 1, a);
			return null;
		}

		private byte[] QueryMail(Account a)
		{
			ResponseQueryMailCmd res = new ResponseQueryMailCmd();
			res.playerMailMsgs.AddRange(MailMsgs(a));
			return Bytes(res);
		}

		private byte[] ReceiveMail(Account a, List<Mail> mails)
		{
			ResponseReceiveMailCmd res = new ResponseReceiveMailCmd();
			foreach (Mail mail in mails)
			{
				if (mail.ItemId == -1)
				{
					Account f;
					if (accounts.TryGetValue(mail.From, out f))
					{
						a.Friends.Add(f.Id);
						f.Friends.Add(a.Id);
					}
				}
				else
				{
					Grant(a, mail.ItemId, mail.Amount);
				}
				ReceiveMailItem item = new ReceiveMailItem();
				item.item_id = mail.ItemId;
				item.amount = mail.Amount;
				res.receiveMailItems.Add(item);
				a.Mails.Remove(mail);
			}
			return Bytes(res);
		}

		/// <summary>
		/// A task's reward once its progress reaches completion; an activeness chest (daily, no
		/// activeness of its own) counts the activeness of today's finished daily tasks.
		/// </summary>
		private byte[] ReceiveReward(Account a, int taskId)
		{
			Task task = Res.GetTask(taskId);
			TaskState state = State(a, taskId);
			int progress = state.Progress;
			if (task.Type == 1 && task.Activeness == 0)
			{
				progress = Res.TaskList.Where(t => t.Type == 1 && t.Activeness > 0 && State(a, t.Id).Progress >= t.Completion).Sum(t => t.Activeness);
			}
			if (state.Complete || progress < task.Completion)
			{
				throw new CommandError(NotReceivable);
			}
			state.Complete = true;
			state.Time = Now();
			ResponseAddItemCmd res = new ResponseAddItemCmd();
			foreach (string part in task.Reward.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = part.Split('_');
				int itemId = int.Parse(pair[0]);
				int amount = int.Parse(pair[1]);
				Grant(a, itemId, amount);
				res.item_ids.Add(itemId);
				res.amounts.Add(amount);
			}
			return Bytes(res);
		}

		/// <summary>
		/// Once a day; the day after the last one taken, back to the first after a gap or the
		/// seventh. A cannon not yet owned is given instead of the item.
		/// </summary>
		private byte[] ReceiveDailyReward(Account a)
		{
			DateTime today = Day(Now());
			DateTime last = Day(a.DailyRewardTime);
			if (last == today)
			{
				throw new CommandError(NotReceivable);
			}
			int day = a.DailyRewardId;
			if (day == 7 || (today - last).TotalDays > 1)
			{
				day = 0;
			}
			DailyReward reward = Res.DailyRewardList[day];
			a.DailyRewardId = day + 1;
			a.DailyRewardTime = Now();
			ResponseReceiveDailyRewardCmd res = new ResponseReceiveDailyRewardCmd();
			if (reward.CannonId > 0 && !a.Cannons.ContainsKey(reward.CannonId))
			{
				a.Cannons[reward.CannonId] = 1;
				res.cannon_id = reward.CannonId;
			}
			else
			{
				Grant(a, reward.ItemId, reward.Amount);
				res.item_id = reward.ItemId;
				res.amount = reward.Amount;
			}
			return Bytes(res);
		}

		/// <summary>
		/// Gold for the place in last week's (type 1) or yesterday's (type 2) ranking, once.
		/// </summary>
		private byte[] ReceiveRankReward(Account a, int type)
		{
			DateTime today = Day(Now());
			bool week = type == 1;
			if (week ? Day(a.WeekRankRewardTime) >= WeekStart(today) : Day(a.DailyRankRewardTime) >= today)
			{
				throw new CommandError(NotReceivable);
			}
			int rank = Ranking(a, week ? (Func<Account, int>)(x => x.LastWeekScore) : (x => x.LastDailyScore), true).IndexOf(a) + 1;
			int gold = 0;
			if (week && rank >= 1 && rank <= WeekRankGold.Length)
			{
				gold = WeekRankGold[rank - 1];
			}
			else if (!week && rank >= 1)
			{
				gold = rank <= DailyRankGold.Length ? DailyRankGold[rank - 1] : rank <= 10 ? 988 : rank <= 20 ? 588 : 0;
			}
			a.Gold += gold;
			if (week)
			{
				a.WeekRankRewardTime = Now();
			}
			else
			{
				a.DailyRankRewardTime = Now();
			}
			ResponseReceiveRankRewardCmd res = new ResponseReceiveRankRewardCmd();
			res.gold = gold;
			return Bytes(res);
		}

		private byte[] UseItem(Account a, RequestUseItemCmd cmd)
		{
			for (int i = 0; i < cmd.item_ids.Count; i++)
			{
				int have;
				if (!a.Items.TryGetValue(cmd.item_ids[i], out have) || have < cmd.amounts[i])
				{
					throw new CommandError(NotOwned);
				}
			}
			for (int i = 0; i < cmd.item_ids.Count; i++)
			{
				a.Items[cmd.item_ids[i]] -= cmd.amounts[i];
				if (a.Items[cmd.item_ids[i]] == 0)
				{
					a.Items.Remove(cmd.item_ids[i]);
				}
			}
			return null;
		}

		/// <summary>
		/// Friends from the lowest score up, paged, each with its place in the week's ranking.
		/// </summary>
		private byte[] QueryOverScore(Account a, RequestQueryOverScoreCmd cmd)
		{
			List<Account> ranking = Ranking(a, x => x.Score, false);
			List<Account> friends = ranking.Where(f => f != a).Reverse().ToList();
			int size = cmd.page_size > 0 ? cmd.page_size : 20;
			ResponseQueryOverScoreCmd res = new ResponseQueryOverScoreCmd();
			res.total_page = (friends.Count + size - 1) / size;
			foreach (Account f in friends.Skip((Math.Max(1, cmd.page_num) - 1) * size).Take(size))
			{
				PlayerFriendScoreMsg msg = new PlayerFriendScoreMsg();
				msg.player_id = f.Id;
				msg.name = f.Name;
				msg.score = f.Score;
				msg.rank = ranking.IndexOf(f) + 1;
				res.over_scores.Add(msg);
			}
			return Bytes(res);
		}
	}
}
