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
		public const int ServerError = 3000;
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
		private const int SystemMailType = 3;
		/// <summary>gold for places 1.. of last week's ranking and of yesterday's (the reward screens' figures)</summary>
		private static readonly int[] WeekRankGold = { 20000, 15000, 10000, 8000, 5000 };
		private static readonly int[] DailyRankGold = { 8888, 5888, 2888, 988, 988, 988, 988, 988, 988, 988,
			588, 588, 588, 588, 588, 588, 588, 588, 588, 588 };

		private readonly Server server;
		private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		private readonly Dictionary<string, Account> byPlatform = new Dictionary<string, Account>();
		private readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
		private readonly Dictionary<string, Connection> sessions = new Dictionary<string, Connection>();
		private readonly Random random = new Random();
		private int nextId = 10001;
		private int nextMailId = 1;

		public Game(Server server)
		{
			this.server = server;
		}

		private static ResourcesMgr Res { get { return ResourcesMgr.Instance; } }
		/// <summary>moves the server's clock on, for the day and week changes (rank rewards, sign-in)</summary>
		public static TimeSpan ClockOffset;
		private static long Now() { return DateTimeOffset.UtcNow.Add(ClockOffset).ToUnixTimeMilliseconds(); }
		private static DateTime Day(long time) { return DateTimeOffset.FromUnixTimeMilliseconds(time).LocalDateTime.Date; }
		private static DateTime WeekStart(DateTime day) { return day.AddDays(-(((int)day.DayOfWeek + 6) % 7)); }
		private static T Parse<T>(RequestMsg request) { return ProtobufUtility.DeserializeProtobuf<T>(request.msg); }
		private static byte[] Bytes<T>(T msg) { return ProtobufUtility.SerializeProtobuf(msg); }

		private static ResponseMsg Answer(RequestMsg request, Func<byte[]> command)
		{
			ResponseMsg response = new ResponseMsg { cmd = request.cmd, seq = request.seq };
			try
			{
				response.msg = command();
			}
			catch (CommandError e)
			{
				response.ret = e.Ret;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("game server stand-in, " + request.cmd + ": " + e);
				response.ret = ServerError;
				response.ret_msg = e.Message;
			}
			return response;
		}

		public ResponseMsg HandleLogin(RequestMsg request)
		{
			lock (this)
			{
				return Answer(request, () => Auth(Parse<RequestAuthCmd>(request)));
			}
		}

		public ResponseMsg HandleGame(Connection connection, RequestMsg request)
		{
			lock (this)
			{
				return Answer(request, delegate()
				{
					Account a;
					if (!tokens.TryGetValue(request.auth ?? string.Empty, out a)) throw new CommandError(LoginAgain);
					Roll(a);
					sessions[a.Id] = connection;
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
						case "QUERYMAIL":
							ResponseQueryMailCmd mails = new ResponseQueryMailCmd();
							mails.playerMailMsgs.AddRange(MailMsgs(a));
							return Bytes(mails);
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

		/// <summary>
		/// A push (seq 0) to the account's game-server connection, when it has one.
		/// </summary>
		private void Push(Account to, string cmd, byte[] msg)
		{
			Connection connection;
			if (!sessions.TryGetValue(to.Id, out connection)) return;
			try
			{
				connection.Send(new ResponseMsg { cmd = cmd, msg = msg });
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
			Account a = new Account { Id = (nextId++).ToString(), PlatformId = platformId, IsDevice = isDevice };
			a.Name = "玩家" + a.Id;
			a.RegisterTime = a.LiveTime = a.ScoreTime = a.DailyScoreTime = now;
			a.Cannons[NewAccount.CannonId] = NewAccount.CannonLevel;
			for (int i = 0; i < NewAccount.Items.GetLength(0); i++)
			{
				a.Items[NewAccount.Items[i, 0]] = NewAccount.Items[i, 1];
			}
			for (int i = 0; i < NewAccount.Mails.GetLength(0); i++)
			{
				a.Mails.Add(new Mail { Id = nextMailId++, Type = SystemMailType, ItemId = NewAccount.Mails[i, 0], Amount = NewAccount.Mails[i, 1], Time = now, From = string.Empty, Title = "系统" });
			}
			accounts[a.Id] = a;
			byPlatform[platformId] = a;
			return a;
		}

		private Account Find(string playerId)
		{
			Account a;
			if (playerId == null || !accounts.TryGetValue(playerId, out a)) throw new CommandError(UnknownPlayer);
			return a;
		}

		/// <summary>
		/// Brings an account up to now: lives come back, a new week or day moves the scores to
		/// last week's / yesterday's, daily tasks start again.
		/// </summary>
		private void Roll(Account a)
		{
			long now = Now();
			long lives = (now - a.LiveTime) / LiveMillis;
			if (a.Live >= NewAccount.MaxLives)
			{
				a.LiveTime = now;
			}
			else if (lives > 0)
			{
				a.Live = (int)Math.Min(NewAccount.MaxLives, a.Live + lives);
				a.LiveTime = a.Live >= NewAccount.MaxLives ? now : a.LiveTime + lives * LiveMillis;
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
				state = new TaskState { Time = Now() };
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
				case 1: a.Gold += amount; break;
				case 2: a.Diamond += amount; break;
				case 3: a.Live += amount; break;
				case 4:
					int have;
					a.Items.TryGetValue(itemId, out have);
					a.Items[itemId] = have + amount;
					break;
				case 5:
					for (int i = 0; i < amount; i++)
					{
						foreach (KeyValuePair<int, int> kv in Res.GetItemGiftByItemId(itemId).ItemIdDic) Grant(a, kv.Key, kv.Value);
					}
					break;
				case 6:
					if (!a.Cannons.ContainsKey(item.CannonId)) a.Cannons[item.CannonId] = 1;
					break;
			}
		}

		/// <summary>
		/// Pays goods at their goods.xml price; goods paid in cash are refused as unpaid.
		/// </summary>
		private void Pay(Account a, Goods goods)
		{
			int price = (int)goods.Price;
			if (goods.PaymentType == PaymentType.Gold)
			{
				if (a.Gold < price) throw new CommandError(NotEnoughGold);
				a.Gold -= price;
			}
			else if (goods.PaymentType == PaymentType.Diamond)
			{
				if (a.Diamond < price) throw new CommandError(NotEnoughDiamond);
				a.Diamond -= price;
			}
			else
			{
				throw new CommandError(Unpaid);
			}
		}

		/// <summary>
		/// The account and its friends, best first by the given score; only those with a score
		/// when onlyScored.
		/// </summary>
		private List<Account> Ranking(Account a, Func<Account, int> score, bool onlyScored)
		{
			List<Account> list = new List<Account> { a };
			foreach (string id in a.Friends)
			{
				Roll(accounts[id]);
				list.Add(accounts[id]);
			}
			return list.Where(x => !onlyScored || score(x) > 0).OrderByDescending(score).ThenBy(x => x.Id).ToList();
		}

		private void SendMail(Account to, int itemId, int amount, Account from)
		{
			Mail mail = new Mail { Id = nextMailId++, Type = FriendMailType, ItemId = itemId, Amount = amount, Time = Now(), From = from.Id, Title = from.Name };
			to.Mails.Add(mail);
			Push(to, "NEWMAIL", Bytes(MailMsg(mail)));
		}

		private List<Mail> ChosenMails(Account a, int type, int id, bool all)
		{
			return a.Mails.Where(m => all ? m.Type == type : m.Id == id).ToList();
		}

		// ---- messages ----

		/// <summary>
		/// The whole profile for LOGIN; the public part (whole false) for QUERYPLAYER.
		/// </summary>
		private PlayerMsg ProfileMsg(Account a, bool whole)
		{
			PlayerMsg msg = new PlayerMsg { player_id = a.Id, name = a.Name, level = a.Level, max_score = a.MaxScore, cur_cannonId = a.CurCannonId };
			msg.playerCannonMsgs.AddRange(a.Cannons.Select(kv => new PlayerCannonMsg { cannon_id = kv.Key, level = kv.Value }));
			if (!whole) return msg;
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
			msg.playerItemMsgs.AddRange(a.Items.Select(kv => ItemMsg(kv.Key, kv.Value)));
			msg.playerTaskMsgs.AddRange(a.Tasks.Select(kv => TaskMsg(kv.Key, kv.Value)));
			msg.playerStageMsgs.AddRange(a.Stages.Select(kv => new PlayerStageMsg { stage_id = kv.Key, chapter_id = kv.Value[0], star = kv.Value[1] }));
			msg.playerMailMsgs.AddRange(MailMsgs(a));
			return msg;
		}

		private static PlayerItemMsg ItemMsg(int itemId, int amount)
		{
			return new PlayerItemMsg { item_id = itemId, amount = amount };
		}

		private static PlayerTaskMsg TaskMsg(int taskId, TaskState state)
		{
			return new PlayerTaskMsg { task_id = taskId, progress = state.Progress, is_complete = state.Complete, time = state.Time };
		}

		private static PlayerMailMsg MailMsg(Mail m)
		{
			return new PlayerMailMsg { id = m.Id, item_id = m.ItemId, amount = m.Amount, time = m.Time, type = m.Type, from_player_id = m.From, title = m.Title };
		}

		/// <summary>
		/// At most 50, newest first.
		/// </summary>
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
			PlayerFriendMsg msg = new PlayerFriendMsg
			{
				player_id = f.Id, name = f.Name, level = f.Level, score = f.Score, score_time = f.ScoreTime, last_week_score = f.LastWeekScore,
				daily_score = f.DailyScore, daily_score_time = f.DailyScoreTime, last_daily_score = f.LastDailyScore,
				cannon_id = f.CurCannonId, cannon_level = f.Cannons[f.CurCannonId], livesend_status = 1
			};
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
			return msg;
		}

		private static PlayerFriendScoreMsg ScoreMsg(Account f, List<Account> ranking)
		{
			return new PlayerFriendScoreMsg { player_id = f.Id, name = f.Name, score = f.Score, rank = ranking.IndexOf(f) + 1 };
		}

		// ---- commands ----

		/// <summary>
		/// Finds or makes the account of the platform id. A QQ sign-in whose account never logged
		/// in, on a device a guest account used, is asked whether to take the guest's data.
		/// </summary>
		private byte[] Auth(RequestAuthCmd cmd)
		{
			Account a, guest;
			if (!byPlatform.TryGetValue(cmd.platform_id, out a)) a = Create(cmd.platform_id, cmd.is_device);
			ResponseAuthCmd res = new ResponseAuthCmd
			{
				auth = Guid.NewGuid().ToString("N"), auth_succ = true,
				gameserver_ip = Server.Ip, gameserver_port = server.GamePort,
				imgserver_ip = Server.Ip, imgserver_port = server.ImgPort,
				payserver_ip = Server.Ip, payserver_port = server.PayPort,
				need_sync = !cmd.is_device && !a.LoggedIn && byPlatform.TryGetValue(cmd.device_id, out guest) && guest.IsDevice
			};
			tokens[res.auth] = a;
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
				foreach (string token in tokens.Keys.Where(t => tokens[t] == a).ToList()) tokens[token] = guest;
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
				res.week_rank_msgs.AddRange(Ranking(a, x => x.LastWeekScore, true).Select(f => FriendMsg(a, f)));
			}
			if (a.LastDailyScore > 0 && Day(a.DailyRankRewardTime) < today)
			{
				res.daily_rank_msgs.AddRange(Ranking(a, x => x.LastDailyScore, true).Select(f => FriendMsg(a, f)));
			}
			return Bytes(res);
		}

		/// <summary>
		/// The player and friends by this week's score (type 1) or today's (type 2), one page;
		/// with need_my_position the page that holds the player.
		/// </summary>
		private byte[] QueryFriends(Account a, RequestQueryFriendsCmd cmd)
		{
			List<Account> list = cmd.type == 1 ? Ranking(a, x => x.Score, false) : Ranking(a, x => x.DailyScore, false);
			int size = cmd.page_size > 0 ? cmd.page_size : 20;
			ResponseQueryPlayerFriendsCmd res = new ResponseQueryPlayerFriendsCmd();
			res.total_page = (list.Count + size - 1) / size;
			res.page_num = cmd.need_my_position ? list.IndexOf(a) / size + 1 : Math.Max(1, Math.Min(cmd.page_num, res.total_page));
			res.player_friend_msgs.AddRange(list.Skip((res.page_num - 1) * size).Take(size).Select(f => FriendMsg(a, f)));
			return Bytes(res);
		}

		private byte[] QueryPlayer(Account a, RequestQueryPlayerCmd cmd)
		{
			Account f = Find(cmd.player_id);
			return Bytes(new ResponseQueryPlayerCmd { player_msg = ProfileMsg(f, false), is_friend = a.Friends.Contains(f.Id) });
		}

		/// <summary>
		/// Goods with item 0 (the random blessing) grant one of the items sold by those goods.
		/// </summary>
		private byte[] BuyGoods(Account a, RequestBuyGoodsCmd cmd)
		{
			Goods goods = Res.GetGoods(cmd.goods_id);
			int itemId = goods.ItemId;
			if (itemId == 0)
			{
				List<Item> choices = Res.ItemList.Where(i => i.GoodsId == goods.Id).ToList();
				itemId = choices[random.Next(choices.Count)].Id;
			}
			Pay(a, goods);
			Grant(a, itemId, goods.Amount);
			ResponseBuyGoodsCmd res = new ResponseBuyGoodsCmd
			{
				item_id = itemId, amount = goods.Amount, gold = a.Gold, diamond = a.Diamond, live = a.Live, live_time = a.LiveTime
			};
			if (a.Items.ContainsKey(itemId)) res.playerItem_msg = ItemMsg(itemId, a.Items[itemId]);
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
			PlayerCannonMsg cannon = new PlayerCannonMsg { cannon_id = cmd.cannon_id, level = a.Cannons[cmd.cannon_id] };
			return Bytes(new ResponseBuyCannonCmd { gold = a.Gold, diamond = a.Diamond, player_cannon_msg = cannon });
		}

		/// <summary>
		/// The next level costs the gold of cannons.xml's entry for that level.
		/// </summary>
		private byte[] UpgradeCannon(Account a, RequestUpgradeCannonCmd cmd)
		{
			int level;
			if (!a.Cannons.TryGetValue(cmd.cannon_id, out level)) throw new CommandError(NotOwned);
			Cannon cannon = Res.GetCannon(cmd.cannon_id);
			if (level >= cannon.MaxLevel) throw new CommandError(MaxLevel);
			int price = cannon.GetCannonLevels()[level + 1].Gold;
			if (a.Gold < price) throw new CommandError(NotEnoughGold);
			a.Gold -= price;
			a.Cannons[cmd.cannon_id] = level + 1;
			PlayerCannonMsg upgraded = new PlayerCannonMsg { cannon_id = cmd.cannon_id, level = level + 1 };
			return Bytes(new ResponseUpgradeCannonCmd { gold = a.Gold, diamond = a.Diamond, player_cannon_msg = upgraded });
		}

		private byte[] StartGame(Account a)
		{
			if (a.Live < 1) throw new CommandError(NoLives);
			a.Live--;
			a.GameId = Guid.NewGuid().ToString("N");
			return Bytes(new ResponseStartGameCmd { game_id = a.GameId, live = a.Live, live_time = a.LiveTime });
		}

		/// <summary>
		/// Checks the game id, then records stars and the furthest stage (the next chapter opens
		/// once its last stage is passed and the stars reach chapter.xml's figure), the scores
		/// (with the friends overtaken this week), the gold, exp (a hundredth of the score) and
		/// levels (level.xml; each level passed grants its reward, pushed as ADDITEM) and the task
		/// progress (each changed task pushed as NEWTASK).
		/// </summary>
		private byte[] EndGame(Account a, RequestEndGameCmd cmd)
		{
			if (a.GameId == null || cmd.verify_str != a.GameId) throw new CommandError(BadGameId);
			a.GameId = null;
			long now = Now();
			ResponseEndGameCmd res = new ResponseEndGameCmd();
			if (cmd.chapter_id > 0 && cmd.star > 0)
			{
				int[] stage;
				if (!a.Stages.TryGetValue(cmd.stage_id, out stage)) a.Stages[cmd.stage_id] = stage = new int[] { cmd.chapter_id, 0 };
				stage[1] = Math.Max(stage[1], cmd.star);
				a.MaxStageId = Math.Max(a.MaxStageId, cmd.stage_id);
				if (a.MaxStageId == a.MaxChapterId * 8 && a.Stages.Values.Sum(s => s[1]) >= Res.GetChapter(a.MaxChapterId).Star) a.MaxChapterId++;
				res.stage_id = cmd.stage_id;
				res.star = stage[1];
			}

			res.score = cmd.score;
			res.is_historymaxscore = cmd.score > a.MaxScore;
			res.is_weekmaxscore = cmd.score > a.Score;
			res.is_dailymaxscore = cmd.score > a.DailyScore;
			if (res.is_historymaxscore) a.MaxScore = cmd.score;
			if (res.is_weekmaxscore)
			{
				int oldScore = a.Score;
				a.Score = cmd.score;
				a.ScoreTime = now;
				List<Account> ranking = Ranking(a, x => x.Score, false);
				res.player_friend_score_msgs.AddRange(ranking.Where(f => f.Score > oldScore && f.Score < cmd.score).Select(f => ScoreMsg(f, ranking)));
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
			if (rewards.item_ids.Count > 0) Push(a, "ADDITEM", Bytes(rewards));

			for (int i = 0; i < cmd.task_names.Count; i++)
			{
				TaskEnum key;
				if (!Enum.TryParse(cmd.task_names[i], out key)) continue;
				foreach (Task task in Res.TaskList.Where(t => t.DetailType == (int)key))
				{
					TaskState state = State(a, task.Id);
					int old = state.Progress;
					state.Progress = task.IsAdd ? old + cmd.task_progresses[i] : Math.Max(old, cmd.task_progresses[i]);
					if (state.Complete || state.Progress == old) continue;
					state.Time = now;
					Push(a, "NEWTASK", Bytes(TaskMsg(task.Id, state)));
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
			if (f == a || a.Friends.Contains(f.Id)) throw new CommandError(AlreadyFriends);
			SendMail(f, -1, 1, a);
			return null;
		}

		private byte[] ReceiveMail(Account a, List<Mail> mails)
		{
			ResponseReceiveMailCmd res = new ResponseReceiveMailCmd();
			foreach (Mail mail in mails)
			{
				Account f;
				if (mail.ItemId != -1)
				{
					Grant(a, mail.ItemId, mail.Amount);
				}
				else if (accounts.TryGetValue(mail.From, out f))
				{
					a.Friends.Add(f.Id);
					f.Friends.Add(a.Id);
				}
				res.receiveMailItems.Add(new ReceiveMailItem { item_id = mail.ItemId, amount = mail.Amount });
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
			if (state.Complete || progress < task.Completion) throw new CommandError(NotReceivable);
			state.Complete = true;
			state.Time = Now();
			ResponseAddItemCmd res = new ResponseAddItemCmd();
			foreach (string part in task.Reward.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = part.Split('_');
				Grant(a, int.Parse(pair[0]), int.Parse(pair[1]));
				res.item_ids.Add(int.Parse(pair[0]));
				res.amounts.Add(int.Parse(pair[1]));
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
			if (last == today) throw new CommandError(NotReceivable);
			int day = a.DailyRewardId == 7 || (today - last).TotalDays > 1 ? 0 : a.DailyRewardId;
			DailyReward reward = Res.DailyRewardList[day];
			a.DailyRewardId = day + 1;
			a.DailyRewardTime = Now();
			if (reward.CannonId > 0 && !a.Cannons.ContainsKey(reward.CannonId))
			{
				a.Cannons[reward.CannonId] = 1;
				return Bytes(new ResponseReceiveDailyRewardCmd { cannon_id = reward.CannonId });
			}
			Grant(a, reward.ItemId, reward.Amount);
			return Bytes(new ResponseReceiveDailyRewardCmd { item_id = reward.ItemId, amount = reward.Amount });
		}

		/// <summary>
		/// Gold for the place in last week's (type 1) or yesterday's (type 2) ranking, once.
		/// </summary>
		private byte[] ReceiveRankReward(Account a, int type)
		{
			DateTime today = Day(Now());
			bool week = type == 1;
			if (week ? Day(a.WeekRankRewardTime) >= WeekStart(today) : Day(a.DailyRankRewardTime) >= today) throw new CommandError(NotReceivable);
			int place = (week ? Ranking(a, x => x.LastWeekScore, true) : Ranking(a, x => x.LastDailyScore, true)).IndexOf(a);
			int[] table = week ? WeekRankGold : DailyRankGold;
			int gold = place >= 0 && place < table.Length ? table[place] : 0;
			a.Gold += gold;
			if (week)
			{
				a.WeekRankRewardTime = Now();
			}
			else
			{
				a.DailyRankRewardTime = Now();
			}
			return Bytes(new ResponseReceiveRankRewardCmd { gold = gold });
		}

		private byte[] UseItem(Account a, RequestUseItemCmd cmd)
		{
			for (int i = 0; i < cmd.item_ids.Count; i++)
			{
				int have;
				if (!a.Items.TryGetValue(cmd.item_ids[i], out have) || have < cmd.amounts[i]) throw new CommandError(NotOwned);
			}
			for (int i = 0; i < cmd.item_ids.Count; i++)
			{
				a.Items[cmd.item_ids[i]] -= cmd.amounts[i];
				if (a.Items[cmd.item_ids[i]] == 0) a.Items.Remove(cmd.item_ids[i]);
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
			res.over_scores.AddRange(friends.Skip((Math.Max(1, cmd.page_num) - 1) * size).Take(size).Select(f => ScoreMsg(f, ranking)));
			return Bytes(res);
		}
	}
}
