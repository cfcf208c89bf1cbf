/*
 * Fills and drives the pre-level panel: SetUp shows earned stars, the level title, the stage
 * description and a skill button per stage item, and records the level and its chapter. OnStart
 * asks the player data layer to start the game, which spends stamina, and offers to buy more when
 * that fails. On success it animates a life icon to the play button and then loads the level
 * through LiveMoveOnComplete and a delayed Play. Enabling the panel hides two anchors, while
 * disabling it restores them and briefly blocks taps.
 */
using UnityEngine;
using System;

/// <summary>
/// Prepare panel.
/// 单个地图的物品详细介绍以及开始，退出游戏
/// </summary>
public class PreparePanel : MonoBehaviour 
{
	public UISprite[] stars;
	public UILabel  LevelText;
	public UILabel descriptionText;

	//player开始游戏时用到的物品，与清空menu里物品的道具不同
    public SkillButton[] skillButton;

 
	public LevelChooseModule myLevelChooseModule;
	public Dialog dialog;
	public Load load;

	public GameObject live;
	/// <summary>
	/// Set by SetUp and read by OnStart and Play; defaults to level 1.
	/// </summary>
	private int level=1;
	
    public Transform playButtonTransform;
	
	public ParticleSystem playParticle;
	
    public ShieldPlayButton shieldPlayButton;

    public LiveInfosScript liveInfos;
    public GameObject LBAnchor;
    public GameObject RDAnchor;

    public BuyLiveDialog buyLiveDialog;

    private NetThreadProcessor processor = new NetThreadProcessor();

    /// <summary>
    /// 初始化预开始面板,设置星级
    /// </summary>
    /// <param name="numLevel">地图级数.</param>
    /// <param name="numStars">星级.</param>
    public void  SetUp(int numLevel,int numStars=0)
	{
        //显示已获得的星级
        for (int i = 0; i < 3; i++)
        {
            // Only the first three star sprites are used; e.g. numStars 2 shows stars 0 and 1, and
            // any value above 3 still shows three.
            if (i < numStars)
            {
                stars[i].gameObject.SetActive(true);
            }
            else
            {
                stars[i].gameObject.SetActive(false);
            }
        }
		level=numLevel;

        LevelText.text = "第 " + level + " 关";

		// Eight levels per chapter: level 8 gives chapter 1, level 9 gives chapter 2.
		int curChapter=(level-1)/8+1;
		LevelMgr.Instance.CurChapter=curChapter;
		
		Stage stage=ResourcesMgr.Instance.GetStage(curChapter,level);
        // Description parts separated by '|' are shown on separate lines.
        string [] descriptions=stage.Description.Split('|');
        if (descriptions.Length > 1)
        {
            descriptionText.text = string.Join("\n", descriptions);
        }
        else
        {
		    descriptionText.text=stage.Description;
        }
		//关卡的物品列表
		System.Collections.Generic.List<StageGoods>  goodsStage=stage.GetGoodsList();
		
		for(int j=0;j<skillButton.GetLength(0);j++)
		{
			// Buttons beyond the stage's item count are reset to a locked image with their button
			// object hidden.
			if(j<goodsStage.Count)
			{
				Goods goods=ResourcesMgr.Instance.GetGoods(goodsStage[j].Id);
                PlayerItem playerItem = Player.Instance.GetPlayerItem(goods.ItemId);

                

                skillButton[j].SetUp(goods, playerItem, goods.Img, true);
			}
			else
			{
				skillButton[j].SetUp(null,null,"UnLock",false);
			}
		}
	}
	
	/// <summary>
	/// Raises the start event.
	/// </summary>
	public void OnStart()
	{
        Player player = Player.Instance;

        processor.dialog = dialog;
        processor.load = load;

        int curChapter = (level - 1) / 8 + 1;
		LevelMgr.Instance.CurChapter=curChapter;
		
		//开始就是消耗体力
        try
        {
            // A ResponseException here is treated as insufficient stamina and ends OnStart before
            // any animation starts.
            player.GetPlayerDao().StartGame(player, curChapter, level);
        }
        catch (ResponseException)
        {
            buyLiveDialog.Open("体力不足，你确定要补充满体力？");
            return;
        }

        liveInfos.Refresh();
        live.SetActive(true);
        shieldPlayButton.OpenButton();
		UISprite lastSprite=liveInfos.GetLastRedLive();
        // Without a red life sprite the move animation, and with it the Play chain, does not
        // start.
        if (lastSprite != null)
        {
            live.SetActive(true);
			live.transform.position=lastSprite.transform.position;

            iTween.MoveTo(live, iTween.Hash("position", playButtonTransform.position,
                                           "time", 1f,
                                           "easetype", iTween.EaseType.linear,"oncomplete", "LiveMoveOnComplete", "oncompletetarget", this.gameObject));
            
        }
    }

    private void LiveMoveOnComplete()
    {
        this.live.SetActive(false);
        this.playParticle.Play();
        //使用体力的声音
        SoundMgr.Instance.PlaySound("useLive",false);
        // Play runs half a second later, after the particle and the sound have started.
        this.Invoke("Play", 0.5f);
        
    }
	
	/// <summary>
	/// 开始的方法
	/// </summary>
	void Play()
	{
        LevelMgr.Instance.LoadLevelByLoading(level.ToString());
	}
	
	public void  OnBack()
	{
		this.gameObject.SetActive (false);
        LBAnchor.SetActive(true);
        RDAnchor.SetActive(true);
	}
	
	// Use this for initialization
	void Start () 
	{
        SoundMgr.Instance.LoadSound("useLive");
        shieldPlayButton.CloseButton();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

   

    void OnEnable()
    {
        LBAnchor.SetActive(false);
        RDAnchor.SetActive(false);
    }

    void OnDisable()
    {
        // Taps stay blocked until canTap runs 0.1 s later; LevelChooseController.OnTap ignores
        // taps in the meantime.
        Player.Instance.isCanTap = false;
        this.Invoke("canTap", 0.1f);
        LBAnchor.SetActive(true);
        RDAnchor.SetActive(true);
    }

    void canTap()
    {
        Player.Instance.isCanTap = true;
    }
}
