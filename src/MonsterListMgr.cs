/*
 * Moves a chain of monsters along one or two paths and keeps them spaced apart. All of them are
 * held in myList, where index 0 is the front, with the largest step. Each frame, Update spawns
 * monsters when the rest flags and spacing allow. It then advances the rear monster of each path
 * and walks the list from back to front, so each monster stays at least disStep ahead of the one
 * behind it. Monsters pushed back below step 1 are parked off-screen in removedList or
 * removedList2, and AddMonster reuses them before asking MonsterCreator for new ones. A monster
 * past 99 percent of its path costs health, which can lead to OnGameLost, OnGameLostDelay and then
 * OnGameOver or OnGameWin; these clear the lists and end the game state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class MonsterListMgr : Singleton<MonsterListMgr>
{

    /// <summary>
    /// OnBallIn reaches OnGameLost through this property, so replacing the instance through the
    /// setter redirects that call.
    /// </summary>
    public static MonsterListMgr Instance
    {
        get { return MonsterListMgr.mInstance; }  //mInstance就是在Singleton而来
        set { MonsterListMgr.mInstance = value; }                   //mInstance是一个指向Singleton的static field
    }

    public Monster monsterPrefab;
    public BirdAjuster myAjuster;
    private int monsterCount;
    private int maxMonsterCount = 35;
    /// <summary>
    /// curWaveCount holds the element count of the current wave, and waveNum counts spawns since
    /// the last wave boundary; AddMonster resets waveNum once it exceeds curWaveCount.
    /// </summary>
    private int curWaveCount;
    private int waveNum;

    /// <summary>
    /// lostHealth counts monsters that reached the end of their path while the state was RUN;
    /// OnBallIn compares it with the level's health limit.
    /// </summary>
    private int lostHealth;
    /// <summary>
    /// ReLifeTime counts the revives granted by OnGameLostDelay.
    /// </summary>
    public int ReLifeTime;
   

	/// <summary>
	/// While this is true, slowRate is 0 in Update, so the forward step of the whole chain is zero.
	/// It also stops the RINGRUN rate of 0.1 from being applied.
	/// </summary>
	private bool frozen;

    private float age = 50;

    /// <summary>
    /// Start overwrites this with 100 whatever the inspector holds, and MultStepSpeed sets it from
    /// that base.
    /// </summary>
    public float stepSpeed = 160;
    /// <summary>
    /// This is a squared world distance: 2500 means 50 units. When doubled in AddMonster it means
    /// about 70.7 units between the two rearmost monsters.
    /// </summary>
    private float disSqr = 2500;

    /// <summary>
    /// The list is ordered front to rear, so myList[0] is the one checked for reaching the path end
    /// and myList[Count-1] is the newest, rearmost entry.
    /// </summary>
    private List<Monster> myList = new List<Monster>();
    private List<Monster> clearList = new List<Monster>();
    /// <summary>
    /// Only attractingList[0] is driven backward by the "attrack" controller; the later entries are
    /// snapped to stay within disStep of their predecessor.
    /// </summary>
    private List<Monster> attractingList = new List<Monster>();
    /// <summary>
    /// A snapshot of myList taken by OnBack. While it is non-empty, CanAddMonster blocks spawning
    /// and Update drives the chain backward.
    /// </summary>
    private List<Monster> backingList = new List<Monster>();
    /// <summary>
    /// Holds every spawned monster of kind 0. Each frame they receive their own forward step, in
    /// addition to the spacing pushes.
    /// </summary>
    private List<Monster> pushList = new List<Monster>();


    public List<BadTower> btList = new List<BadTower>();

    private List<Monster> removedList = new List<Monster>();//减过去弹珠的回收列表
    /// <summary>
    /// The path-1 counterpart of removedList, filled when a path-1 monster is parked and drained by
    /// AddMonster(1).
    /// </summary>
    private List<Monster> removedList2 = new List<Monster>();


    private SpeedControllerMgr SCMgr;

    /// <summary>
    /// The minimum step gap between neighbours in the chain. It is also the cap on the one-step
    /// increments used when spacing a monster from a pushing one.
    /// </summary>
    public static float disStep = 50;

    /// <summary>
    /// The flag is indexed by path id; true makes CanAddMonster refuse that path until RestDone
    /// clears it.
    /// </summary>
    private bool[] waveRest = new bool[2] { false, false }; //波间的休息


    void Start()
    {
        monsterCount = 0;
        numAttrackt = 0;
        // This resets the speed to the base of 100 before the debug multiplier is applied; for
        // example, LevelDebuger.Speed 2 gives 200. A later MultStepSpeed call recomputes from 100
        // and drops that multiplier.
        stepSpeed = 100;
        lostHealth = 0;
        ReLifeTime = 0;
        if (LevelDebuger.UseDebuger) stepSpeed *= LevelDebuger.Speed;
        LevelMgr.Instance.LoadPathFile();
        SoundMgr.Instance.LoadSound("back");
        SoundMgr.Instance.LoadSound("calcMusic");
        SoundMgr.Instance.LoadSound("bomb");
        SoundMgr.Instance.LoadMusic("m1");
        SoundMgr.Instance.PlaySound("m1", true);
        SoundMgr.Instance.LoadSound("run");
        SoundMgr.Instance.SetVol("m1", 0.4f);

        SoundMgr.Instance.LoadSound("flash"); //资源预热


        // The "back", "attrack" and "run" controllers must exist before any GetSC call. Update
        // multiplies the "run" speed into every forward step, so it starts at 1.
        SCMgr = new SpeedControllerMgr();
        SCMgr.AddSC("back");
        SCMgr.AddSC("attrack");
        SCMgr.AddSC("run");
        GetSC("run").SetSpeed(1f, true);

        // These steps clear both rest flags and despawn any leftover monsters, so the first frame
        // can spawn on every path.
        RestDone(-1);
        
        ClearAllMonsters(true);
        // The listener is removed in OnDestroy, so it does not outlive this object.
        Messenger<string>.AddListener("SpeedControlDone",SpeedControlDone);
        // Tutorial levels skip the wave count; there, curWaveCount stays at its default.
        if(!LevelMgr.Instance.IsTutorialLevel())
            curWaveCount = MonsterCreator.Instance.GetCurWave().ElementNum;
        waveNum = 0;
        
        
    }

    /// <summary>
    /// The speed is absolute, not cumulative: calling with 1.5 twice still gives 150.
    /// </summary>
    public void MultStepSpeed(float mult)
    {
        stepSpeed = 100 * mult;
    }

    void OnDestroy()
    {
        iTweenPath.ClearPath();
        Messenger<string>.RemoveListener("SpeedControlDone",SpeedControlDone);
    }

    /// <summary>
    /// Only the end of the "back" controller's change has an effect here; the other names are
    /// ignored.
    /// </summary>
    private void SpeedControlDone(string name)
    {
        switch(name)
        {
            case "back":
                ClearBackList();
                break;
            case "attrack":
                break;
            case "run":
                break;
        }
    }

    /// <summary>
    /// Every forward step is multiplied by the "run" speed, so this drops the chain to _speed and
    /// then accelerates it toward tarSpeed over time seconds. The next speed-up frame resets it to
    /// 1.
    /// </summary>
    public void OnSlow(float _speed,float tarSpeed ,float time)
    {
        GetSC("run").SetSpeed(_speed, true);
        GetSC("run").SetAcc(tarSpeed, time);
    }

    public void OnAjustBird()
    {
        myAjuster.ReTideBirds(myList);
    }

    /// <summary>
    /// The copy keeps front-to-rear order, so backingList[0] is the front monster that leads the
    /// backward motion. It starts at speed 10 and is then changed through SetAcc.
    /// </summary>
    public void OnBack()
    {
        backingList.Clear();
        for (int i = 0; i < myList.Count; i++)
        {
            backingList.Add(myList[i]);
        }
        GetSC("back").SetSpeed(10f, true);
        GetSC("back").SetAcc(2f, 2f);
    }

    private void AddMonsterToList(Monster m)
    {
        // Path-0 monsters are inserted at index endOfList0 and become endMonster, the path-0 rear
        // that Update advances directly; path-1 monsters go to the end of the list.
        if(m.PathId == 0)
        {
            myList.Insert(endOfList0, m);
            endMonster = m;
        }
        else{
            myList.Add(m);
        }
        
    }

    private void RemoveMonsterFromList( Monster m)
    {
        // When the path-0 rear leaves, the entry just before it in myList becomes the new rear. If
        // it sat at index 0, index -1 throws and the catch leaves endMonster null.
        if(m.PathId == 0 &&endMonster != null && endMonster == m)
        {
            try{
                endMonster = myList[myList.IndexOf(endMonster)-1];
            }catch{
                endMonster = null;
            }
        }
        myList.Remove(m);
    }

    /// <summary>
    /// The method reuses the last parked monster of the given path if there is one; otherwise it
    /// asks MonsterCreator according to the level type. Only newly created monsters raise
    /// monsterCount (unless NeedEndless is set) and waveNum.
    /// </summary>
    private void AddMonster(int pathId = 0)
    {
        Monster m;
        if ((removedList.Count < 1 && pathId == 0)||(removedList2.Count < 1 && pathId ==1))
        {
            if (LevelMgr.Instance.IsTutorialLevel())
            {
                m = MonsterCreator.Instance.TutorialNext();
            }
            else if (LevelMgr.Instance.IsEndlessLevel())
            {
                m = MonsterCreator.Instance.UnLimitedNext();
            }
            else if( pathId == 1)
            {
                m = MonsterCreator.Instance.List2Next();
            }
            else
                m = MonsterCreator.Instance.Next();
            if(!LevelConfig.NeedEndless)
                monsterCount++;
            waveNum++;

        }
        else if(pathId == 0)
        {
            m = removedList[removedList.Count - 1];
            removedList.Remove(m);
        }
        else
        {
            m = removedList2[removedList2.Count - 1];
            removedList2.Remove(m);
        }
        if (m != null)
        {
            // Every added monster restarts at step 1, including a reused one. That is just above
            // the below-1 threshold that parks monsters in Update.
            m.PathId = pathId;
            m.SetStep(1f);
            AddMonsterToList(m);

            // A kind-0 spawn starts a rest on its path. Outside tutorials it lasts the wave's
            // appear time if that is under 30 s, and in tutorials after step 8 it lasts 20 s.
            // Otherwise the flag is set with no timer and stays set until RestDone(-1) runs.
            if (m.GetKind() == 0)
            {
                pushList.Add(m);
                if (!LevelMgr.Instance.IsTutorialLevel() && MonsterCreator.Instance.GetCurWave().GetAppearTime() < 30f)
                {
                    WaveRest(MonsterCreator.Instance.GetCurWave().GetAppearTime(),pathId);
                }
                else if(LevelMgr.Instance.IsTutorialLevel() && TutorialMgr.Step > 8)
                {
                    WaveRest(20f,pathId  );
                }
                else
                    waveRest[pathId] = true;
            }
            // For example, with ElementNum 10 the eleventh spawn reloads the wave count and
            // restarts waveNum at 0.
            if (waveNum > curWaveCount)
            {
               if( !LevelMgr.Instance.IsTutorialLevel() )
                    curWaveCount = MonsterCreator.Instance.GetCurWave().ElementNum;
                waveNum = 0;
            }
        }
        // If the two rearmost monsters are more than about 70.7 world units apart (squared
        // distance above 5000), CheckAttractAll runs, except during speed-up.
        if (myList.Count > 1 && GetDistSqr(myList[myList.Count - 1].transform.position, myList[myList.Count - 2].transform.position) > disSqr * 2 && !IsSpeedUp)
        {
            CheckAttractAll();
        }
    
    }

    private void RestDone(int pathId = -1)
    {
        // -1 clears both paths; 0 or 1 clears only that path.
        if (pathId == -1)
        {
            waveRest[0] = false;
            waveRest[1] = false;
        }
        else
        {
            waveRest[ pathId] = false;
        }
    }

    /// <summary>
    /// This wrapper exists because Invoke can only call a method without arguments by name;
    /// WaveRest builds the names "RestDone0" and "RestDone1".
    /// </summary>
    private void RestDone0()
    {
        RestDone(0);
    }

    private void RestDone1()
    {
        RestDone(1);
    }

    /// <summary>
    /// Any pending timer for the path is cancelled first, so a new rest replaces an older one
    /// instead of being ended early by it.
    /// </summary>
    public void WaveRest(float time,int pathId = 0)
    {
        waveRest[pathId] = true;
        CancelInvoke("RestDone"+ pathId);
        Invoke("RestDone" + pathId, time);
    }



    /// <summary>
    /// At most one monster is spawned per path per frame.
    /// </summary>
    private void CheckAddMonster()
    {
        if (LevelConfig.DoublePath)
        {
            if (CanAddMonster(0)) AddMonster(0);
            if (CanAddMonster(1)) AddMonster(1);
        }
        else
        {
            if (CanAddMonster(0)) AddMonster(0);
        }
    }

    private bool CanAddMonster(int pathId = 0)
    {
        // No spawn happens while the path rests or during RINGRUN.
        if (waveRest[pathId] || GameStateController.Instance.GetGameState() == GameState.RINGRUN) return false;
        bool can = true;
        Vector3 nearPos = LevelMgr.Instance.GetPosByStep(1,pathId);
        if (LevelConfig.DoublePath)
        {
            Monster lastMonster = null;
            // In double-path mode, path 1's rear is the list's last entry only when endOfList0 <
            // Count, and path 0's rear is endMonster. A null rear does not block spawning.
            if (myList.Count > 0)
            {
                if (pathId == 1)
                {
                    if (endOfList0 < myList.Count)
                        lastMonster = myList[myList.Count - 1];
                }
                else if(endMonster != null)
                {
                    lastMonster = endMonster;
                }
            }
            // A spawn is blocked once monsterCount exceeds the total, while the path's rear is
            // below step 50, during backing, or at END. A new monster starts at step 1, so at 100
            // steps per second the next spawn waits about 0.49 s.
            if (monsterCount > MonsterCreator.Instance.GetTotalCount()
               || (myList.Count > 0 && lastMonster != null && lastMonster.GetStep() < 50)
               || backingList.Count > 0 || GameStateController.Instance.GetGameState() == GameState.END)
                can = false;
        }
        else
        {
            if (monsterCount > MonsterCreator.Instance.GetTotalCount()
                || (myList.Count > 0 && myList[myList.Count - 1].GetStep() < 50)
                || backingList.Count > 0 || GameStateController.Instance.GetGameState() == GameState.END)
                can = false;
        }
        return can;
    }


    //为加速而设计是否加速

    bool CheckSlowed(int index)
    {
        // The result is true if the monster at index is slowed, or if any monster in the unbroken
        // run of near neighbours on either side is; each scan stops at the first pair that is not
        // near.
        if (myList[index].IsSlowed) return true;
        for (int i = index; i < myList.Count - 1; i++)
        {
            if (!IsNearEach(myList[i], myList[i + 1])) break;
            if (myList[i + 1].IsSlowed) return true;
        }
        for (int j = index; j > 0; j--)
        {
            if (!IsNearEach(myList[j], myList[j - 1])) break;
            if (myList[j - 1].IsSlowed) return true;
        }
        return false;
    }


    public bool IsPushingBall()
    {
        foreach (Monster m in myList)
        {
            // While any monster is pushing, Update suspends forward, attracting and backing
            // motion.
            if (m.myState == MonsterState.PUSHING) return true;
        }
        return false;
    }


    private float GetDeltaStep(Monster m1, Monster m2)
    {
        return Mathf.Abs(m1.GetStep() - m2.GetStep()) ;

    }

    public bool IsAjusting()
    {
        return myAjuster.IsAjusting;
    }

    private Monster GetFirstMovingMonster()
    {
        // With one path, this returns the lowest-index moving monster, which is the frontmost.
        // With two paths, it takes the first moving monster in each segment and keeps the one with
        // the larger step; an index exception leaves whatever was found so far.
        Monster _m = null;
        if (myList.Count > 0)
        {
            if(LevelConfig.DoublePath)
            {
                try{
                    for (int i = 0; i < endOfList0 ; i++)
                    {
                        if (myList[i].IsMoving())
                        {
                            _m = myList[i];
                            break;
                        }
                    }
                    for (int j = endOfList0; j < myList.Count; j++)
                    {
                        if (myList[j].IsMoving())
                        {
                            if (_m == null || myList[j].GetStep() > _m.GetStep())
                                _m = myList[j];
                            break;
                        }
                    }
                }
                catch{
                }
            }
            else{
                for( int i = 0 ; i < myList.Count;i ++)
                {
                    if (myList[i].IsMoving())
                    {
                        _m = myList[i];
                        break;
                    }
                }
            }
            
        }

        return _m;
    }

    private void TutorialStepAdd()
    {
        // This is invoked 3 s after a late tutorial speed-up ends.
        Messenger.Broadcast("StepAdd");
    }

    private void CheckSpecail()
    {
        if(LevelMgr.Instance.IsNormalLevel() && myList.Count > 1)
        {
        }
    }

    void Update()
    {
        // Nothing moves, spawns or is removed while the adjuster runs or after the game ends.
        if (myAjuster.IsAjusting|| GameStateController.Instance.GetGameState() == GameState.END) return;

        CheckAddMonster();

        SCMgr.Update(UtilAlgorithm.GetDeltaTime());

        if (myList.Count > 0)
        {
            float adjust = 1f;

            // A kind-0 monster that reaches the front of path 0 is removed at once.
            if (myList[0].GetKind() == 0)
            {
                OnRemoved(myList[0]);
            }

            //双线模式，检查第二条路的开头怪物

            if (LevelConfig.DoublePath)
            {
                // The same check applies to the head of the second path. An out-of-range index is
                // swallowed so the frame continues.
                try
                {
                    if (endOfList0 < myList.Count && myList[endOfList0].GetKind() == 0)
                    {
                        OnRemoved(myList[endOfList0]);
                    }
                }
                catch
                {
                }

            }


            if (!IsPushingBall() && myList.Count > 0)
            {
                // When frozen, slowRate 0 also keeps the "run" sound from starting.
                float slowRate = frozen ? 0 : 1;
                Monster front = myList[0];
                if (LevelMgr.Instance.IsTutorialLevel())
                {
                    if (TutorialMgr.Step < 6)
                    {
                        // In early tutorial steps, speed-up starts only on steps 0 or 3 with fewer
                        // than 10 monsters. It ends, with a StepAdd broadcast, once the state
                        // leaves RUN, the count reaches 30 or the front passes step 800.
                        if (GameStateController.Instance.GetGameState() == GameState.RUN && myList.Count < 30 && front.GetStep() < 800)
                        {
                            if (myList.Count < 10 && !IsSpeedUp)
                            {
                                if (TutorialMgr.Step == 0 || TutorialMgr.Step == 3)
                                {
                                    if (slowRate != 0) SoundMgr.Instance.PlaySound("run", false);
                                    IsSpeedUp = true;
                                }
                            }
                        }
                        else
                        {
                            if (IsSpeedUp)
                            {
                                SoundMgr.Instance.StopSound("run");
                                Messenger.Broadcast("StepAdd");
                                IsSpeedUp = false;
                            }
                        }
                    }
                    else if(TutorialMgr.Step == 10)
                    {
                        // Step 10 uses the same rules as a normal single-path level.
                        if (GameStateController.Instance.GetGameState() == GameState.RUN && myList.Count < 30 && front.GetStep() < 1500 && myList[myList.Count-1].GetKind() != 0
                            && attractingList.Count < 1&& backingList.Count < 1)
                        {
                            if (myList.Count < 10 && !IsSpeedUp)
                            {
                                SoundMgr.Instance.PlaySound("run", false);
                                IsSpeedUp = true;
                            }
                        }
                        else
                        {
                            if (IsSpeedUp)
                            {
                                SoundMgr.Instance.StopSound("run");
                                IsSpeedUp = false;
                            }
                        }
                    }
                    else
                    {
                        // In other tutorial steps, speed-up starts only on step 7. When the front
                        // comes within 200 of the path end, it ends with adjust 0.3 for this frame
                        // and a step advance 3 s later.
                        if (GameStateController.Instance.GetGameState() == GameState.RUN && front.GetStep() < LevelMgr.Instance.GetPathLength(0)-200 )
                        {
                            if (myList.Count < 10 && !IsSpeedUp && TutorialMgr.Step == 7)
                            {
                                SoundMgr.Instance.PlaySound("run", false);
                                IsSpeedUp = true;
                            }
                        }
                        else
                        {
                            if (IsSpeedUp)
                            {
                                SoundMgr.Instance.StopSound("run");
                                IsSpeedUp = false;
                                adjust = 0.3f;
                                Invoke("TutorialStepAdd", 3f);
                            }
                        }
                    }
                }
                else
                {
                    // Speed-up starts below 10 monsters but continues until the wider condition
                    // fails, such as reaching 30 monsters, the front passing step 1500, a kind-0
                    // rear, any attract or back, or double-path mode.
                    if (GameStateController.Instance.GetGameState() == GameState.RUN && myList.Count < 30 && front.GetStep() < 1500 && myList[myList.Count - 1].GetKind() != 0
                       && attractingList.Count < 1 && backingList.Count < 1 && !LevelConfig.DoublePath)
                    {
                        if (myList.Count < 10 && !IsSpeedUp)
                        {
                            if (slowRate != 0) SoundMgr.Instance.PlaySound("run", false);
                            IsSpeedUp = true;
                        }
                    }
                    else
                    {
                        if (IsSpeedUp)
                        {
                            SoundMgr.Instance.StopSound("run");
                            IsSpeedUp = false;
                        }
                    }
                }

                //是否为重新加速

                if (IsSpeedUp)
                {
                    // Speed-up moves at 8 times normal and resets the "run" controller to 1, which
                    // overrides any OnSlow in progress.
                    adjust = 8f;
                    GetSC("run").SetSpeed(1f, true);
                }
                else
                {
                    // When the frontmost moving monster is within 500 steps of its path end, the
                    // chain slows to 0.3 and ticking is switched on.
                    front = GetFirstMovingMonster();
                    if (front != null && front.GetStep() > LevelMgr.Instance.GetPathLength(front.PathId) - 500)
                    {
                        IsSpeedDown = true;
                        GameStateController.Instance.SetTicking(true);
                        adjust = 0.3f;
                    }
                    else
                    {
                        GameStateController.Instance.SetTicking(false);
                        IsSpeedDown = false;
                        adjust = 1f;
                    }
                }

                //真正开始处理怪的位置移动

                if (GameStateController.Instance.GetGameState() == GameState.RINGRUN && !frozen)
                {
                    // In RINGRUN the chain crawls at a tenth of its speed, unless it is frozen.
                    slowRate = 0.1f; //挂掉奖励时，用特殊的时序
                }
                if(Pause)
                {
                    slowRate = 0.0f;
                }

                // With a 0.02 s frame, stepSpeed 100 and every factor at 1, the step is 2; during
                // speed-up adjust 8 makes it 16.
                float _step = UtilAlgorithm.GetDeltaTime() * stepSpeed * slowRate * adjust * GetSC("run").GetSpeed();
                // Only the rearmost monster of each path is advanced here. The spacing loop below
                // pushes everything ahead of it.
                myList[myList.Count - 1].AddStep(_step);
                if (LevelConfig.DoublePath && endMonster != null)
                    endMonster.AddStep(_step);

                foreach (Monster m in pushList)
                {
                    // The rears are skipped so they do not move twice. The adjust factor applies
                    // to pushList only during speed-down, so speed-up does not multiply their own
                    // step.
                    if (myList[myList.Count - 1] == m || ( endMonster != null && endMonster == m)) continue;
                    if (IsSpeedDown)
                    {
                        m.AddStep(UtilAlgorithm.GetDeltaTime() * stepSpeed * slowRate * adjust * GetSC("run").GetSpeed());
                    }
                    else
                    {
                        m.AddStep(UtilAlgorithm.GetDeltaTime() * stepSpeed * slowRate * GetSC("run").GetSpeed());
                    }
                }

            }


            // Walking from back to front compares each monster with the one behind it, index i+1,
            // so a push from the rear reaches the front within one frame.
            for (int i = myList.Count - 2; i >= 0; i--)
            {
                // Pushing monsters and endMonster are not repositioned from the entry that follows
                // them in the list.
                if (myList[i].myState == MonsterState.PUSHING || myList[i] == endMonster) continue;
                // Behind a pushing monster, the one ahead is stepped forward one unit at a time
                // until it is 50 world units clear, for at most disStep+1 steps.
                if (myList[i + 1].myState == MonsterState.PUSHING)
                {
                    Vector3 nextPos = myList[i + 1].transform.position;
                    if (GetDistSqr(myList[i].transform.position, nextPos) < disSqr)
                    {
                        int stepsAdded = 0;
                        while (GetDistSqr(myList[i].transform.position, nextPos) < disSqr )
                        {
                            stepsAdded++;
                            if (stepsAdded > disStep ) break;
                            myList[i].AddStep(1f);
                        }
                    }

                }
                else
                {
                    float nextStep = myList[i + 1].GetStep();
                    // This handles a monster closer than disStep to the one behind, or already
                    // behind it. A kind-0 monster, or a kind-16 one directly ahead of a kind 0, is
                    // removed; otherwise it is snapped ahead, so a follower at step 300 puts it at
                    // 350.
                    if (GetDeltaStep(myList[i], myList[i + 1]) < disStep || myList[i].GetStep() < nextStep)
                    {

                        if (myList[i].GetKind() == 0 || (myList[i + 1].GetKind() == 0 && myList[i].GetKind() == 16))
                        {
                            OnRemoved(myList[i]);
                        }
                        else
                        {
                            // An attracting monster that fell behind its follower triggers
                            // CheckAttractAll before it is snapped forward.
                            if (myList[i].GetStep() < nextStep && attractingList.Contains(myList[i]))
                            {
                                CheckAttractAll();
                            }
                            myList[i].SetStep(nextStep + disStep);
                            myList[i].myState = MonsterState.MOVING;

                        }

                    }
                }
            }
            //靠近，拉近小球
            if (attractingList.Count > 0 && !IsPushingBall() && !IsSpeedUp)
            {
                // The head is pulled back at the "attrack" speed times 160 steps per second. If
                // the head is not BACKING, the list is emptied and the loop below does nothing.
                attractingList[0].AddStep(-UtilAlgorithm.GetDeltaTime() * GetSC("attrack").GetSpeed() * 160f);
                if (attractingList[0].myState != MonsterState.BACKING) attractingList.Clear();
                for (int k = 1; k < attractingList.Count; k++)
                {
                    if (attractingList[k].myState == MonsterState.BACKING) continue;
                    float preStep = attractingList[k - 1].GetStep();
                    // Followers that fall more than disStep behind their predecessor are snapped
                    // to exactly disStep from it; BACKING ones are left alone.
                    if (GetDeltaStep(attractingList[k], attractingList[k - 1]) > disStep)
                    {
                        attractingList[k].SetStep(preStep + disStep);
                    }
                }
            }
            if (backingList.Count > 0 && !IsPushingBall() && !IsSpeedUp)
            {
                // The front is driven back by the "back" speed times stepSpeed. Each later entry
                // closer than disStep is pushed to preStep - disStep, unless the predecessor is
                // kind 0, which is removed instead.
                backingList[0].AddStep(-UtilAlgorithm.GetDeltaTime() * GetSC("back").GetSpeed() * stepSpeed);
                for (int k = 1; k < backingList.Count; k++)
                {
                    float preStep = backingList[k - 1].GetStep();
                    if (GetDeltaStep(backingList[k], backingList[k - 1]) < disStep)
                    {
                        if (backingList[k - 1].GetKind() == 0)
                        {
                            OnRemoved(backingList[k - 1]);
                        }
                        else
                            backingList[k].SetStep(preStep - disStep);
                    }
                }
            }
            // A step below 1 means the monster was pushed back past the path start. It is removed,
            // parked at height 2000 in its path's pool, and both rests are cleared. Setting i to
            // -1 restarts the scan because the list has shrunk.
            for (int i = 0; i < myList.Count; i++)
            {
                if (myList[i].GetStep() < 1f)
                {
                    Monster m = myList[i];
                    OnRemoved(myList[i], false, false);
                    m.transform.position = Vector3.up * 2000f;
                    if( m.PathId == 0 )
                        removedList.Add(m);
                    else
                        removedList2.Add(m);
                    i = -1;
                    RestDone(-1);
                }
            }
            // Reaching the end is checked only when nothing is pushing or attracting, for the head
            // of each path.
            if (myList.Count > 0 && !IsPushingBall() && attractingList.Count < 1)
            {
                if (myList[0].GetPercent() > 0.99f)
                {
                    OnBallIn(myList[0]);
                }
                if (LevelConfig.DoublePath)
                {
                    if (endOfList0 < myList.Count && myList[endOfList0].GetPercent() > 0.99f)
                    {
                        OnBallIn(myList[endOfList0]);
                    }
                }
            }
        }
        else if (GameStateController.Instance.GetGameState() == GameState.RUN)
        {
            // An empty chain in RUN clears both rests so spawning resumes, except in tutorial
            // steps up to 8.
            if (!LevelMgr.Instance.IsTutorialLevel() || TutorialMgr.Step > 8)
                RestDone(-1);
        }
    }

    /// <summary>
    /// The monster is removed first. Health is lost only in RUN; at the limit, a tutorial advances
    /// a step instead of losing. Outside RUN, a PathChange(false) broadcast is sent.
    /// </summary>
    private void OnBallIn(Monster m)
    {
        UnityEngine.Debug.Log("ballin");
        OnRemoved(m, true, false);
        if (GameStateController.Instance.GetGameState() == GameState.RUN)
        {
            lostHealth++;
            if (lostHealth >= LevelMgr.Instance.GetCurHealthLimit())
            {
                if (LevelMgr.Instance.IsTutorialLevel())
                    Messenger.Broadcast("StepAdd");
                else
                    Instance.OnGameLost(true);
            }
        }
        else
        {
            UnityEngine.Debug.Log("Normal1");
            Messenger<bool>.Broadcast("PathChange", false);
        }
    }

    /// <summary>
    /// The method either despawns the monsters or parks them at height 2000. It then empties
    /// myList, pushList, attractingList, backingList and removedList.
    /// </summary>
    private void ClearAllMonsters(bool isDespawn = true)
    {
        if (isDespawn)
        {
            for (int i = 0; i < myList.Count; i++)
            {
                myList[i].SelfDespawn();
            }
        }
        else
        {
            for (int i = 0; i < myList.Count; i++)
            {
                myList[i].transform.position = Vector3.up * 2000f;
            }
        }
        myList.Clear();
        pushList.Clear();
        attractingList.Clear();
        backingList.Clear();
        removedList.Clear();
    }

    public void OnGameLost(bool _relife = true)
    {
        // A timeScale of 0 doubles as a guard, so several ball-ins in one loss show the reminder
        // once. Double-path levels never offer a revive.
        if (Time.timeScale == 0) return;
        Time.timeScale = 0; UnityEngine.Debug.Log("ShowOverReminder<<");
        if(LevelConfig.DoublePath)
        {
            _relife = false;
        }
        Messenger<bool>.Broadcast("ShowOverReminder", _relife);
    }

    public void OnGameLostDelay(bool _relife = true)
    {
        // The game ends without a revive, in tutorials, or once ReLifeTime reaches int.MaxValue.
        // Otherwise one more revive is counted and handed to the UI.
        if (!_relife || LevelMgr.Instance.IsTutorialLevel()||ReLifeTime > int.MaxValue-1)
            OnGameOver();
        else
        {
            ReLifeTime++;
            InGameUI.Instance.OnGameLost();
        }
    }

    /// <summary>
    /// This resets the spawn count, clears the chain and sets frozen with no timer before switching
    /// to END. The UI shown depends on whether the level is a tutorial.
    /// </summary>
    public void OnGameOver()
    {
        monsterCount = 0;
        ClearAllMonsters(true);
        OnFrozenByTutorial();
        GameStateController.Instance.ChangeToState(GameState.END);
        if (LevelMgr.Instance.IsTutorialLevel())
            InGameUI.Instance.OnTutorialOver();
        else
            InGameUI.Instance.OnGameOver();
        SoundMgr.Instance.StopSound("m1");
        SoundMgr.Instance.PlaySound("calcMusic",false); //结算界面开始播放结算用的音乐
    }


    /// <summary>
    /// Unlike OnGameOver, this stops time and leaves frozen unchanged.
    /// </summary>
    public void OnGameWin()
    {
        monsterCount = 0;
        ClearAllMonsters(true);
        GameStateController.Instance.ChangeToState(GameState.END);
        Time.timeScale = 0;
        SoundMgr.Instance.StopSound("m1");
        SoundMgr.Instance.PlaySound("calcMusic", false); //结算界面开始播放结算用的音乐
        InGameUI.Instance.OnGameWin();
    }

    /// <summary>
    /// This runs 8 s after OnFrozen unless another freeze cancels and restarts it.
    /// </summary>
    public void DisFrozen()
    {
        UnityEngine.Debug.Log("Disfrozen");
        frozen = false;
        ExplosionMgr.Instance.PlayIce(false);
    }

    /// <summary>
    /// Cancelling first means a repeated freeze restarts the full 8-second timer instead of ending
    /// at the earlier deadline.
    /// </summary>
    public void OnFrozen()
    {
        frozen = true;
        ExplosionMgr.Instance.PlayIce(true);
        CancelInvoke("DisFrozen");
        Invoke("DisFrozen", 8);
    }


	/// <summary>
	/// No timer or ice effect is involved; frozen stays set until DisFrozen is called.
	/// </summary>
	public void OnFrozenByTutorial()
	{
		frozen = true;
	}

    public bool IsFrozen()
    {
        return frozen;
    }

}
