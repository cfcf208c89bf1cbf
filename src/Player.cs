/*
 * Holds one shared player profile, created when the type is first used. The private constructor
 * runs Awake, which builds the DAO and loads data over the defaults that ResetData sets, and then
 * runs Start, which adds regenerated health and saves at once. Gold, diamonds, live, item ids and
 * item amounts are kept only as Coder-encoded strings and are decoded on every read. AddItem
 * routes a configured item to currency, the item dictionary, a gift expansion or a new cannon,
 * based on its ItemType. Chapter and stage records, plus plain data classes for friends, mail,
 * ranks and tasks, hang off the profile, and PlayerTool reads the in-game item dictionary to
 * answer skill queries.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Player  {

    /// <summary>
    /// Exposed only through the Init property; nothing in this class reads it to gate loading.
    /// </summary>
    private bool init = false;
    private int maxScore = 0;//成绩,
    private int score;//分数
    /// <summary>
    /// Starts as the encoded form of "0", so the Gold getter can decode and parse it before
    /// anything has loaded.
    /// </summary>
    private string gold = Coder.Encoder(0 + string.Empty);//金币     ,
    private string diamond = Coder.Encoder(0 + string.Empty);//钻石
    private int health;//体力
    private int level = 1;//等级
    private string live = Coder.Encoder(0 + string.Empty);//活力
    /// <summary>
    /// Set when the object is created; it changes only through the LiveUpdateTime property.
    /// </summary>
    private System.DateTime liveUpdateTime = System.DateTime.Now;//上次增加活力的时间
    /// <summary>
    /// Reference point for whole-minute health regeneration in RefreshHealth and for
    /// HealthTimeSpan; ResetData sets it to now before loading.
    /// </summary>
    private DateTime lastHealthTime;//上次回复体力的时间
    private int curStage = 1;//当前闯关
    private int curChapter = 1;//当前章节
    private string playerId;//玩家ID
    private string name;//玩家名字
    /// <summary>
    /// Per-skill counts owned by the profile; ResetData refills it with three FROZEN, three BOMB
    /// and three AJUST before loading runs.
    /// </summary>
    private Dictionary<Skill, int> skillDic = new Dictionary<Skill, int>();//技能对应数量
    /// <summary>
    /// Only cleared, by ClearGameSkills; the in-game skill counts are read from playerGameItemDic
    /// through PlayerTool instead.
    /// </summary>
    private Dictionary<Skill, int> gameSkillDic = new Dictionary<Skill, int>();
    private string lastSceneName;//上次进入场景名
    private int curCannonId;//当前炮台
    private List<PlayerCannon> playerCannonList = new List<PlayerCannon>();//玩家炮台列表

    /** 玩家闯关情况 */
    private Dictionary<int, PlayerChapter> playerChapters = new Dictionary<int, PlayerChapter>();
    private bool isCache = true;
    public List<PlayerMail> playerMailList = new List<PlayerMail>();
    /// <summary>
    /// Keyed by TaskId; AddPlayerTask replaces an entry that has the same id.
    /// </summary>
    public Dictionary<int,PlayerTask> playerTaskDict = new Dictionary<int, PlayerTask>();
    /** 拥有的技能道具 */
    private Dictionary<int, PlayerItem> playerItemDic = new Dictionary<int, PlayerItem>();
    /** 游戏中拥有的技能道具 */
    private Dictionary<int, PlayerItem> playerGameItemDic = new Dictionary<int, PlayerItem>();
    public bool openScoreRank = true;
    public bool isCanTap = true;

    /// <summary>
    /// 章节 关卡 有过的星的映射，方便整体保存
    /// </summary>
    private Dictionary<int, int> hasStarsDic = new Dictionary<int, int>();
    private int needStarsNumber = 24;
    private int hasPassedChapter = 1;//章节id,1-4


    public string deviceId = string.Empty;

    /// <summary>
    /// Built by the static initializer, so the first touch of Player runs the constructor, and with
    /// it DAO creation, loading and saving.
    /// </summary>
    private static Player player = new Player();
    /// <summary>
    /// Awake must come before Start, because RefreshHealth and SavePlayerData need the DAO and the
    /// loaded fields that Awake sets up.
    /// </summary>
    private Player() {
        Awake();
        Start();
    }

    public static Player Instance
    {
        get
        {
            return player;
        }
    }

    public bool Init
    {
        get
        {
            return init;
        }
        set
        {
            this.init = value; 
        }
    }
    /** 玩家账号 */
    private string auth ;
	/** id */
	private string id;
	/** 平台ID(手机:imei,ios:idfa) */
	private string platformId;
	/** token */
	private string accessToken;
	/** 支付token */
	private string payToken;
	/** pf */
	private string pf;
	/** pf对应的key */
	private string pfKey;
	/** 游戏ID */
	private string gameId;
	/** 经验 */
	private int exp = 0;
	/** 打开直播导播 */
	private bool openLiveSend = false;
	/** 打开新手引导 */
	private bool isOpenTutorial = false;
	/** 每日奖励领取时间 */
	private  DateTime dailyRewardTime;
	/** 每日奖励领取Id */
	private int dailyRewardId = 0;
	/** 金牌数 */
	private int goldMedal = 0;
	/** 银牌数 */
	private int silverMedal = 0;
	/** 铜牌数 */
	private int cuMedal = 0;
	

	/** 每周排名奖励领取时间 */
	private DateTime weekRankRewardTime;

	/** 需要加载玩家好友 */
	private bool needLoadPlayerFriend;
	/** 需要加载竞技好友 */
	private bool needLoadSportFriend;

	/** 新手引导 */
	private bool guideDone = false;
	/** 游戏注册时间 */
	private DateTime registerTime;
	/** 邮件数量 */
	public int mailCount = 0;
	public int taskCount;
	public bool updateMailCount = false;
	public bool updateTaskCount = false;
	public bool needRefreshReward = false;
	public bool needRefreshMail = false;
	public bool isShowNotice = false;

	/** 游戏服务器Ip */
	public string gameserverIp;
	/** 游戏服务器 端口 */
	public int gameserverPort;
	/** 图片服务器Ip */
	public string imgserverIp;
	/** 图片服务器端口 */
	public int imgserverPort;
	/** 支付服务器Ip */
	public string payserverIp;
	/** 支付服务器端口 */
	public int payserverPort;
	

	private int dailyScore;

	//测试模式
	public bool testMode = false;

	[HideInInspector]
	private int commandSeq;
	
	private PlayerDAO playerDao;
	
	public bool needRefreshGold = false;
	public bool needRefreshDiamond = false;
	public bool needRefreshLive = false;
	
	private int maxChapterId;
	private int maxStageId;
	private int maxLiveAmount;
	
	/// <summary>
	/// Each read increments and returns the counter under a lock on this object, so the first read
	/// returns 1 and concurrent readers never get the same value.
	/// </summary>
	public int CommandSeq {
		get{
			lock(this)
			{
				return ++this.commandSeq;
			}
		}
	}
	
	/// <summary>
	/// Time since health last regenerated or was reset; it grows until RefreshHealth or AddHealth
	/// moves lastHealthTime.
	/// </summary>
	public TimeSpan HealthTimeSpan
	{
		get
		{
			return System.DateTime.Now-this.lastHealthTime;
		}
	}

    public System.DateTime LiveUpdateTime
    {
        get
        {
            return liveUpdateTime;
        }
        set
        {
            liveUpdateTime = value;
        }
    }
	
	/// <summary>
	/// Adds one health per whole elapsed minute and then moves the reference to now, so any part of
	/// a minute is dropped: after 3.7 minutes health gains 3 and the 0.7 minute is lost. Health stops
	/// at the full 10.
	/// </summary>
	private void RefreshHealth()
	{
		System.DateTime now = System.DateTime.Now;
		TimeSpan span = now - this.lastHealthTime;
		if(span.TotalMinutes >= 1)
		{
			// Check更新回复体力时间
			this.health = Math.Min(this.health + (int)span.TotalMinutes, 10);
			this.lastHealthTime = now;
			// Stores the new time and health in PlayerPrefs under "healthTime" and "health",
			// outside the DAO save.
			PlayerPrefs.SetString("healthTime", lastHealthTime.ToString());
			PlayerPrefs.SetInt("health",health);
		}
	}

	/** 是否可以领取每日奖励 */
	public bool canGetDailyReward = false;


	/** 是否使用过道具 */

    public bool useDevice = false;


	/// <summary>
	/// Called only by the constructor, since Player is a plain class and not a MonoBehaviour.
	/// </summary>
	void Awake () {
		// Create PlayerDAO
		playerDao = DAOFactory.CreatePlayerDAO();
		// LoadData runs ResetData first, so any value the DAO leaves unset keeps its reset
		// default.
		this.LoadData();
	}
	/// <summary>
	/// Runs right after loading, so regeneration since the last stored health time is applied and
	/// written back before any caller sees the instance.
	/// </summary>
	void Start () {
        this.RefreshHealth();
		SavePlayerData();
	}

	public bool synData = false;
	
	/// <summary>
	/// 重置数据
	/// </summary>
	public void ResetData()
	{
		this.maxScore = 0;
		this.curStage = 1;
		// Clearing first makes the three Add calls below safe, because Dictionary.Add throws on a
		// key that already exists.
		this.skillDic.Clear();
		this.curCannonId = 1;
		this.lastHealthTime = System.DateTime.Now;
		skillDic.Add(Skill.FROZEN,3);
		skillDic.Add(Skill.BOMB,3);
		skillDic.Add(Skill.AJUST,3);
	}

	public int GetHealth()
	{
		return health;
		
	}

	public int Health{
		set{health = value;}
		get{return health;}
	}
	
	/// <summary>
	/// The test uses health before the delta: at health 10 with a delta of -1, the regeneration
	/// timer restarts from now and health becomes 9. Below 10 the timer is left alone.
	/// </summary>
	public void AddHealth(int delta)
	{
		// 体力回满时间归零
		if(health >= 10)
		{
			this.lastHealthTime = System.DateTime.Now;
			PlayerPrefs.SetString("healthTime",lastHealthTime.ToString());
		}
		health += delta;
		
		// Health is written to PlayerPrefs on every call, whether or not the timer moved.
		PlayerPrefs.SetInt("health",health);
	}

	/// <summary>
	/// Decodes and parses on every read, and re-encodes the decimal text on every write; int.Parse
	/// throws FormatException if the decoded text is not an integer.
	/// </summary>
	public int Live
    {
        get
        {
			return int.Parse(Coder.Decoder(live));
        }
        set
        {
            live = Coder.Encoder(value + System.String.Empty);
			
			
        }
    }

    /// <summary>
    /// A read followed by a write, so it goes through one decode and one encode.
    /// </summary>
    public void AddLive(int amount)
    {
        Live = Live + amount;
    }

    /// <summary>
    /// The setter also writes id, and the Id setter also writes playerId, so the two stay equal
    /// whichever setter is used.
    /// </summary>
    public string PlayerId
    {
        set { this.playerId = value; id = value; }
        get
        {
            return playerId;
        }
    }

	public string PayToken
	{
		set{ this.payToken = value; }
		get{ return this.payToken; }
	}
	public string AccessToken
	{
		set{ this.accessToken = value; }
		get{ return this.accessToken; }
	}


	public int GetGold()
	{
        return Gold;
	}

	/// <summary>
	/// Gets or sets金币
	/// </summary>
	/// <value>The gold.</value>
	
	public int Gold
	{
		get{ return int.Parse(Coder.Decoder(this.gold));}
		set
		{
			this.gold = Coder.Encoder(value + System.String.Empty);
		}
	}

    public int Level
    {
        get { return level; }
        set
        {
            level = value;
        }
    }

	/// <summary>
	/// Gets or sets钻石
	/// </summary>
	/// <value>The diamond.</value>
	
	public int Diamond
	{
		get{ return int.Parse(Coder.Decoder(this.diamond));}
		set
		{
			this.diamond = Coder.Encoder(value + System.String.Empty);
		}
	}

    /// <summary>
    /// Unlike AddDiamond and AddLive, this sets needRefreshGold; nothing in this class clears the
    /// flag.
    /// </summary>
    public void AddGold(int delta)
    {
        Gold += delta;
		needRefreshGold = true;
    }

    public int GetDiamond()
    {
        return Diamond;
    }

    public void AddDiamond(int delta)
    {
        Diamond = Diamond + delta;
    }

    public void SetCurStage(int stageId)
    {
        this.curStage = stageId;
    }

    /// <summary>
    /// Returns 0 for a skill that has no entry rather than throwing.
    /// </summary>
    public int GetSkillNum(Skill skill)
    {
        if (skillDic.ContainsKey(skill))
            return skillDic[skill];
        else return 0;
    }

    /// <summary>
    /// Adds to the existing count or creates the entry; a negative num lowers the count and may
    /// leave it below zero.
    /// </summary>
    public void AddSkill(Skill skill, int num)
    {
        if (skillDic.ContainsKey(skill))
            skillDic[skill] += num;
        else
            skillDic.Add(skill, num);
    }

    public void SetSkill(Skill skill, int n)
    {

        if (skillDic.ContainsKey(skill))
            skillDic[skill] = n;
        else
            skillDic.Add(skill, n);
    }
    /// <summary>
    /// Reads the in-game item dictionary through PlayerTool, not skillDic or gameSkillDic.
    /// </summary>
    public int GetGameSkillNum(Skill skill)
    {
        return PlayerTool.GetSkillNum(skill);
    }

    /// <summary>
    /// Does nothing unless an in-game item for this skill already exists, because PlayerTool only
    /// adjusts an item it finds.
    /// </summary>
    public void AddGameSkill(Skill skill, int num)
    {
        PlayerTool.AddSkillNum(skill, num);
    }

    /// <summary>
    /// 添加Item
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="amount"></param>
    public void AddPlayerItem(int itemId, int amount)
    {
        // Negative ids are ignored without error.
        if (itemId < 0) return;
        if (playerItemDic.ContainsKey(itemId))
        {
            playerItemDic[itemId].Amount += amount;
            // Only an amount of exactly zero removes the entry: 3 plus -3 removes it, while 3 plus
            // -5 keeps it at -2.
            if (playerItemDic[itemId].Amount == 0)
            {
                playerItemDic.Remove(itemId);
            }
        }
        else
        {
            // A new entry keeps whatever amount is passed, zero or negative included.
            PlayerItem playerItem = new PlayerItem(itemId, amount);
            playerItemDic.Add(itemId, playerItem);
        }
    }
    /// <summary>
    /// 添加Item
    /// </summary>
    /// <param name="itemGiftId"></param>
    /// <param name="amount"></param>
    public void AddItemGift(int itemGiftId, int amount)
    {
		// Expands the gift amount times: a gift holding 100 of a gold-type item, added with amount
		// 2, calls AddItem twice and adds 200 gold. A gift entry that is itself gift-typed expands
		// again through AddItem.
		ItemGift itemGift = ResourcesMgr.Instance.GetItemGiftById(itemGiftId);
		for(int i = 0 ; i < amount ; i ++)
		{
			foreach(KeyValuePair<Item,int> kvp in itemGift.ItemDic)
			{
				AddItem(kvp.Key.Id,kvp.Value);
			}
		}
      
    }


    /// <summary>
    /// 添加游戏的Item
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="amount"></param>
    public void AddPlayerGameItem(int itemId, int amount)
    {
        // Unlike AddPlayerItem, negative ids are accepted and entries stay in the dictionary even
        // when they reach zero.
        if (playerGameItemDic.ContainsKey(itemId))
        {
            playerGameItemDic[itemId].Amount += amount;
        }
        else
        {
            playerGameItemDic.Add(itemId, new PlayerItem(itemId, amount));
        }
    }

    /// <summary>
    /// 设置Item
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="amount"></param>
    public void SetPlayerItem(int itemId, int amount)
    {
        if (playerItemDic.ContainsKey(itemId))
        {
            playerItemDic[itemId].Amount = amount;
        }
        else
        {
            PlayerItem playerItem = new PlayerItem(itemId, amount);
            playerItemDic.Add(itemId, playerItem);
        }
    }
    /// <summary>
    /// 得到玩家拥有道具
    /// </summary>
    /// <returns>The player item.</returns>
    /// <param name="itemId">Item id.</param>
    public PlayerItem GetPlayerItem(int itemId)
    {
        if (playerItemDic.ContainsKey(itemId))
        {
            return playerItemDic[itemId];
        }
        return null;
    }

    public void ClearPlayerGameItems()
    {
        playerGameItemDic.Clear();
    }

    /// <summary>
    /// Returns the live dictionary, so PlayerTool and other callers read and change the profile's
    /// own in-game items.
    /// </summary>
    public Dictionary<int, PlayerItem> GetPlayerGameItemDic()
    {
        return playerGameItemDic;
    }

    public Dictionary<int, PlayerItem> GetPlayerItemDic()
    {
        return playerItemDic;
    }

    public void ClearPlayerItems()
    {
        playerItemDic.Clear();
    }


    public void ClearGameSkills()
    {
        gameSkillDic.Clear();
    }

    public void ClearSkills()
    {

        skillDic.Clear();
    }

    public void SetName(string name)
    {
        this.name = name;
    }
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// The order matters: the reset defaults are laid down first, and the DAO load then overwrites
    /// what it knows.
    /// </summary>
    public void LoadData()
    {
        ResetData();
        LoadPlayerData();
    }


    private void InitData()
    {
    }



    /// <summary>
    /// Writes through the same DAO as the constructor; nothing here saves on its own after a
    /// change, apart from the PlayerPrefs health writes.
    /// </summary>
    public void SaveData()
    {
        SavePlayerData();
    }

    public string LastSceneName
    {
        set { this.lastSceneName = value; }
        get { return this.lastSceneName; }
    }

    public int CurChapter
    {
        get
        {
            return curChapter;
        }
        set
        {
            curChapter = value;
        }
    }

    public int CurCannonId
    {
        set { this.curCannonId = value; }
        get { return this.curCannonId; }
    }

    /// <summary>
    /// Getter only, but the returned list is the live one, so callers can add or remove cannons
    /// directly.
    /// </summary>
    public List<PlayerCannon> PlayerCannonList
    {
        get { return playerCannonList; }
    }

    /// <summary>
    /// 得到玩家拥有炮台
    /// </summary>
    /// <returns></returns>
    public PlayerCannon GetPlayerCannon(int cannonId)
    {
        foreach (PlayerCannon c in playerCannonList)
        {
            if (c.CannonId == cannonId)
            {
                return c;
            }
        }
        return null;
    }

    /// <summary>
    /// 得到玩家拥有炮台
    /// </summary>
    /// <returns></returns>
    public PlayerCannon GetCurPlayerCannon()
    {
        return GetPlayerCannon(CurCannonId);
    }

    /// <summary>
    /// 得到玩家拥有炮台
    /// </summary>
    /// <returns></returns>
    public CannonLevel GetCurCannonLevelInfo()
    {
        Cannon cannon = null;
        foreach (Cannon c in ResourcesMgr.Instance.CannonList)
        {
            if (c.Id == CurCannonId)
            {
                cannon = c;
            }
        }
        PlayerCannon playerCannon = GetCurPlayerCannon();
        if (cannon == null || playerCannon == null) return null;
        // The indexer receives the raw Level value, so an owned cannon at level 1 reads the table
        // entry at index 1.
        return cannon.GetCannonLevels()[playerCannon.Level];
    }

    /// <summary>
    /// 得到技能增加量
    /// </summary>
    ///
    /// <returns></returns>
    public float GetSkillAdd(Skill _skill)
    {
        float res = 0f;
        CannonLevel cl = GetCurCannonLevelInfo();
        if (cl != null && cl.GetSkillValueDic().ContainsKey((int)_skill))
        {
            res = cl.GetSkillValueDic()[(int)_skill];
        }
        return res;
    }

    /// <summary>
    /// 得到当前炮台实际等级
    /// </summary>
    ///
    /// <returns></returns>
    public int GetCurCannonRealLevel()
    {
        int fac = 1;
        CannonLevel cl = GetCurCannonLevelInfo();
        if (cl != null)
            fac = cl.Factor;
        return fac;
    }

    public void AddPlayerChapter(int chapterId)
    {
        PlayerChapter playerChapter = new PlayerChapter();
        playerChapter.Id = chapterId;
        AddPlayerChapter(playerChapter);

    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate chapter id; AddPlayerStage checks ContainsKey first, so
    /// only new ids reach this call from there.
    /// </summary>
    public void AddPlayerChapter(PlayerChapter playerChapter)
    {
        playerChapters.Add(playerChapter.Id, playerChapter);
    }

    /// <summary>
    /// 添加或更新玩家关卡
    /// </summary>
    /// <param name="chapterId"></param>
    /// <param name="playerStage"></param>
    public void AddPlayerStage(int chapterId, PlayerStage playerStage)
    {
        if (!playerChapters.ContainsKey(chapterId))
        {

            AddPlayerChapter(chapterId);
        }
        PlayerChapter playerChapter = playerChapters[chapterId];
        playerChapter.AddPlayerStage(playerStage);

    }

    public PlayerChapter GetPlayerChapter(int chapterId)
    {
        if (!playerChapters.ContainsKey(chapterId))
        {
            return null;
        }
        return playerChapters[chapterId];

    }

    public Dictionary<int, PlayerChapter> GetPlayerChapters()
    {
        return playerChapters;

    }

    /// <summary>
    /// Returns null when either the chapter or the stage within it is missing.
    /// </summary>
    public PlayerStage GetPlayerStage(int chapterId, int stageId)
    {
        PlayerChapter playerChapter = GetPlayerChapter(chapterId);
        if (playerChapter == null)
        {
            return null;
        }
        return playerChapter.GetPlayerStage(stageId);

    }

    /// <summary>
    /// The switch sends gold to AddGold, diamond to AddDiamond, live to AddLive, owned items to
    /// AddPlayerItem, gifts to AddItemGift, and cannons to AddCannon; any other ItemType falls
    /// through and nothing changes.
    /// </summary>
    public void AddItem(int itemId, int amount)
    {
        Item item = ResourcesMgr.Instance.GetItem(itemId);
        switch (item.ItemType)
        {
            case (int)ItemType.Gold:
                AddGold(amount);
                break;
            case (int)ItemType.Diamond:
                AddDiamond(amount);
                break;
            case (int)ItemType.Live:
                this.AddLive(amount);
                break;
            case (int)ItemType.Skill:
                this.AddPlayerItem(itemId, amount);
                break;
            case (int)ItemType.ItemGift:
                // The gift is looked up from the item id and expanded amount times through
                // AddItemGift.
                ItemGift itemGift = ResourcesMgr.Instance.GetItemGiftByItemId(itemId);
                this.AddItemGift(itemGift.Id, amount);
                break;
            case (int)ItemType.Cannon:
                Cannon cannon = ResourcesMgr.Instance.GetCannon(item.CannonId);
                // The amount is not used here: one cannon at level 1 is appended per call.
                this.AddCannon(cannon);
                break;
        }


    }
    //加载数据
    void LoadPlayerData()
    {
        this.playerDao.LoadData(this);
    }
    //保存数据
    void SavePlayerData()
    {
        this.playerDao.SaveData(this);
		
    }
    //得到PlayerDao
    public PlayerDAO GetPlayerDao()
    {
        return playerDao;
    }

    public int MaxScore
    {
        get
        {
            return maxScore;
        }
        set
        {
            maxScore = value;
        }
    }

    public int DailyScore
    {
        get
        {
            return dailyScore;
        }
        set
        {
            dailyScore = value;
        }
    }

    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
        }
    }

    public string Auth
    {
        get
        {
            return auth;
        }
        set
        {
            auth = value;
        }
    }

    public string Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
            playerId = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            this.name = value;
        }
    }

    public string GameId
    {
        get
        {
            return gameId;
        }
        set
        {
            gameId = value;
        }
    }

    public int Exp
    {
        get
        {
            return exp;
        }
        set
        {
            exp = value;
        }
    }

    public bool OpenLiveSend
    {
        get
        {
            return openLiveSend;
        }
        set
        {
            openLiveSend = value;
        }
    }

    public bool IsOpenTutorial
    {
        get
        {
            return isOpenTutorial;
        }
        set
        {
            isOpenTutorial = value;
        }
    }

    public DateTime DailyRewardTime
    {
        get
        {
            return dailyRewardTime;
        }
        set
        {
            dailyRewardTime = value;
        }
    }

    public int DailyRewardId
    {
        get
        {
            return dailyRewardId;
        }
        set
        {
            dailyRewardId = value;
        }
    }

    public DateTime WeekRankRewardTime
    {
        get
        {
            return weekRankRewardTime;
        }
        set
        {
            weekRankRewardTime = value;
        }
    }

    public int GoldMedal
    {
        get
        {
            return goldMedal;
        }
        set
        {
            goldMedal = value;
        }
    }

    public int SilverMedal
    {
        get
        {
            return silverMedal;
        }
        set
        {
            silverMedal = value;
        }
    }

    public int CuMedal
    {
        get
        {
            return cuMedal;
        }
        set
        {
            cuMedal = value;
        }
    }

    public bool NeedLoadPlayerFriend
    {
        get
        {
            return needLoadPlayerFriend;
        }
        set
        {
            needLoadPlayerFriend = value;
        }
    }

    public bool NeedLoadSportFriend
    {
        get
        {
            return needLoadSportFriend;
        }
        set
        {
            needLoadSportFriend = value;
        }
    }

    public bool GuideDone
    {
        get
        {
            return guideDone;
        }
        set
        {
            guideDone = value;
        }
    }

    public DateTime RegisterTime
    {
        get
        {
            return registerTime;
        }
        set
        {
            registerTime = value;
        }
    }

    /// <summary>
    /// Replaces the static instance with a freshly constructed one, which reloads and saves through
    /// a new DAO; references taken earlier from Instance still point to the old object.
    /// </summary>
    public void Clear() {
        player = new Player();
    }

    public void AddPlayerTask(PlayerTask playerTask)
    {
        // An existing task with the same TaskId is replaced whole, and its progress is not merged.
        if (playerTaskDict.ContainsKey(playerTask.TaskId))
        {
            playerTaskDict[playerTask.TaskId] = playerTask;
        }
        else
        {
            playerTaskDict.Add(playerTask.TaskId, playerTask);
        }
    }

    /// <summary>
    /// Returns the first owned item with a positive amount whose configured GoodsId is 35, or null;
    /// if several match, which one comes back depends on dictionary enumeration order.
    /// </summary>
    public PlayerItem GetBlessItem()
    {
        foreach (KeyValuePair<int,PlayerItem> kvp in playerItemDic)
        {
            if (kvp.Value.Amount > 0 && ResourcesMgr.Instance.GetItem(kvp.Key).GoodsId == 35)
            {
                return kvp.Value;
            }
        }
        return null;
    }

    public bool IsCache
    {
        get
        {
            return isCache;
        }
        set
        {
            isCache = value;
        }
    }

    public string PlatformId
    {
        set { platformId = value; }
        get { return platformId; }
    }

    public string Pf
    {
        set { pf = value; }
        get { return pf; }
    }

    public string PfKey
    {
        set { pfKey = value; }
        get { return pfKey; }
    }

	public int MaxStageId
	{
		get
		{
			return maxStageId;	
		}
		set
		{
			maxStageId = value;
		}
	}

	public int MaxChapterId
	{
		get
		{
			return maxChapterId;
		}
		set
		{
			maxChapterId = value;
		}
	}


	public Dictionary<int, int> HasStarsDic
	{
		get{ return hasStarsDic; }
		set{ hasStarsDic = value; }
	}


	/// <summary>
	/// 每章节通关所需的星星数
	/// </summary>
	/// <value>The need stars number.</value>
	public int NeedStarsNumber
	{
		get{ return needStarsNumber; }
		set{ needStarsNumber = value; }
	}

	/// <summary>
	/// 已通关的章节号
	/// </summary>
	/// <value>The has passed chapter.</value>
	public int HasPassedChapter
	{
		get{ return hasPassedChapter; }
		set{ hasPassedChapter = value; }
	}

	public int MaxLiveAmount
	{
		get
		{
			return maxLiveAmount;
		}
		set
		{
			maxLiveAmount = value;
		}
	}

	/// <summary>
	/// 获得当前玩家获得的总星数
	/// </summary>
	/// <returns>The total star.</returns>
	public int GetTotalStar()
	{
		int totalStarNum = 0;
		foreach(KeyValuePair<int,PlayerChapter> kvp in GetPlayerChapters())
        {	
			PlayerChapter playerChapter = kvp.Value;
			Dictionary<int,PlayerStage>.ValueCollection playerStageCollections = playerChapter.GetAllPlayerStages();
			foreach(PlayerStage item in playerStageCollections)
			{	
				totalStarNum += item.Star;
			}
        }
		return totalStarNum;
	}

	/// <summary>
	/// 是否购买过新手礼包
	/// </summary>
	/// <value><c>true</c> if this instance is buy new gift; otherwise, <c>false</c>.</value>
	public bool IsBuyNewGift{
		get{return isBuyNewGift;}
		set{isBuyNewGift = value;}
	}

	/// <summary>
	/// 是否买过再生卡
	/// </summary>
	/// <value><c>true</c> if this instance is buy reborn; otherwise, <c>false</c>.</value>
	public bool IsBuyReborn{
		get{return isBuyReborn;}
		set{isBuyReborn = value;}
	}

	bool isBuyNewGift = false;
	bool isBuyReborn = false;
	bool configNoExist = false;

    /// <summary>
    /// Id and CannonId are both set from the configured cannon. The append does not check for an
    /// existing cannon, and GetPlayerCannon returns the first match by CannonId.
    /// </summary>
    public void AddCannon(Cannon cannon)
    {
        PlayerCannon pCannon = new PlayerCannon();
        pCannon.Id = cannon.Id;
        pCannon.CannonId = cannon.Id;
        pCannon.Level = 1;
        this.PlayerCannonList.Add(pCannon);
    }

}

