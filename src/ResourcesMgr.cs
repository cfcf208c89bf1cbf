using System.Collections.Generic;
using System.Xml;
using Vallatix.Definition;

/// <summary>
/// Loads the configuration lists through XmlUtil once, when first used, and answers lookups by id
/// (null when there is none). Stages are read from their files when asked for: "stage_endless"
/// for chapter -1 (endless mode), "stage_tutorial" for a negative stage (the tutorial) and
/// "stage_chapter_stage" otherwise, e.g. "stage_1_3". The server address comes from settings.xml.
/// </summary>
public class ResourcesMgr
{
	private static ResourcesMgr instance = new ResourcesMgr();

	private List<Cannon> cannonList = XmlUtil.LoadCannonList();
	private List<Item> itemList = XmlUtil.LoadItemList();
	private List<Goods> goodsList = XmlUtil.LoadGoodsList();
	private List<SpecialWave> specialWaveList = XmlUtil.LoadSpecialWaveList();
	private List<Task> taskList = XmlUtil.LoadTaskList();
	private List<DailyReward> dailyRewardList = XmlUtil.LoadDailyRewardList();
	private List<Level> levelList = XmlUtil.LoadLevelList();
	private List<SkillInfo> skillInfoList = XmlUtil.LoadSkillInfoList();
	private List<Notice> noticeList = XmlUtil.LoadNoticeList();
	private List<Error> errorList = XmlUtil.LoadErrorList();
	private List<ItemGift> itemGiftList = XmlUtil.LoadItemGiftList();
	private List<Chapter> chapterList = XmlUtil.LoadChapterList();
	private XmlElement settings = XmlUtil.LoadXmlFile("settings").DocumentElement;

	public static ResourcesMgr Instance
	{
		get { return instance; }
	}

	public List<Cannon> CannonList { get { return cannonList; } }
	public List<Item> ItemList { get { return itemList; } }
	public List<Goods> GoodsList { get { return goodsList; } }
	public List<SpecialWave> SpecialWaveList { get { return specialWaveList; } }
	public List<Task> TaskList { get { return taskList; } }
	public List<DailyReward> DailyRewardList { get { return dailyRewardList; } }
	public List<Notice> NoticeList { get { return noticeList; } }

	public bool TestMode { get { return false; } }
	public PublishPlatform PublishPlatform { get { return PublishPlatform.ANDROIDYYB; } }

	/// <summary>
	/// The login server's address.
	/// </summary>
	public string ServerIP { get { return settings.GetAttribute("server-ip"); } }
	public int ServerPort { get { return int.Parse(settings.GetAttribute("login-port")); } }

	public Cannon GetCannon(int id)
	{
		return cannonList.Find(c => c.Id == id);
	}

	public Chapter GetChapter(int id)
	{
		return chapterList.Find(c => c.Id == id);
	}

	public Goods GetGoods(int id)
	{
		return goodsList.Find(g => g.Id == id);
	}

	public Item GetItem(int id)
	{
		return itemList.Find(i => i.Id == id);
	}

	public ItemGift GetItemGiftById(int id)
	{
		return itemGiftList.Find(g => g.Id == id);
	}

	public ItemGift GetItemGiftByItemId(int itemId)
	{
		return itemGiftList.Find(g => g.ItemId == itemId);
	}

	public Level GetLevel(int id)
	{
		return levelList.Find(l => l.Id == id);
	}

	/// <summary>
	/// The exp needed to pass this player level.
	/// </summary>
	public int GetLevelExp(int level)
	{
		return GetLevel(level).Exp;
	}

	public Task GetTask(int id)
	{
		return taskList.Find(t => t.Id == id);
	}

	public Stage GetStage(int chapter, int stage)
	{
		// Endless is asked for as chapter -1 or as stage -1, the tutorial as stage -2.
		if (chapter < 0 || stage == -1)
		{
			return XmlUtil.LoadStageFile("stage_endless");
		}
		if (stage < 0)
		{
			return XmlUtil.LoadStageFile("stage_tutorial");
		}
		return XmlUtil.LoadStageFile("stage_" + chapter + "_" + stage);
	}

	/// <summary>
	/// The text of error.xml for this code, or defaultMsg when it has none.
	/// </summary>
	public string GetErrorMsg(int code, string defaultMsg)
	{
		Error error = errorList.Find(e => e.Id == code);
		return error == null ? defaultMsg : error.Description;
	}
}
