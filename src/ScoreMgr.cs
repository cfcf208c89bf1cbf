/*
 * Scores cleared balls with combos, drives skill bonus drops, keeps task counters and, in endless
 * levels, finds the next ranked score to chase. OnRemoved is the main entry: it updates numCombo,
 * calls OnComboed for effects, adds the score through AddScore and shows it with ShowScoreAt.
 * ResetCombo ends a chain and plays the rating effect. The score is held only in encoded form
 * behind MScore. After ShowEndScore, Update awards 300 points per 50 path steps until the path
 * ends, then calls GameEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayerProto;

public class ScoreMgr : SingletonDestroyable<ScoreMgr>
{
    /// <summary>
    /// Combo multiplier used in scoring. A non-electric clear adds to it before scoring, so the
    /// first clear of a chain already scores with 2.
    /// </summary>
    int numCombo = 1;
    string mScore;

    public Transform scorePrefab;
    Level myLevel;
    float cannonAdditionMult = 0.1f;
    /// <summary>
    /// When true, a combo depends on clearing within one second of lastClearTime rather than on
    /// consecutive shots; Start sets it false.
    /// </summary>
    bool isTimeCombo = false;
    bool isMySelfFirst = false;
    int curPage = 1;
    float lastClearTime = 0f;
    float skillProp = 8f;

    float baseSkillProb = 8f; // 基本的技能出现概率

    int moveCount = 0;

    NetThreadProcessor processor = new NetThreadProcessor();
    ResponseMsgProto.ResponseQueryOverScoreCmd overScorePage;
    bool fetching;

    int _pingJiaIndex = 0;

    int skillMoveCount = 10;
    List<int> skillList = new List<int>();

    public static ScoreMgr Instance
    {
        get { return mInstance; }
        set { mInstance = value; }
    }

    Dictionary<string, int> taskDic = new Dictionary<string, int>();
    public Dictionary<string, int> GetTaskDic()
    {
        return taskDic;
    }
    /// <summary>
    /// Accumulates counts per task name: a new name starts at the given amount, and later calls add
    /// to it.
    /// </summary>
    public void RecordTask(TaskEnum eTask, int amount)
    {
        string taskName = eTask.ToString();
        if (taskDic.ContainsKey(taskName))
        {
            taskDic[taskName] += amount;
        }
        else
        {
            taskDic.Add(taskName, amount);
        }
    }

    // Use this for initialization
    void Start ()
    {
        numCombo = 1;
        lastClearTime = 0f;
        MScore = 0;
        curPage = 1;
        cannonAdditionMult = 0.1f;

        startStep = -1f;
        curStep = -1f;
        numMult = 1;

        isTimeCombo = false;
        isMySelfFirst = false;

        baseSkillProb = 8f;
        skillProp = baseSkillProb;
        skillMoveCount = 20;
        // Until InitSkillProduction runs 0.2 s later, skillMoveCount is 20 and skillList is empty,
        // so CreateBonus drops nothing.
        Invoke("InitSkillProduction", 0.2f);

        //任务相关
        RecordTask(TaskEnum.special_stage_num, 0);
        // Recording zero creates these keys, so GetTaskDic lists them even when nothing is
        // counted.
        RecordTask(TaskEnum.boss_num, 0);
        RecordTask(TaskEnum.combo_num, 0);


        //连击球音效
        for (int index = 1; index <= 5; ++index)
        {
            // Loads clear1 to clear5 for combo clears and z1 to z5 for the ratings in PingJia;
            // only clear1 to clear4 get volumes here.
            SoundMgr.Instance.LoadSound("clear" + index);
            SoundMgr.Instance.LoadSound("z" + index);
        }
        SoundMgr.Instance.SetVol("clear1", 0.4f);
        SoundMgr.Instance.SetVol("clear2", 0.5f);
        SoundMgr.Instance.SetVol("clear3", 0.6f);
        SoundMgr.Instance.SetVol("clear4", 0.8f);

        myLevel = ResourcesMgr.Instance.GetLevel(Player.Instance.Level);

        if (LevelMgr.Instance.IsEndlessLevel())
        {
            GetOverScorePage();
        }
    }

    void InitSkillProduction()
    {
        skillMoveCount = MonsterCreator.Instance.GetCurWave().GetSkillAppearNum();
        skillList = UtilAlgorithm.GetCurStage().GetFreeSkillList();
        // A stage with no free skills still gets AUTOPATH, so CreateBonus always has something to
        // pick.
        if (skillList.Count < 1)
        {
            skillList.Add((int)Skill.AUTOPATH);
        }
    }

    void GetOverScorePage()
    {
        // One query at a time, and no page until it arrives: score changes meanwhile wait for it.
        if (fetching) return;
        fetching = true;
        overScorePage = null;
        processor.dialog = null;
        processor.load = null;
        processor.succProcess = 
            () => { GetAndDisplayFriend(); };
        processor.threadProcess = 
            () => 
        {
            // Runs in the processor's thread callback and fetches 20 entries of page curPage; the
            // success callback then calls GetAndDisplayFriend.
            try { overScorePage = (ResponseMsgProto.ResponseQueryOverScoreCmd)(Player.Instance.GetPlayerDao().QueryOverScore(Player.Instance, curPage, 20)); }
            finally { fetching = false; }
        };
        
        processor.StartTread();
    }

    /// <summary>
    /// Shows the first fetched score above the current one as the target to beat. With no such
    /// entry it moves to the next page and refetches. Once curPage passes total_page, it treats
    /// the player as top and shows either their stored best or the best marker. Example: with
    /// total_page 1 and no higher entry, curPage becomes 2 and the player is top.
    /// </summary>
    void GetAndDisplayFriend()
    {
        PlayerFriendScoreMsg friend = null;
        //第一次进来 得到的服务器的玩家排名数据为空
        if (overScorePage == null)
        {
            GetOverScorePage();
            return;
        }

        for (int index = 0; index < overScorePage.over_scores.Count; ++index )
        {
            if (overScorePage.over_scores[index].score > GetScore())
            {
                friend = overScorePage.over_scores[index];
                break;
            }
        }
        if (friend == null)
        {
            ++curPage;
            if (overScorePage.total_page < curPage)
            {
                isMySelfFirst = true;
                if (GetScore() < Player.Instance.Score)
                {
                    InGameUI.Instance.ShowFriend(Player.Instance.Score, Player.Instance.Name, Player.Instance.PlayerId);
                }
                else
                {
                    InGameUI.Instance.SetBest(true);
                    InGameUI.Instance.ShowFriend(false);
                }
                return;
            }
            GetOverScorePage();
        }
        else
        {
            InGameUI.Instance.ShowFriend(friend.score, friend.name, friend.player_id);
        }
    }

    public void ChangeBaseSkillProb(float _baseSkillProb)
    {
        baseSkillProb = _baseSkillProb;
    }

    public void AddScore(int delta)
    {
        MScore += delta;
        InGameUI.Instance.UpdateScore(GetScore());
        if (LevelMgr.Instance.IsEndlessLevel())
        {
            // Runs on every score change in endless levels and reuses the last fetched page, so
            // only a page miss triggers a new query.
            GetAndDisplayFriend();
        }

        if (LevelMgr.Instance.IsNormalLevel())
        {
            Messenger.Broadcast("ScoreAdded");
        }
    }

    void PingJia()
    {
        ExplosionMgr.Instance.MakePingJiaPar(Mathf.Clamp(_pingJiaIndex, 0, 4), Vector3.back * 4f);

        ExplosionMgr.Instance.MakeCoins(lastComboPos, 1, Mathf.Clamp(_pingJiaIndex + 1, 1, 5));
        ExplosionMgr.Instance.MakeCrystalPar(lastComboPos);

        SoundMgr.Instance.PlaySound("z" + (Mathf.Clamp(_pingJiaIndex, 0, 4) + 1), false);

    }

    public void ResetCombo()
    {
        // A chain of three or more gets a rating. Example: numCombo 5 gives index 2, rating effect
        // 2, coin argument 3 and sound z3; the index clamps at 4.
        if (numCombo > 2)
        {
            _pingJiaIndex = numCombo - 3;
            PingJia();
        }
        // In time combo mode the count survives here; instead, the one-second window in OnRemoved
        // resets it.
        if (!isTimeCombo)
        {
            numCombo = 1;
        }
    }

    Vector3 lastComboPos = Vector3.zero;
    bool OnComboed(Vector3 pos)
    {
        lastComboPos = pos;

        bool isAppend = false;
        // Cannons with CANCONTINUECLEAR add one step to this clear's combo, and OnRemoved takes it
        // back at its end.
        if (Player.Instance.GetCurCannonLevelInfo().GetSkillValueDic().ContainsKey((int)Skill.CANCONTINUECLEAR))
        {
            isAppend = true;
            numCombo++;
        }
        // The effect index starts at 0 for numCombo 2 and clamps at 5.
        int index = numCombo - 2;
        ExplosionMgr.Instance.MakeComboPar(Mathf.Clamp(index, 0, 5), pos);

        int waveIndex = MonsterCreator.Instance.GetWaveIndex();
        waveIndex = Mathf.Clamp(waveIndex, 0, 17);

        float backSpeed = 1f;
        if (backSpeed < 0.1f)
        {
            backSpeed = 0.1f;
        }

        if (numCombo > 1)
        {
            // In a bonus round the time bonus is 2 × (CONTINUETIME add + 1). Otherwise it is also
            // scaled by the wave's bonusTime, e.g. wave 7 gives 2 × 1.4 = 2.8 with no skill.
            if (GameStateController.Instance.GetGameState() == GameState.RINGRUN)
            {
                ExplosionMgr.Instance.MakeTimeAddPar(pos, 2f * (Player.Instance.GetSkillAdd(Skill.CONTINUETIME) + 1f) * backSpeed);
            }
            else
            {
                ExplosionMgr.Instance.MakeTimeAddPar(pos, 2f * bonusTime[waveIndex] * (Player.Instance.GetSkillAdd(Skill.CONTINUETIME) + 1f));
            }
        }

        return isAppend;
    }

    void CreateBonus(Vector3 pos)
    {
        // Each drop resets moveCount and rereads the wave's threshold, so the next drop needs that
        // many more clears.
        skillMoveCount = MonsterCreator.Instance.GetCurWave().GetSkillAppearNum();
        moveCount = 0;
        // Random.Range(0, 0) returns 0, and the empty check below returns before that index is
        // used.
        int skillIndex = Random.Range(0, skillList.Count);

        if (skillList.Count < 1)
        {
            return;
        }

        SkillBonusMgr.Instance.CreateBonusAt(pos, (Skill)skillList[skillIndex]);
    }

    /// <summary>
    /// Per-wave time multiplier that rises from 1 to 2 in steps of three waves; callers clamp the
    /// wave index to 0..17.
    /// </summary>
    float[] bonusTime = new float[18] { 1f, 1f, 1f, 1.2f, 1.2f, 1.2f, 1.4f, 1.4f, 1.4f, 1.6f, 1.6f, 1.6f, 1.8f, 1.8f, 1.8f, 2f, 2f, 2f };

    /// <summary>
    /// Handles one clear of ballCount balls at pos. clearList must hold at least one monster,
    /// because the score pops up at its first entry. isElc clears skip combo counting, the clear
    /// sound and bonus drops, and score five times as much.
    /// </summary>
    public void OnRemoved(int ballCount, Vector3 pos, List<Monster> clearList, bool isElc = false)
    {
        bool isAppendEffective = false;
        moveCount++;

        if (isTimeCombo)
        {
            // In time mode, a clear within one second of the last one extends the chain, and a
            // later one resets it to 1.
            if (Time.time - lastClearTime < 1f)
            {
                if (!isElc)
                {
                    numCombo++;
                    RecordTask(TaskEnum.combo_num, 1);
                    if (numCombo > 1)
                    {
                        isAppendEffective = OnComboed(pos);
                    }
                }
            }
            else
            {
                numCombo = 1;
            }
        }
        else
        {
            // In shot mode, OnComboed sees the count before this clear is added, and an isElc
            // clear breaks the chain.
            if (!isElc)
            {
                if (numCombo > 1)
                {
                	isAppendEffective = OnComboed(pos);
                }
                numCombo++;
                RecordTask(TaskEnum.combo_num, 1);
            }
            else
            {
                numCombo = 1;
            }
        }


        // A skill bonus drops once more than skillMoveCount clears have happened. It never drops
        // in bonus rounds, tutorial levels, sped-up lists or isElc clears.
        if (moveCount > skillMoveCount && GameStateController.Instance.GetGameState() != GameState.RINGRUN && !isElc && !LevelMgr.Instance.IsTutorialLevel() && !MonsterListMgr.Instance.IsSpeedUp)
        {
            CreateBonus(pos);
        }

        lastClearTime = Time.time;

        // Example: wave 2 and numCombo 4 give k = 60 × 4 × 2 = 480, so clearing 3 balls with no
        // additions scores 1440.
        float k = (30 + MonsterCreator.Instance.GetWaveIndex() * 15) * numCombo * Mathf.Sqrt(numCombo); //计分系数 = (30 + 当前波次*15) * X * 根号X  x 为连续消除的倍数
        if (isElc)
        {
            k = k * 5;
        }
        else
        {
            int soundIndex = numCombo > 5 ? 5 :  numCombo;
            SoundMgr.Instance.PlaySound("clear" + soundIndex);
        }
        // The level's ScoreAddition, the SCOREPOWER skill and its buff each multiply the score;
        // the int cast truncates toward zero.
        int score = (int)(ballCount * k * (1 + myLevel.ScoreAddition) * (Player.Instance.GetSkillAdd(Skill.SCOREPOWER) + 1f) * (1 + PlayerTool.GetBuffDelta(Skill.SCOREPOWER)));
        AddScore(score);
        int waveIndex = MonsterCreator.Instance.GetWaveIndex();
        waveIndex = Mathf.Clamp(waveIndex, 0, 17);

        // Time added per clear: with no skill, 10 balls in wave 7 give 10 × 0.05 × 1.4 = 0.7.
        ExplosionMgr.Instance.MakeTimeAddPar(pos, ballCount * 0.05f * bonusTime[waveIndex] * (Player.Instance.GetSkillAdd(Skill.CONTINUETIME) + 1f));
        if (GameStateController.Instance.GetGameState() == GameState.RINGRUN)
        {
            ExplosionMgr.Instance.MakeCoins(pos, 1, 0);
        }


        // numCombo / 5f is float division, so 5 balls at numCombo 5 add 5 × 0.2 × 2 / 3 ≈ 0.67.
        skillProp += (ballCount * 0.2f * (1 + numCombo / 5f)) / 3f;
        ShootPoint.Instance.AddSkillProg(ballCount * numCombo);
        ShowScoreAt(clearList[0].transform.position, score);
        
        VictoryController.Instance.OnScoreChanged(GetScore());
        VictoryController.Instance.OnComboChanged(numCombo);
        // Undoes the CANCONTINUECLEAR step so that it counts only for this clear.
        if (isAppendEffective)
            numCombo--;
    }

    public int GetScore()
    {
        return MScore;
    }

    /// <summary>
    /// Every read decodes and parses mScore, so it must be assigned before the first read (Start
    /// sets 0), and each AddScore goes through a full decode and encode.
    /// </summary>
    public int MScore
    {
        get{
            return int.Parse(Coder.Decoder(mScore));
        }
        set{
            mScore = Coder.Encoder(value.ToString());
        }
    }

    public void ShowScoreAt(Vector3 pos, int score)
    {
        ScoreShower scoreShower = 
            PoolManager.Pools["ScorePool"].Spawn(scorePrefab).GetComponent<ScoreShower>();

        scoreShower.SetUp(pos, score.ToString());
    }


    /// <summary>
    /// While startStep is at or above 0, the end-of-level tally runs; -1 stops it.
    /// </summary>
    float startStep = -1f;
    float curStep = -1f;
    int numMult = 1;

    /// <summary>
    /// Enters END and starts the tally from the given path step; Update does the rest.
    /// </summary>
    public void ShowEndScore(float _startStep)
    {
        GameStateController.Instance.ChangeToState(GameState.END);
        startStep = _startStep;
        curStep = _startStep;
        numMult = 1;
    }

    void GameEnd()
    {
        if (LevelMgr.Instance.IsNormalLevel())
        {
            // Any exception from ConditionStar listeners is swallowed, so OnGameWin still runs.
            try
            {
                Messenger.Broadcast("ConditionStar");
            }
            catch
            {
            }
        }
        MonsterListMgr.Instance.OnGameWin();
    }

    // Update is called once per frame
    void Update ()
    {
        // Pumps the network processor every frame, whether or not a query is pending.
        processor.Process();
        if (startStep >= 0f)
        {
            // Example: a stepSpeed of 2 gives 40 steps a second, so 300 points are awarded about
            // every 1.3 s.
            curStep += MonsterListMgr.Instance.stepSpeed * Time.deltaTime * 20f;
            if (curStep >= LevelMgr.Instance.GetPathLength(0))
            {
                Invoke("GameEnd", 1.0f);
                startStep = -1f;
            }
            else if (curStep - startStep > 50)
            {
                // startStep moves up to curStep, so each award needs another 50 steps.
                startStep = curStep;
                int points = numMult * 300;
                AddScore(points);
                ShowScoreAt(LevelMgr.Instance.GetPosByStep(curStep, 0), points);
            }
        }
    }
}