/// <summary>
/// 玩家闯关章节信息
/// </summary>
public class PlayerChapter {

    /** 章节ID */
    private int id;
    /** 章节对应的关卡记录 */
    private Dictionary<int, PlayerStage> playerStages = new Dictionary<int, PlayerStage>();

    /// <summary>
    /// Stages start empty and are added through AddPlayerStage.
    /// </summary>
    public PlayerChapter()
    {
    }
    #region getter / setter
    public int Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    #endregion

    /// <summary>
    /// Stages are keyed by StageId, so adding a stage again replaces the earlier record and its
    /// star count.
    /// </summary>
    public void AddPlayerStage(PlayerStage playerStage)
    {
        if (!playerStages.ContainsKey(playerStage.StageId))
        {
            playerStages.Add(playerStage.StageId, playerStage);
        }
        else
        {
            playerStages[playerStage.StageId] = playerStage;
        }
    }

    /// <summary>
    /// Returns null for a stage id with no record.
    /// </summary>
    public PlayerStage GetPlayerStage(int stageId)
    {
        if (playerStages.ContainsKey(stageId))
        {
            return playerStages[stageId];
        }
        return null;
    }

    /// <summary>
    /// Returns the dictionary's live value view, which reflects later stage additions and must not
    /// be enumerated while stages are being added.
    /// </summary>
    public Dictionary<int, PlayerStage>.ValueCollection GetAllPlayerStages()
    {
        return playerStages.Values;
    }

}

