// Stands in for the game's servers: the player accounts they keep (here in memory only).
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// What a new account starts with, in one place.
	/// </summary>
	public static class NewAccount
	{
		public const int Gold = 1000;
		public const int Diamond = 20;
		public const int Lives = 5;
		public const int MaxLives = 5;
		public const int CannonId = 1;
		public const int CannonLevel = 1;
		public const int MaxChapterId = 1;
		public const int MaxStageId = 0;
		public const bool OpenLiveSend = true;
		/// <summary>item id, amount: 3 frozen, 3 bombs, 3 re-colours, 1 revive potion</summary>
		public static readonly int[,] Items = { { 4, 3 }, { 5, 3 }, { 6, 3 }, { 9, 1 } };
		/// <summary>item id, amount: the system's welcome mails, 500 and 300 gold and 2 frozen</summary>
		public static readonly int[,] Mails = { { 1, 500 }, { 1, 300 }, { 4, 2 } };
	}

	public class Mail
	{
		public int Id;
		public int Type;
		public int ItemId;
		public int Amount;
		public long Time;
		public string From;
		public string Title;
	}

	public class TaskState
	{
		public int Progress;
		public bool Complete;
		public long Time;
	}

	public class Account
	{
		public string Id;
		public string PlatformId;
		public bool IsDevice;
		public string Name;
		public bool LoggedIn;
		public bool LoadedFriends;
		public long RegisterTime;
		public int Level = 1;
		public int Exp;
		public int Gold = NewAccount.Gold;
		public int Diamond = NewAccount.Diamond;
		public int Live = NewAccount.Lives;
		public long LiveTime;
		/// <summary>this week's best score; LastWeekScore is last week's</summary>
		public int Score;
		public long ScoreTime;
		public int LastWeekScore;
		public int DailyScore;
		public long DailyScoreTime;
		public int LastDailyScore;
		public int MaxScore;
		public int CurCannonId = NewAccount.CannonId;
		/// <summary>cannon id to level</summary>
		public Dictionary<int, int> Cannons = new Dictionary<int, int>();
		/// <summary>item id to amount</summary>
		public Dictionary<int, int> Items = new Dictionary<int, int>();
		/// <summary>stage id to [chapter id, star]</summary>
		public Dictionary<int, int[]> Stages = new Dictionary<int, int[]>();
		public int MaxChapterId = NewAccount.MaxChapterId;
		public int MaxStageId = NewAccount.MaxStageId;
		public Dictionary<int, TaskState> Tasks = new Dictionary<int, TaskState>();
		public List<Mail> Mails = new List<Mail>();
		public HashSet<string> Friends = new HashSet<string>();
		public bool OpenLiveSend = NewAccount.OpenLiveSend;
		/// <summary>friend id to the time a life was last sent to them</summary>
		public Dictionary<string, long> LiveSent = new Dictionary<string, long>();
		public long DailyRewardTime;
		public int DailyRewardId;
		public long WeekRankRewardTime;
		public long DailyRankRewardTime;
		public bool GuideDone;
		public string GameId;
	}
}
