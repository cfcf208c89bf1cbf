/*
 * Runs the in-game HUD and the end-of-game flow. Start resets labels, panels and counters
 * according to the level kind, and Messenger events keep the skill-count labels current. The three
 * skill buttons share one pattern: return while masked, start a cash purchase and pause when the
 * count is zero, and otherwise start a 10-second cooldown, decrement the count, report the use
 * through skillProcessor and trigger the effect. Pause and game-end handlers call OpenMask, which
 * blocks skill and pause input until DisMask. EndGameSync runs the end-game request on processor
 * and stores the reply in endGameResponse, which CheckIfOverFriend and the result accessors read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class InGameUI : Singleton<InGameUI>
{
    /// <summary>
    /// Played forward by OnPauseButton and backward by OnContinue.
    /// </summary>
    public TweenPosition pauseTween;

    public UILabel myWaveText;
    public UILabel myScoreText;
    public UILabel frozenText;
    public UILabel colorText;
    public UILabel bombText;
    public UILabel friendText;
    public UILabel friendNameText;
    public UILabel missionText;
    /// <summary>
    /// Mission slots, shown on normal levels and hidden at Start on every other kind; SetMissionNum
    /// chooses how many are visible and ShowMissions fills them.
    /// </summary>
    public MissionShower[] missionShowers;
    public UILabel timeText;


    public GameObject overFriendObj;
    public GameObject pauseBtnObj;

    /// <summary>
    /// Cooldown widgets; each skill button checks IsCD before use and starts a 10-second cooldown
    /// with OnCd(10).
    /// </summary>
    public SkillCd frozenCD;
    public SkillCd colorCD;
    public SkillCd bombCD;

    /// <summary>
    /// Opened by OpenMask and closed by DisMask, so it follows the masked flag.
    /// </summary>
    public ShieldButton sb;
    public SkillShower skillShower;

    public UISlider timeProgressBar;
    public UISlider scoreProgressBar;

    public TweenPosition niceTween;

    public LostPanel lostPanel;
    public TutorialPanel tutorialPanel;
    public ReLifePanel reLifePanel;
    public OverFriendPanel overFriendPanel;
    public BallShower ballShower;
    public TalkingPanel talkingPanel;
    public HandMover inGameHand;
    public LevelUpPanel levelUpPanel;

    public Dialog dialog;
    public Load load;
    public UITexture headImgTexture;

    /// <summary>
    /// Cleared in Start.
    /// </summary>
    public Dictionary<int, int> itemDict = new Dictionary<int, int>();
    /// <summary>
    /// Carries the end-game request and is advanced every frame from Update; skillProcessor is
    /// started with StartTread and is not advanced here.
    /// </summary>
    NetThreadProcessor processor = new NetThreadProcessor();
    NetThreadProcessor skillProcessor = new NetThreadProcessor();

    /// <summary>
    /// When true, ShowFriend(true) leaves the friend banner off-screen.
    /// </summary>
    private bool isBest = false;
    /// <summary>
    /// Records which position ShowFriend last sent the banner to, so that ShowFriend only animates
    /// on a change; it starts true.
    /// </summary>
    private bool isFriendShow = true;
    /// <summary>
    /// While true, the skill buttons and the pause button return at once.
    /// </summary>
    private bool masked = false;

    /// <summary>
    /// The banner's on-screen position, captured in Start for endless levels only; the hidden
    /// position is this point plus 300 on x.
    /// </summary>
    private Vector3 oriFriendPos;
    /// <summary>
    /// Panels are hidden by moving them here, sometimes together with deactivating them.
    /// </summary>
    private Vector3 disapearPos = new Vector3(1000, 1000, 0);
    private int friendScore;
    private string friendName;
    /// <summary>
    /// Set while the banner slides out and back for a new friend; during that time a further
    /// ShowFriend call writes the labels directly.
    /// </summary>
    private bool isFriendPlaying = false;
    /// <summary>
    /// Bomb count used only on tutorial levels in place of the inventory count, reset to 2 by
    /// Start.
    /// </summary>
    private int numBomb = 2;
    /// <summary>
    /// Set true by OnRestartButton and false by OnOverButton; OnMenuButton uses it to pick the
    /// scene module it opens.
    /// </summary>
    private bool isRestart = false;

    /// <summary>
    /// Null until the end-game request returns; the accessors below then fall back to 0 or false.
    /// </summary>
    private ResponseMsgProto.ResponseEndGameCmd endGameResponse;

    /// <summary>
    /// Hides the base Instance and adds a public setter that writes straight to the inherited
    /// mInstance field.
    /// </summary>
    public static new InGameUI Instance
    {
        get
        {
            return mInstance;
        }
        set
        {
            mInstance = value;
        }
    }

    /// <summary>
    /// Time.timeScale is global in Unity and persists across scene loads, so it is reset to 1
    /// before the HUD is set up.
    /// </summary>
    void Start()
    {
        Time.timeScale = 1;
        myScoreText.text = "0";
        myWaveText.text = "波次:0";

        // Normal levels show missions and hide the wave label; the other level kinds hide the
        // mission slots instead.
        if (LevelMgr.Instance.IsNormalLevel())
        {
            myWaveText.gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < missionShowers.Length; ++i)
            {
                missionShowers[i].gameObject.SetActive(false);
            }
        }


        timeProgressBar.value = 1;
        numBomb = 2;
        masked = false;
        isBest = false;

        RefreshText();
        itemDict.Clear();


        lostPanel.gameObject.SetActive(false);
        tutorialPanel.gameObject.SetActive(false);
        reLifePanel.gameObject.SetActive(false);
        overFriendPanel.gameObject.SetActive(false);
        ballShower.gameObject.SetActive(false);
        levelUpPanel.gameObject.SetActive(false);

        // On endless levels the banner's placed position is saved before it is shifted 300 units
        // right to start hidden; reversing these two steps would save the hidden position as the
        // on-screen one.
        if (LevelMgr.Instance.IsEndlessLevel())
        {
            overFriendObj.SetActive(true);
            oriFriendPos = overFriendObj.transform.localPosition;
            overFriendObj.transform.localPosition = oriFriendPos + Vector3.right * 300;
        }
        else
        {
            overFriendObj.SetActive(false);
        }

        if (LevelMgr.Instance.IsTutorialLevel())
        {
            pauseBtnObj.SetActive(false);
        }
        else
        {
            pauseBtnObj.SetActive(true);
        }


        // The same names and handlers are removed in OnDestroy, so a reloaded scene does not leave
        // handlers bound to a destroyed instance.
        Messenger.AddListener("PurchaseSuccess", OnPurchaseSuccess);
        Messenger.AddListener("PurchaseFailed", OnPurchaseFailed);
        Messenger.AddListener("RefreshText", RefreshText);
    }

    /// <summary>
    /// num must be between 0 and missionShowers.Length, because both loops index the array
    /// directly; for example, with 3 slots and num 2, slots 0 and 1 are shown and slot 2 is hidden.
    /// </summary>
    public void SetMissionNum(int num)
    {
        for (int i = 0; i < num; ++i)
        {
            missionShowers[i].gameObject.SetActive(true);
        }
        for (int i = num; i < missionShowers.Length; ++i)
        {
            missionShowers[i].gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("PurchaseSuccess", OnPurchaseSuccess);
        Messenger.RemoveListener("PurchaseFailed", OnPurchaseFailed);
        Messenger.RemoveListener("RefreshText", RefreshText);
    }

    /// <summary>
    /// After a successful purchase, reLifePanel is set up again with true and the loading overlay
    /// is closed.
    /// </summary>
    private void OnPurchaseSuccess()
    {
        reLifePanel.SetUp(true);
        load.Close();
        Debug.Log("OnPurchaseSuccess<<Close");
    }

    private void OnPurchaseFailed()
    {
        load.Close();
        reLifePanel.OnBack();
        Debug.Log("OnPurchaseFailed<<Close");
    }

    public void ShowMissionText(string _text)
    {
        missionText.gameObject.SetActive(true);
        missionText.text = _text;
    }

    /// <summary>
    /// Empty lists or lists of unequal length change nothing; entries beyond the number of slots
    /// are dropped, so 4 entries and 3 slots fill only the first 3.
    /// </summary>
    public void ShowMissions(List<string> sprs, List<string> texts)
    {
        if (sprs.Count < 1 || sprs.Count != texts.Count)
        {
            return;
        }

        for (int i = 0; i < sprs.Count && i < missionShowers.Length; ++i)
        {
            missionShowers[i].SetUp(sprs[i], texts[i]);
        }
    }

    public void ShowHandAt(Vector3 _pos)
    {
        inGameHand.gameObject.SetActive(true);
        inGameHand.SetPos(_pos);
    }
    public void DisHand()
    {
        inGameHand.gameObject.SetActive(false);
    }

    public void ShowTalkAt(Vector3 _pos, string _text, bool isLocal = true)
    {
        talkingPanel.ShowTalkAt(_pos, _text, isLocal);
    }

    public void ShowPicWithText(int _picIndex, string _text)
    {
        talkingPanel.ShowPicWithText(_picIndex, _text);
    }

    public void OpenMask()
    {
        masked = true;
        sb.OpenShieldButton();
    }

    void OnClick()
    {

    }

    void Update()
    {
        // Hotkeys that only work in test mode: w forces a loss, v shows the end score, and s adds
        // 10000 points.
        if (Player.Instance.testMode)
        {
            if (Input.GetKeyDown("w"))
            {
                MonsterListMgr.Instance.OnGameLost(true);
            }
            if (Input.GetKeyDown("v"))
            {
                MonsterListMgr.Instance.ShowEndScore();
            }


            if (Input.GetKeyDown("s"))
            {
                ScoreMgr.Instance.AddScore(10000);
            }
        }

        // In Unity, Escape also receives the Android back button; OnPauseButton ignores it while
        // masked.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnPauseButton();
        }


        processor.Process();
    }

    public void SetBest(bool _best)
    {
        isBest = _best;
    }

    /// <summary>
    /// Slides the banner linearly over 0.3 s between oriFriendPos and 300 units to its right, and
    /// only when the requested state differs from isFriendShow; showing is also refused while
    /// isBest is set.
    /// </summary>
    public void ShowFriend(bool _isShow)
    {
        if (_isShow && !isFriendShow && !isBest)
        {
            isFriendShow = true;
            iTween.MoveTo(overFriendObj.gameObject,
                iTween.Hash("position", oriFriendPos,
                "islocal", true,
                "easetype", iTween.EaseType.linear,
                "time", 0.3f));
        }
        else if (!_isShow && isFriendShow)
        {
            isFriendShow = false;
            iTween.MoveTo(overFriendObj.gameObject,
            iTween.Hash("position", oriFriendPos + Vector3.right * 300,
            "islocal", true,
            "easetype", iTween.EaseType.linear,
            "time", 0.3f));
        }
    }

    /// <summary>
    /// Slides the banner out; when the move ends, iTween sends OnPlayFriendComplete to this
    /// gameObject by name, so renaming that method stops the banner from returning.
    /// </summary>
    private void PlayFriend()
    {
        iTween.MoveTo(overFriendObj.gameObject,
    iTween.Hash("position", oriFriendPos + Vector3.right * 300,
    "islocal", true,
    "easetype", iTween.EaseType.linear,
    "time", 0.3f,
    "oncomplete", "OnPlayFriendComplete",
    "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Writes the stored score and name while the banner is off-screen, then slides it back and
    /// clears isFriendPlaying so the next new friend can animate.
    /// </summary>
    private void OnPlayFriendComplete()
    {
        if (ScoreMgr.Instance.GetScore() >= friendScore)
        {
            friendText.text = friendScore.ToString();
        }
        else
        {

            friendText.text = friendScore.ToString();
        }
        friendNameText.text = friendName;

        iTween.MoveTo(overFriendObj.gameObject,
            iTween.Hash("position", oriFriendPos,
            "islocal", true,
            "easetype", iTween.EaseType.linear,
            "time", 0.3f));
        isFriendPlaying = false;
    }


    /// <summary>
    /// A name that differs from the displayed one, with no animation running, triggers the
    /// slide-out and slide-in swap and loads the head image from persistentDataPath/playerId;
    /// otherwise the labels are written at once.
    /// </summary>
    public void ShowFriend(int score, string name, string playerId)
    {

        if (name != friendNameText.text && !isFriendPlaying)
        {
            isFriendPlaying = true;
            friendName = name;
            friendScore = score;
            PlayFriend();
            LoadImgs.LoadPersistentDataPathImg("head", Application.persistentDataPath + "/" + playerId, headImgTexture);
        }
        else
        {
            if (ScoreMgr.Instance.GetScore() >= score)
            {
                friendText.text = score.ToString();
            }
            else
            {
                friendText.text = score.ToString();
            }
            friendNameText.text = name;
        }
    }

    public void PlayReady()
    {

    }

    /// <summary>
    /// The tween reverses through Invoke after 0.8 s; Invoke runs on scaled time, so while
    /// timeScale is 0 the reversal waits.
    /// </summary>
    public void PlayNice()
    {
        niceTween.Play();
        Invoke("StopGo", 0.8f);
    }

    void StopGo()
    {
        niceTween.Play(false);
    }

    public void DisMask()
    {
        masked = false;
        sb.CloseShieldButton();
    }


    public void UpdateTimeProg(float prog)
    {
        timeProgressBar.value = prog;
    }

    public void RefreshTimeText(String _time)
    {
        if (timeText != null)
        {
            timeText.text = _time;
        }
    }

    public float GetTimeProg()
    {
        return timeProgressBar.value;
    }

    /// <summary>
    /// When timeText exists, the bar is always hidden and only the text follows _hide; for example,
    /// _hide false gives the bar off and the text on. Without timeText the bar follows _hide.
    /// </summary>
    public void HideTimePorg(bool _hide)
    {
        timeProgressBar.gameObject.SetActive(!_hide);
        if (timeText != null)
        {
            timeProgressBar.gameObject.SetActive(false);
            timeText.gameObject.SetActive(!_hide);
        }
    }

    public void UseSkillTutorial()
    {
        skillShower.OnTutorialUse();
    }

    public void UpdateSkillProg(float prog)
    {
        skillShower.SetShow(prog);
    }

    public void SetSkill(Skill _skill)
    {
        skillShower.SetSkill(_skill);
    }

    public void UpdateScore(int score)
    {
        myScoreText.text = score.ToString();
    }

    public void UpdateWave(int wave)
    {
        myWaveText.text = "波次:" + wave.ToString();
    }

    /// <summary>
    /// On tutorial levels the bomb label shows the local numBomb rather than the player's inventory
    /// count.
    /// </summary>
    public void RefreshText()
    {
        frozenText.text = Player.Instance.GetGameSkillNum(Skill.FROZEN).ToString();
        colorText.text = Player.Instance.GetGameSkillNum(Skill.AJUST).ToString();
        if (LevelMgr.Instance.IsTutorialLevel())
        {
            bombText.text = numBomb.ToString();
        }
        else
        {
            bombText.text = Player.Instance.GetGameSkillNum(Skill.BOMB).ToString();
        }
    }

    /// <summary>
    /// OnButtonPressed runs after the mask check but before the count check. A count of zero starts
    /// a cash purchase of goods 52 and pauses, or in test mode buys it directly and broadcasts
    /// RefreshText. A positive count with no cooldown running spends one item, reports it, and
    /// recolours the birds.
    /// </summary>
    public void BallAjust()
    {
        if (masked)
        {
            return;
        }

        ShootPoint.Instance.OnButtonPressed();

        Debug.Log("zuma: " + Player.Instance.GetGameSkillNum(Skill.AJUST));
        if (Player.Instance.GetGameSkillNum(Skill.AJUST) == 0)
        {

            Goods goods = ResourcesMgr.Instance.GetGoods(52);
            if (!Player.Instance.testMode)
            {
                AndroidPurchaseController.Instance.PurchaseUseCash(goods, null);
                OnPauseButton();
            }
            else
            {
                Player.Instance.GetPlayerDao().BuyGoods(Player.Instance, goods);
                Messenger.Broadcast("RefreshText");
            }
        }
        else if (Player.Instance.GetGameSkillNum(Skill.AJUST) > 0)
        {
            if (!colorCD.IsCD())
            {
                colorCD.OnCd(10);
                Player.Instance.AddGameSkill(Skill.AJUST, -1);
                colorText.text = Player.Instance.GetGameSkillNum(Skill.AJUST).ToString();
                CastSkillSync(Skill.AJUST);
                MonsterListMgr.Instance.OnAjustBird();
            }
        }
    }

    /// <summary>
    /// The inventory count is checked first, so a count of zero starts a purchase even on a
    /// tutorial level. The tutorial branch spends numBomb without reporting to the server and
    /// broadcasts StepAdd only while bombs remain: going from 2 to 1 broadcasts, going from 1 to 0
    /// does not. Outside the tutorial a bomb is also refused while MonsterListMgr.IsSpeedUp is set.
    /// </summary>
    public void SectorErasure()
    {
        if (masked)
        {
            return;
        }

        ShootPoint.Instance.OnButtonPressed();

        Debug.Log("zuma: " + Player.Instance.GetGameSkillNum(Skill.BOMB));
        if (Player.Instance.GetGameSkillNum(Skill.BOMB) == 0)
        {
            Goods goods = ResourcesMgr.Instance.GetGoods(53);
            if (!Player.Instance.testMode)
            {
                AndroidPurchaseController.Instance.PurchaseUseCash(goods, null);
                OnPauseButton();
            }
            else
            {
                Player.Instance.GetPlayerDao().BuyGoods(Player.Instance, goods);
                Messenger.Broadcast("RefreshText");
            }
        }
        else if (LevelMgr.Instance.IsTutorialLevel() && !bombCD.IsCD() && numBomb > 0)
        {
            bombCD.OnCd(10);
            numBomb--;
            bombText.text = numBomb.ToString();
            MonsterListMgr.Instance.DisFrozen();
            if (numBomb > 0)
            {
                Messenger.Broadcast("StepAdd");
            }
            ShootPoint.Instance.OnFireBlast();
        }
        else if (Player.Instance.GetGameSkillNum(Skill.BOMB) > 0 && !bombCD.IsCD() && !MonsterListMgr.Instance.IsSpeedUp)
        {
            bombCD.OnCd(10);

            Player.Instance.AddGameSkill(Skill.BOMB, -1);

            CastSkillSync(Skill.BOMB);

            bombText.text = Player.Instance.GetGameSkillNum(Skill.BOMB).ToString();
            ShootPoint.Instance.OnFireBlast();
        }
    }


    /// <summary>
    /// Follows BallAjust's pattern for the freeze skill, with goods 51, then calls
    /// MonsterListMgr.OnFrozen.
    /// </summary>
    public void Frozen()
    {
        if (masked)
        {
            return;
        }

        ShootPoint.Instance.OnButtonPressed();
        Debug.Log("zuma: " + Player.Instance.GetGameSkillNum(Skill.BOMB));
        if (Player.Instance.GetGameSkillNum(Skill.FROZEN) == 0)
        {
            Goods goods = ResourcesMgr.Instance.GetGoods(51);
            if (!Player.Instance.testMode)
            {
                AndroidPurchaseController.Instance.PurchaseUseCash(goods, null);
                OnPauseButton();
            }
            else
            {
                Player.Instance.GetPlayerDao().BuyGoods(Player.Instance, goods);
                Messenger.Broadcast("RefreshText");
            }
        }
        else if (Player.Instance.GetGameSkillNum(Skill.FROZEN) > 0)
        {
            if (!frozenCD.IsCD())
            {
                frozenCD.OnCd(10);
                Player.Instance.AddGameSkill(Skill.FROZEN, -1);
                CastSkillSync(Skill.FROZEN);
                frozenText.text = Player.Instance.GetGameSkillNum(Skill.FROZEN).ToString();
                MonsterListMgr.Instance.OnFrozen();
            }
        }
    }

    /// <summary>
    /// Ignored while masked. Otherwise it stops time, raises the mask so the skill buttons are
    /// blocked, and saves player data; OnContinue undoes the first two steps.
    /// </summary>
    public void OnPauseButton()
    {
        if (masked)
        {
            return;
        }
        Time.timeScale = 0;
        pauseTween.Play(true);
        OpenMask();
        Player.Instance.SaveData();
        ShootPoint.Instance.OnButtonPressed();

    }

    /// <summary>
    /// OnButtonPressed runs before the mask and CanSkill checks, so it is called even when the
    /// skill is refused.
    /// </summary>
    public void OnSkillButton()
    {
        ShootPoint.Instance.OnButtonPressed();
        if (masked || !ShootPoint.Instance.CanSkill())
        {
            return;
        }

        ShootPoint.Instance.CastMySkill();
    }


    public void OnContinue()
    {
        Time.timeScale = 1;
        pauseTween.Play(false);
        DisMask();
    }

    /// <summary>
    /// Both this and OnOverButton open the level-up panel through lostPanel; only isRestart
    /// differs, and it later decides where OnMenuButton goes.
    /// </summary>
    public void OnRestartButton()
    {
        isRestart = true;
        lostPanel.ShowLevelUpPanel();
        ShootPoint.Instance.OnButtonPressed();
    }


    public void UpgradeCannonButton()
    {
        MainSceneScript.OpenStartModule(Module.CannonModule, FightMode.SOLO);
        LevelMgr.Instance.LoadLevelByLoading("MainScene");
    }

    /// <summary>
    /// Called when the level-up panel closes. If the reply lists any friend scores, the first entry
    /// opens the over-friend panel; otherwise it falls through to OnMenuButton.
    /// </summary>
    public void CheckIfOverFriend()
    {
        if (endGameResponse != null && endGameResponse.player_friend_score_msgs.Count > 0)
        {
            OnOverFriends(endGameResponse.player_friend_score_msgs[0]);
            ShootPoint.Instance.OnButtonPressed();
            return;
        }
        else
        {
            OnMenuButton();
            return;
        }
    }

    public int GetAddedExp()
    {
        if (endGameResponse != null)
        {
            return endGameResponse.add_exp;
        }
        return 0;
    }

    public bool CheckIsHistoryHighest()
    {
        if (endGameResponse != null)
        { return endGameResponse.is_historymaxscore; }
        return false;
    }

    public bool CheckIsWeekHighest()
    {
        if (endGameResponse != null)
        { return endGameResponse.is_weekmaxscore; }
        return false;
    }

    public void OnOverButton()
    {
        isRestart = false;
        lostPanel.ShowLevelUpPanel();

        ShootPoint.Instance.OnButtonPressed();
    }

    public void OnRestartLevelButton()
    {
        LevelMgr.Instance.RestartLevel();
        ShootPoint.Instance.OnButtonPressed();
    }

    /// <summary>
    /// Sets the game state to PAUSE, then picks the start module before loading MainScene. With
    /// restart, endless levels go to PreparedModule and other levels go to LevelChooseModule opened
    /// at the current level. Without restart, normal levels go to LevelChooseModule with
    /// LevelToOpen -1 and every other level kind goes to MainModule.
    /// </summary>
    public void OnMenuButton()
    {
        GameStateController.Instance.SetState(GameState.PAUSE);
        if (isRestart)
        {


            if (LevelMgr.Instance.IsEndlessLevel())
            {
                MainSceneScript.OpenStartModule(Module.PreparedModule, FightMode.SOLO);
                LevelMgr.Instance.LoadLevelByLoading("MainScene");
            }
            else
            {
                LevelChooseController.LevelToOpen = LevelMgr.Instance.GetCurLevel();
                MainSceneScript.OpenStartModule(Module.LevelChooseModule, FightMode.SOLO);
                LevelMgr.Instance.LoadLevelByLoading("MainScene");
            }
        }
        else
        {
            if (LevelMgr.Instance.IsNormalLevel())
            {
                LevelChooseController.LevelToOpen = -1;
                MainSceneScript.OpenStartModule(Module.LevelChooseModule, FightMode.SOLO);
                LevelMgr.Instance.LoadLevelByLoading("MainScene");
            }
            else
            {
                MainSceneScript.OpenStartModule(Module.MainModule, FightMode.SOLO);
                LevelMgr.Instance.LoadLevelByLoading("MainScene");
            }
        }
        ShootPoint.Instance.OnButtonPressed();
    }

    /// <summary>
    /// The lost and relife panels are moved off-screen but left active, and the over-friend panel
    /// is centred.
    /// </summary>
    public void OnOverFriends(PlayerProto.PlayerFriendScoreMsg pfm)
    {
        lostPanel.transform.localPosition = disapearPos;
        reLifePanel.transform.localPosition = disapearPos;
        overFriendPanel.gameObject.SetActive(true);
        overFriendPanel.SetUp(pfm.name, pfm.score, pfm.rank, pfm.player_id);
        overFriendPanel.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Endless gold grows by 20 per wave in each block of 12 waves, less 240 per completed block.
    /// For example, wave 25 gives 3*20*25 − 2*240 = 1020, then both gold multipliers apply. Normal
    /// levels replace this with level*40 when the level is above MaxStageId, and with 0 otherwise.
    /// </summary>
    int CalcGold()
    {
        int gold = 0;
        int waveIndex = MonsterCreator.Instance.GetWaveIndex();
        gold = (int)((((waveIndex / 12 + 1) * 20 * waveIndex - waveIndex / 12 * 240)) * (1 + Player.Instance.GetSkillAdd(Skill.GOLDPOWER)) * (1 + PlayerTool.GetBuffDelta(Skill.GOLDPOWER)));

        if (LevelMgr.Instance.IsNormalLevel())
        {
            if (LevelMgr.Instance.GetCurLevel() > Player.Instance.MaxStageId)
            {
                gold = LevelMgr.Instance.GetCurLevel() * 40;
            }
            else
            {
                gold = 0;
            }
        }

        return gold;
    }

    public void ShowDialog(string _text, Dialog.OKProcess oprocess, Dialog.CancelProcess cprocess)
    {
        dialog.Open(_text, oprocess, cprocess);
    }

    /// <summary>
    /// Chooses the Diamond goods with the smallest Amount among those with at least 20; for
    /// example, amounts 10, 60 and 30 pick 30, and on a tie the first one found is kept. If nothing
    /// qualifies, null is passed to the purchase.
    /// </summary>
    public void BuyDiamand()
    {
        Goods goods = null;
        foreach (var good in ResourcesMgr.Instance.GoodsList)
        {
            if (good.ItemType == ItemType.Diamond && good.Amount >= 20)
            {
                if (goods == null)
                {
                    goods = good;
                }
                else
                {
                    if (goods.Amount > good.Amount)
                    {
                        goods = good;
                    }
                }
            }
        }
        AndroidPurchaseController.Instance.PurchaseUseCash(goods, load);
    }

    /// <summary>
    /// Only boss levels award local gold, at chapter*10. A loss reports chapter −1, stage 1 and
    /// star 1. The score, wave and player level and exp are read before the request starts, so
    /// lostPanel.Init receives the values from before the game.
    /// </summary>
    public void EndGameSync(bool isWin)
    {
        int gold = 0;
        if (LevelConfig.IsBossLevel())
        {
            gold = LevelMgr.Instance.CurChapter * 10;
        }

        int score = ScoreMgr.Instance.GetScore();
        int waveIndex = MonsterCreator.Instance.GetWaveIndex();


        processor.load = load;
        processor.dialog = dialog;



        int lastLevel = Player.Instance.Level;
        int lastExp = Player.Instance.Exp;

        int chapter = -1, stage = 1, star = 1;

        var _taskDic = ScoreMgr.Instance.GetTaskDic();
        reLifePanel.transform.localPosition = disapearPos;
        reLifePanel.gameObject.SetActive(false);
        if (isWin)
        {
            star = LevelConfig.Star;
            stage = LevelMgr.Instance.GetCurLevel();
            chapter = LevelMgr.Instance.CurChapter;
        }
        // When a reply exists its gold replaces the local amount; the dialog path always shows the
        // local gold.
        processor.succProcess = () =>
        {
            lostPanel.gameObject.SetActive(true);
            lostPanel.transform.localPosition = Vector3.zero;
            int showGold = gold;
            if (endGameResponse != null)
            {
                showGold = endGameResponse.gold;
            }
            lostPanel.Init(lastExp, lastLevel, score, showGold, .4f, isWin, 1);
        };


        // Sends an empty skill dictionary with the task data, stores the reply for the accessors
        // and CheckIfOverFriend, then calls PlayerTool.UseAllSkillItem.
        processor.threadProcess = () =>
        {
            endGameResponse = (ResponseMsgProto.ResponseEndGameCmd)Player.Instance.GetPlayerDao().EndGame(Player.Instance, Player.Instance.GameId,
                chapter, stage, star, score, gold, waveIndex, new Dictionary<Skill, int>(), _taskDic);
            PlayerTool.UseAllSkillItem();
        };

        processor.dialogProcess = () =>
        {
            lostPanel.gameObject.SetActive(true);
            lostPanel.transform.localPosition = Vector3.zero;

            lostPanel.Init(lastExp, lastLevel, score, gold, .4f, isWin, 1);
        };


        processor.OpenLoadAndStartThread(0);

    }

    /// <summary>
    /// Reuses the one skillProcessor and overwrites its callbacks on each call, then reports a
    /// single use of the item that matches _skill.
    /// </summary>
    public void CastSkillSync(Skill _skill)
    {
        skillProcessor.load = load;
        skillProcessor.dialog = dialog;
        skillProcessor.succProcess = () =>
        {

        };

        skillProcessor.threadProcess = () =>
        {
            Player.Instance.GetPlayerDao().UseItem(Player.Instance, PlayerTool.GetPlayerItemBySkill(_skill).ItemId, 1);
        };

        skillProcessor.StartTread();
    }



    private static NetThreadProcessor.SuccProcess dr;

    void EndGameTheard()
    {

    }

    public void OnGameWin()
    {
        OpenMask();
        ShootPoint.Instance.OnButtonPressed();
        EndGameSync(true);
    }

    /// <summary>
    /// Raises the mask and shows the relife panel with SetUp(false); OnReLife lowers the mask,
    /// hides the panel again and restores timeScale 1.
    /// </summary>
    public void OnGameLost()
    {
        OpenMask();
        reLifePanel.gameObject.SetActive(true);
        reLifePanel.transform.localPosition = Vector3.zero;
        reLifePanel.SetUp(false);
        ShootPoint.Instance.OnButtonPressed();
    }

    public void OnReLife()
    {
        DisMask();
        reLifePanel.transform.localPosition = disapearPos;
        reLifePanel.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Non-normal levels send the end-game request here, and on endless levels its callbacks are
    /// what show lostPanel. Every level except endless shows lostPanel at once through OnLost(1),
    /// and normal levels send no request on this path.
    /// </summary>
    public void OnGameOver()
    {
        if (!LevelMgr.Instance.IsNormalLevel())
        {
            EndGameSync(false);
        }

        ShootPoint.Instance.OnButtonPressed();
        if (!LevelMgr.Instance.IsEndlessLevel())
        {
            lostPanel.gameObject.SetActive(true);
            lostPanel.transform.localPosition = Vector3.zero;
            lostPanel.OnLost(1);
        }
    }

    public void ShowLevelUpPanel(int numDimand, int numGold, int numHealth, float addScore)
    {
        levelUpPanel.gameObject.SetActive(true);
        levelUpPanel.transform.localPosition = Vector3.zero;
        levelUpPanel.SetUp(numDimand, numGold, numHealth, addScore);
    }

    /// <summary>
    /// The panel is moved 2000 units up and deactivated before the over-friend check runs.
    /// </summary>
    public void DisLevelUpPanel()
    {
        levelUpPanel.transform.localPosition = Vector3.up * 2000;
        levelUpPanel.gameObject.SetActive(false);

        CheckIfOverFriend();
    }

    public void OnTutorialOver()
    {
        Time.timeScale = 1;
        tutorialPanel.gameObject.SetActive(true);
        tutorialPanel.transform.localPosition = Vector3.zero;
    }

    public void OnDetailButton()
    {
        lostPanel.transform.localPosition = disapearPos;
        lostPanel.gameObject.SetActive(false);
    }

    public void OnBackToLost()
    {
        lostPanel.gameObject.SetActive(true);
        lostPanel.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// A next level below 10 sends StartGame and loads that level; otherwise it returns to
    /// MainScene.
    /// </summary>
    public void OnNextButton()
    {
        if (LevelMgr.Instance.GetNextLevel() < 10)
        {
            Player.Instance.GetPlayerDao().StartGame(Player.Instance, LevelMgr.Instance.CurChapter, LevelMgr.Instance.GetNextLevel());
            LevelMgr.Instance.LoadNextLevel();
        }
        else
        {
            LevelMgr.Instance.LoadLevelByLoading("MainScene");
        }
        ShootPoint.Instance.OnButtonPressed();
    }

    /// <summary>
    /// The three colour buttons set ShootPoint kinds 3, 1 and 2 respectively.
    /// </summary>
    public void OnBlue()
    {
        ShootPoint.Instance.SetNowKind(3);
        ShootPoint.Instance.OnButtonPressed();
    }

    public void OnYellow()
    {
        ShootPoint.Instance.SetNowKind(1);
        ShootPoint.Instance.OnButtonPressed();
    }

    public void OnGreen()
    {
        ShootPoint.Instance.SetNowKind(2);
        ShootPoint.Instance.OnButtonPressed();
    }

    /// <summary>
    /// The friend banner is hidden while the ball shower is open, and OnDisBallShower asks for it
    /// back.
    /// </summary>
    public void OnBallShower(List<int> _list)
    {
        ShowFriend(false);
        ballShower.gameObject.SetActive(true);
        ballShower.SetUp(_list);
    }

    public void OnDisBallShower()
    {
        ShowFriend(true);
        ballShower.gameObject.SetActive(false);
    }

    public void AddBallShowerIndex()
    {
        ballShower.AddIndex();
    }
}