/// <summary>
/// 玩家好友信息
/// </summary>
public class PlayerFriendsInfo {

    /** 好友列表 */
    private IList<PlayerFriend> playerFriendList;
    /** 竞技好友列表 */
    private IList<PlayerFriend> sportFriendList;
    /** 总页数 */
    private int playerFriendTotalPage;
    /** 当前页 */
    private int playerFriendPageNum;
    /** 总页数 */
    private int sportFriendTotalPage;
    /** 当前页 */
    private int sportFriendPageNum;

    /// <summary>
    /// Both friend lists stay null until they are assigned, and the paging counters start at 0.
    /// </summary>
    public PlayerFriendsInfo()
    {
    }
    #region getter / setter
    public IList<PlayerFriend> PlayerFriendList
    {
        get
        {
            return playerFriendList;
        }
        set
        {
            playerFriendList = value;
        }
    }

    public IList<PlayerFriend> SportFriendList
    {
        get
        {
            return sportFriendList;
        }
        set
        {
            sportFriendList = value;
        }
    }

    public int PlayerFriendTotalPage
    {
        get
        {
            return playerFriendTotalPage;
        }
        set
        {
            playerFriendTotalPage = value;
        }
    }

    public int PlayerFriendPageNum
    {
        get
        {
            return playerFriendPageNum;
        }
        set
        {
            playerFriendPageNum = value;
        }
    }

    public int SportFriendTotalPage
    {
        get
        {
            return sportFriendTotalPage;
        }
        set
        {
            sportFriendTotalPage = value;
        }
    }

    public int SportFriendPageNum
    {
        get
        {
            return sportFriendPageNum;
        }
        set
        {
            sportFriendPageNum = value;
        }
    }
    #endregion
}

/// <summary>
/// 玩家结构
/// </summary>
public class PlayerInfo {

    /** 玩家ID */
    private string playerId;
    /** 玩家名字 */
    private string name;
    /** 玩家等级 */
    private int level;
    /** 玩家头像 */
    private string headImg;
    /** 历史最佳成绩 */
    private int maxScore;
    /** 金牌 */
    private int goldMedal;
    /** 银牌 */
    private int silverMedal;
    /** 铜牌 */
    private int cuMedal;
    /** 当前炮台 */
    private int curCannonId;
    /** 是否是好友 */
    private bool isFriend;

    /** 玩家已经拥有的炮台 */
    private List<PlayerCannon> playerCannonList = new List<PlayerCannon>();

    /// <summary>
    /// The cannon list starts empty and grows only through AddPlayerCannon or the live list
    /// returned by PlayerCannonList.
    /// </summary>
    public PlayerInfo()
    {
    }
    #region getter / setter
    public int MaxScore
    {
        get
        {
            return maxScore;
        }
        set
        {
            maxScore = value;
        }
    }

    public int GoldMedal
    {
        get
        {
            return goldMedal;
        }
        set
        {
            goldMedal = value;
        }
    }

    public int SilverMedal
    {
        get
        {
            return silverMedal;
        }
        set
        {
            silverMedal = value;
        }
    }

    public int CuMedal
    {
        get
        {
            return cuMedal;
        }
        set
        {
            cuMedal = value;
        }
    }

    public int CurCannonId
    {
        get
        {
            return curCannonId;
        }
        set
        {
            curCannonId = value;
        }
    }

    public string PlayerId
    {
        get
        {
            return playerId;
        }
        set
        {
            playerId = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public string HeadImg
    {
        get
        {
            return headImg;
        }
        set
        {
            headImg = value;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }
    public List<PlayerCannon> PlayerCannonList
    {
        get { return playerCannonList; }
    }

    public bool IsFriend
    {
        get { return isFriend; }
        set { isFriend = value; }
    }
    #endregion

    /// <summary>
    /// Appends without checking for an existing cannon with the same id.
    /// </summary>
    public void AddPlayerCannon(PlayerCannon playerCannon)
    {
        playerCannonList.Add(playerCannon);
    }
}

/// <summary>
/// 玩家拥有的技能道具
/// </summary>
public class PlayerItem {

    /** 技能ID */
    private string itemId ;
    /** 技能数量 */
    private string amount;

    /// <summary>
    /// Both values are stored only in encoded form; every property read decodes and parses them
    /// again.
    /// </summary>
    public PlayerItem(int itemId, int amount)
    {
        this.itemId = Coder.Encoder(itemId + System.String.Empty);
        this.amount = Coder.Encoder(amount + System.String.Empty);
    }
    #region getter / setter
    public int ItemId
    {
        get
        {
            return int.Parse(Coder.Decoder(itemId));
        }
        set
        {
            itemId = Coder.Encoder(value + System.String.Empty);
        }
    }

    public int Amount
    {
        get
        {
            return int.Parse(Coder.Decoder(amount));
        }
        set
        {
            amount = Coder.Encoder(value + System.String.Empty);
        }
    }

    /// <summary>
    /// Built from the decoded values, so an item with id 5 and amount 2 gives
    /// {"itemId":5,"amount":2}.
    /// </summary>
    public string ToJsonString()
    {
        return "{\"itemId\":" + ItemId + ",\"amount\":" + Amount + "}";
    }
    #endregion

}

/// <summary>
/// 玩家邮件
/// </summary>
public class PlayerMail{

    /** 玩家ID */
    private int id;
    /** 邮件类型 */
    private int type;
    /** 邮件时间 */
    private System.DateTime time;
    /** 好友ID */
    private string fromPlayerId;
    /** 道具ID */
    private int itemId;
    /** 数量 */
    private int amount;
    /** 好友名字 */
    private string name;

    public PlayerMail(){
    }
    #region getter / setter
    public int Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public int Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

    public System.DateTime Time
    {
        get
        {
            return time;
        }
        set
        {
            time = value;
        }
    }

    public string FromPlayerId
    {
        get
        {
            return fromPlayerId;
        }
        set
        {
            fromPlayerId = value;
        }
    }

    public int ItemId
    {
        get
        {
            return itemId;
        }
        set
        {
            itemId = value;
        }
    }

    public int Amount
    {
        get
        {
            return amount;
        }
        set
        {
            amount = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }
    #endregion
}

/// <summary>
/// 玩家排名信息
/// </summary>
public class PlayerRankInfos{

    /** 玩家好友闯关排名列表 */
    private List<PlayerFriend> playerFriendList = new List<PlayerFriend>();
    /** 玩家好友竞技排名列表 */
    private List<PlayerFriend> sportFriendList = new List<PlayerFriend>();
    /// <summary>
    /// Both lists are created empty and exposed with getters only, so callers fill the live lists
    /// in place.
    /// </summary>
    public PlayerRankInfos()
    {
    }
    #region getter / setter
    public List<PlayerFriend> PlayerFriendList
    {
        get
        {
            return playerFriendList;
        }
    }

    public List<PlayerFriend> SportFriendList
    {
        get
        {
            return sportFriendList;
        }
    }
    #endregion
}

/// <summary>
/// 玩家闯关情况
/// </summary>
public class PlayerStage {

    /** 关卡ID */
    private int stageId;
    /** 所属章节ID */
    private int chapterId;
    /** 获得的星数 */
    private int star;
    public PlayerStage() {
    }
    /// <summary>
    /// 关卡ID
    /// </summary>
    public int StageId
    {
        get
        {
            return stageId;
        }
        set
        {
            stageId = value;
        }
    }

    /// <summary>
    /// 章节ID
    /// </summary>
    public int ChapterId
    {
        get
        {
            return chapterId;
        }
        set
        {
            chapterId = value;
        }
    }

    /// <summary>
    /// 星星数
    /// </summary>
    public int Star
    {
        get
        {
            return star;
        }
        set
        {
            star = value;
        }
    }

    /// <summary>
    /// 转换为json字符串
    /// </summary>
    public string ToJsonString()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("{");
        sb.Append('"');
        sb.Append("stageId");
        sb.Append('"');
        sb.Append(":");
        sb.Append(stageId);
        sb.Append(",");
        sb.Append('"');
        sb.Append("chapterId");
        sb.Append('"');
        sb.Append(":");
        sb.Append(chapterId);
        sb.Append(",");
        sb.Append('"');
        sb.Append("star");
        sb.Append('"');
        sb.Append(":");
        sb.Append(star);
        sb.Append("}");
        return sb.ToString();
    }
}

/// <summary>
/// 玩家任务
/// </summary>
public class PlayerTask{
    /** 任务ID */
    private int taskId;
    /** 任务当前的完成度 */
    private int progress;
    /** 任务是否已经完成 */
    private bool isComplete;
    /** 任务完成时间 */
    private System.DateTime time;
    public PlayerTask()
    {
    }
    #region getter / setter
    public int TaskId
    {
        get
        {
            return taskId;
        }
        set
        {
            taskId = value;
        }
    }

    public int Progress
    {
        get
        {
            return progress;
        }
        set
        {
            progress = value;
        }
    }

    public bool IsComplete
    {
        get
        {
            return isComplete;
        }
        set
        {
            isComplete = value;
        }
    }

    public System.DateTime Time
    {
        get
        {
            return time;
        }
        set
        {
            time = value;
        }
    }
    #endregion
}

/// <summary>
/// 玩家工具
/// </summary>
public class PlayerTool
{
    public PlayerTool()
    {

    }
    /// <summary>
    /// 根据技能类型得到玩家拥有的此类技能
    /// </summary>
    /// <param name="_skill">_skill.</param>
    public static PlayerItem GetPlayerItemBySkill(Skill _skill)
    {
        PlayerItem playerItem = null;
        Dictionary<int, PlayerItem> playerGameItemDic = Player.Instance.GetPlayerGameItemDic();
        if (playerGameItemDic.Count > 0)
        {
            foreach (KeyValuePair<int, PlayerItem> kvp in playerGameItemDic)
            {
                if (ResourcesMgr.Instance.GetItem(kvp.Value.ItemId).SkillId == (int)_skill)
                {
                    playerItem = kvp.Value;
                }
            }
        }
        return playerItem;
    }
    /// <summary>
    /// 得到技能buff数量
    /// </summary>
    /// <returns>The buff delta.</returns>
    /// <param name="_skill">_skill.</param>
    public static float GetBuffDelta(Skill _skill)
    {
        float res = 0;
        PlayerItem playerItem = GetPlayerItemBySkill(_skill);
        if (playerItem != null)
        {
            res = ResourcesMgr.Instance.GetItem(playerItem.ItemId).PowerValue;
        }
        return res;
    }

    /// <summary>
    /// 使用所有技能道具
    /// </summary>
    public static void UseAllSkillItem()
    {
    }

    /// <summary>
    /// 得到拥有的技能数量
    /// </summary>
    ///
    /// <param name="_skill">_skill.</param>
    public static int GetSkillNum(Skill _skill)
    {
        int res = 0;
        PlayerItem playerItem = GetPlayerItemBySkill(_skill);
        if (playerItem != null)
        {
            res = playerItem.Amount;
        }
        return res;
    }
    /// <summary>
    /// 添加技能数量
    /// </summary>
    /// <param name="_skill">_skill.</param>
    public static void AddSkillNum(Skill _skill, int num)
    {
        PlayerItem playerItem = GetPlayerItemBySkill(_skill);
        if (playerItem != null)
        {
            Player.Instance.AddPlayerGameItem(playerItem.ItemId, num);
        }
    }

    /// <summary>
    /// 得到等级加成的比例
    /// </summary>
    /// <returns>The level score add.</returns>
    /// <param name="level">Level.</param>
    public static float GetLevelScoreAdd(int level)
    {
        return ResourcesMgr.Instance.GetLevel(level).ScoreAddition;
    }
}

/// <summary>
/// databridge, holds all objects used to serialize/persist game objects.
/// </summary>
public class DAOFactory
{

    public DAOFactory()
    {
    }
    /// <summary>
    /// 创建玩家playerDAO
    /// </summary>
    /// <returns>返回玩家playerDAO</returns>
    public static PlayerDAO CreatePlayerDAO()
    {
        return new LocalPlayerDAOImpl();
    }
}
