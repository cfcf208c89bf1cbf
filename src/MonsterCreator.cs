/*
 * Builds a queue of monster descriptors (a kind digit plus a buff id) from a stage's wave data, a
 * tutorial table or a randomly drawn special wave, and hands them out one at a time as pooled
 * Monster instances. Each wave's run in the queue ends with a Kind 0 entry that the dispensers
 * treat as a wave separator. Next, List2Next, TutorialNext and UnLimitedNext all share the cursors
 * and the wave counter, and the latter two can regenerate the queue when they reach a separator.
 * Start warms the pool and picks the loading path, so the queue must be filled before any
 * dispenser is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MonsterCreator : SingletonDestroyable<MonsterCreator>
{
	public Monster monsterPrefab;
	
	private Stage stage;
	
	/// <summary>
	/// Index of the next entry handed out by Next, TutorialNext and UnLimitedNext; a value of -1
	/// set by those methods becomes 0 after their increment.
	/// </summary>
	private int nCursor;

	/// <summary>
	/// Index into the second half of monsterInfoList, used only by List2Next in double-path mode.
	/// </summary>
	private int nCursor2;
	
	/// <summary>
	/// Raised each time a separator is handed out; endless mode starts it at 1, so there it is the
	/// current wave number, and GetCurWave treats it as 1-based.
	/// </summary>
	private int nWave;
	
	/// <summary>
	/// Cached result of GetTotalCount; 0 means not yet computed.
	/// </summary>
	private int nCount;

	/// <summary>
	/// Last special wave looked up, read later by GetSpecialList and GetSpecialWaveFireElement.
	/// </summary>
	private SpecialWave specialWave;
	
	/// <summary>
	/// In double-path mode, Next reads the first half of this list and List2Next reads the second
	/// half.
	/// </summary>
	private List<TmpMonsterInfo> monsterInfoList = new List<TmpMonsterInfo>();

	/// <summary>
	/// Special wave ids not yet drawn; GenerateSpecailElementList removes each id it uses.
	/// </summary>
	private List<int> specialWaveIds = new List<int>();

    public Stage Stage
    {
        get{return stage;}
    }

	/// <summary>
	/// Resets nCount to 0 so GetTotalCount recomputes for the next stage, and refills the special
	/// wave id pool.
	/// </summary>
	public void Clear()
	{
		this.stage = null;
		this.monsterInfoList.Clear();
		InitSpecialWaveIds();
        
		this.nCursor = 0;
        this.nCursor2 = 0;
		this.nWave = 0;
		this.nCount = 0;
	}

	public void ReadWaveData(int chapter, int stageId)
	{
		ReadWaveData(chapter, stageId, false);
	}

    //randWaveRange: put the waves in random order
	public void ReadWaveData(int chapter, int stageId, bool randWaveRange)
	{
		// Clearing first keeps the previous stage's queue and cursors from carrying over.
		this.Clear();
		
		this.stage = ResourcesMgr.Instance.GetStage(chapter, stageId);

        List<Wave> waves = stage.GetWaveList();

        List<TmpMonsterInfo>[] waveLists = new List<TmpMonsterInfo>[waves.Count]; 

        int n = 0;
        foreach (Wave wave in waves)
        {
            waveLists[n++] = GenerateWaveElement(this.stage, wave.Id);
        }

        // Shuffling picks a random remaining wave index, appends that whole wave with its
        // separator, then removes the index, so wave contents stay intact; with three waves the
        // order might be 2, 0, 1.
        if (randWaveRange)
        {
            List<int> idxs = new List<int>();
            for (int i = 0; i < waveLists.Length; i++)
            {
                idxs.Add(i);
            }

            int count = idxs.Count;
            while (count > 0)
            {
                int index = UnityEngine.Random.Range(0, count);
                foreach (TmpMonsterInfo tmp in waveLists[idxs[index]])
                {
                    monsterInfoList.Add(tmp);
                }
                idxs.RemoveAt(index);
                count = idxs.Count;
            }
        }
        else
        {
            foreach (List<TmpMonsterInfo> list in waveLists)                
            {
                foreach (TmpMonsterInfo tmp in list)
                {
                    monsterInfoList.Add(tmp);
                }
            }
        }
	}

    /// <summary>
    /// Returns one wave's monsters followed by a (0,0) separator, built as a string of single-digit
    /// element characters that is then parsed into kinds.
    /// </summary>
    public List<TmpMonsterInfo> GenerateWaveElement( Stage stage, int waveId)
    {
        List<TmpMonsterInfo> ret = new List<TmpMonsterInfo>();
        Wave wave = null;

        List<Wave> waves = stage.GetWaveList();
        // The loop does not break, so the last wave with a matching id is used; if none matches,
        // the stage's last wave is used, which lets endless mode request wave numbers past the end
        // of the list.
        foreach (Wave candidate in stage.GetWaveList())
        {
            if (waveId == candidate.Id)
            {
                wave = candidate;
            }
        }
        if (wave == null)
        {
            wave = waves[waves.Count - 1];
        }
        wave.Clear();
        SameProb sprob = wave.GetSameProb();
        float prob = sprob.Prob;
        string strElements = string.Empty;
        for (int i = 0, n = wave.ElementNum; i < n; i++)
        {
            int count = wave.ElementList.Count;
            List<string> listElements = wave.ElementList;
            // A wave with no element list of its own draws from the stage's element list.
            if (count == 0)   
            {
                listElements = stage.GetElementList();
                count = listElements.Count;
            }

            // The roll is out of 100, so Prob is a percentage: with Prob 60 and ProbReduce 20,
            // successive repeats of the same element have a 60, 40 and then 20 percent chance, and
            // any switch resets it to 60.
            float roll = UnityEngine.Random.Range(0.0f, 100.0f);
            if (strElements.Length == 0) //first
            {
                strElements = listElements[UnityEngine.Random.Range(0, count)];
            }
            else if (roll < prob)
            {
                strElements += strElements[strElements.Length - 1];
                prob -= sprob.ProbReduce;
            }
            else
            {
                string lastChar = strElements[strElements.Length - 1] + string.Empty;
                // The array is filled with every listed element that differs from the last
                // character appended.
                string[] otherElements = new string[count - 1];
                int j = 0;
                foreach (string element in listElements)
                {
                    if (!element.Equals(lastChar))
                    {
                        otherElements[j++] = element;
                    }
                }      

                prob = sprob.Prob;
				
                string nextElement = otherElements[UnityEngine.Random.Range(0, otherElements.Length)];
				
                strElements += nextElement;
            }          
        }

        // The counter is refilled from GetBuffAppearNum whenever it is 0, and the monster that
        // brings it down to 0 gets GetBuffId; with an appear number of 3, the third, then the next
        // counted monster, are buffed.
        int buffappear = 0;
        for (int i = 0, n = strElements.Length; i < n; i++)
        {
            if (buffappear == 0)
            {
                buffappear = wave.GetBuffAppearNum();
            }
            TmpMonsterInfo tmp = new TmpMonsterInfo();
            // Each character becomes one kind, so kinds are limited to single digits.
            tmp.Kind = int.Parse(strElements[i] + string.Empty);
            ret.Add(tmp);
            buffappear--;
            if (buffappear == 0)
            {
                tmp.Buffid = wave.GetBuffId();
            }
        }

        ret.Add(new TmpMonsterInfo(0, 0));

        return ret;
    }

    public void GenerateWaveElement2List(Stage stage,int waveId)
    {
        GenerateWaveElement2List(stage, waveId, true);
    }

    /// <summary>
    /// With isClear false, the new wave is appended after whatever is still queued.
    /// </summary>
    public void GenerateWaveElement2List(Stage stage, int waveId, bool isClear)
    {
        if (isClear)
        {
            monsterInfoList.Clear();
        }

        monsterInfoList.AddRange(GenerateWaveElement(stage, waveId));
    }


    /// <summary>
    /// Draws without replacement and refills the pool once it is empty, so every special wave is
    /// used once before any repeats.
    /// </summary>
    public List<TmpMonsterInfo> GenerateSpecailElementList()
    {
        if (specialWaveIds.Count == 0)
        {
            InitSpecialWaveIds();
        }

        int index = UnityEngine.Random.Range(0, specialWaveIds.Count);
        int specialWaveId = specialWaveIds[index];
        specialWaveIds.RemoveAt(index);

        return GenerateSpecailElementList(specialWaveId);
    }

    //wave id for generating the list
    public List<TmpMonsterInfo> GenerateSpecailElementList(int specialWaveId)
    {
        // If no special wave has this id, specialWave keeps the value from an earlier lookup.
        List<SpecialWave> waves =  ResourcesMgr.Instance.SpecialWaveList;
        foreach (SpecialWave candidate in waves)
        {
            if (candidate.Id == specialWaveId)
            {
                specialWave = candidate;
                break;
            }
        }
        specialWave.Clear();
        bool hasPop = false;
        List<TmpMonsterInfo> ret = new List<TmpMonsterInfo>();
        for (int i = 0; i < specialWave.ElementSeq.Length; i++)
        {
            int kind = int.Parse(specialWave.ElementSeq[i] + string.Empty);
			int buffid = 0;
			// The buff list is indexed in step with ElementSeq when it is non-empty; buff 2 maps
			// to EAT and marks the wave for the pop tutorial.
			if(specialWave.BuffList != null && specialWave.BuffList.Length > 0)
			{
                buffid = int.Parse(specialWave.BuffList[i] + string.Empty);
				if(buffid == 2)
					hasPop = true;
			}
            TmpMonsterInfo tmp = new TmpMonsterInfo(kind, buffid);
            ret.Add(tmp);
        }

        ret.Add(new TmpMonsterInfo(0,0));
        // The hint is shown only while no PlayerPrefs key exists for the player's name plus "pop";
        // PlayPopTutorial writes that key.
        if (hasPop && !PlayerPrefs.HasKey(Player.Instance.Name + "pop") && !SpecialTutorial.IsSpecialTutorial)
            PlayPopTutorial();

        return ret;
    }

    private void PlayPopTutorial()
    {
        PlayerPrefs.SetString(Player.Instance.Name + "pop", string.Empty);
        InGameUI.Instance.ShowPicWithText(1, "小球不要打到泡泡上，会碎掉的哦");
    }


    /// <summary>
    /// Passing -1 draws a random unused special wave; any other value looks up that id.
    /// </summary>
    public List<Monster> GetSpecialList(int _waveId = -1)
    {
        List<Monster> retList = new List<Monster>();
		
		List<TmpMonsterInfo> tmpList = new List<TmpMonsterInfo>();
		
		if(_waveId == -1)
		{
			tmpList = GenerateSpecailElementList();
		}
		else
            tmpList = GenerateSpecailElementList(_waveId);

        List<int> fireList = new List<int>();

		foreach(TmpMonsterInfo tmp in tmpList)
		{
			Monster m = NewMonster(tmp.Kind, tmp.Buffid);
			retList.Add(m);
		}

        // Each digit of FireElementList becomes one entry of the ball list passed to the UI.
        string elements = specialWave.FireElementList;
        for (int i = 0; i < elements.Length; i++)
        {
            fireList.Add(int.Parse(elements[i] + string.Empty));
        }
        InGameUI.Instance.OnBallShower(fireList);

		// Spaces the monsters one disStep apart, with the first furthest along: with three
		// monsters, the steps are 3, 2 and 1 times disStep.
		for(int i = 0; i < retList.Count; i++)
		{
	        retList[i].SetStep(MonsterListMgr.disStep * (retList.Count - i));
		}
        return retList;
    }

    public int GetSpecialWaveFireElement()
    {
        if (specialWave != null)
        {
            return specialWave.GetFireElement();
        }
        // Falls back to element 1 when no special wave has been generated yet.
        return 1;
    }

    public Monster GetSpecialWaveFireMonster()
    {
        return NewMonster(GetSpecialWaveFireElement(), 0);
    }

    private void InitSpecialWaveIds()
    {
        specialWaveIds.Clear();
        foreach(SpecialWave wave in ResourcesMgr.Instance.SpecialWaveList)
        {
            specialWaveIds.Add(wave.Id);
        }
    }

	
	/// <summary>
	/// Returns null once the queue, or its first half in double-path mode, is used up. In endless
	/// mode it wraps to index 1, skipping entry 0.
	/// </summary>
	public Monster Next()
	{
        if (nCursor < monsterInfoList.Count && (!LevelConfig.DoublePath || nCursor < monsterInfoList.Count/2))
		{
			TmpMonsterInfo tmp = this.monsterInfoList[nCursor];
			
			if(this.monsterInfoList[nCursor].Kind == 0)
			{
				nWave++;

                InGameUI.Instance.UpdateWave(nWave);
			}
			
			this.nCursor++;

            if (LevelConfig.NeedEndless)
            {
                // In double-path mode, the wrap happens one entry before the half boundary.
                if (nCursor >= monsterInfoList.Count || (LevelConfig.DoublePath && nCursor >= monsterInfoList.Count / 2 - 1))
                {
                    nCursor = 1;
                }
            }
			
            return NewMonster(tmp.Kind, tmp.Buffid);
		}
		return null;
	}

    public Monster List2Next()
    {
        // Reads the second half of the queue at offset Count/2 and wraps to 0 in endless mode.
        if (LevelConfig.DoublePath && nCursor2 < monsterInfoList.Count / 2)
        {
            TmpMonsterInfo tmp = this.monsterInfoList[nCursor2 + monsterInfoList.Count / 2];
            this.nCursor2++;
            if (LevelConfig.NeedEndless && nCursor2 >= monsterInfoList.Count / 2 - 1)
            {
                nCursor2 = 0;
            }
            return NewMonster(tmp.Kind, tmp.Buffid);
        }
        return null;
    }
	
    public int GetWaveIndex()
    {
        return nWave;
    }


    /// <summary>
    /// Replaces the whole queue with one of four fixed tutorial sequences, each ending in a
    /// separator; indexes above 3 reuse the last one.
    /// </summary>
    private void GenerateTutorialWave(int _wave)
    {
        int[][] tutorialWaves = new int[][]{
                        new int[]{1,1,0},
                        new int[]{2,2,3,3,1,1,3,3,2,2,0},
                        new int[]{1,2,3,4,1,2,3,4,2,3,1,2,3,2,4,1,2,3,4,2,1,2,3,4,2,1,3,2,4,3,2,1,2,3,4,3,1,3,4,3,1,2,3,4,3,1,2,3,4,1,2,3,4,2,3,1,2,3,2,3,0},
                        new int[] {1,1,3,4,4,2,2,4,2,2,1,2,1,1,1,1,2,2,4,4,2,2,3,3,2,2,1,1,1,3,3,3,2,3,4,4,1,1,4,4,1,1,3,4,3,1,1,4,4,1,1,1,2,2,2,1,2,2,2,3,0}
                    };
        if (_wave > 3)
        {
            _wave = 3;
        }
        monsterInfoList.Clear();
        for (int i = 0; i < tutorialWaves[_wave].Length; i++)
        {
            TmpMonsterInfo info = new TmpMonsterInfo(tutorialWaves[_wave][i], 0);
            monsterInfoList.Add(info);
        }
    }

    /// <summary>
    /// A separator loads the next tutorial sequence and sets the cursor to -1, so the next call
    /// reads index 0. After the fourth separator, the last sequence repeats from index 1. The
    /// separator entry itself is still returned as a kind 0 monster.
    /// </summary>
    public Monster TutorialNext()
    {
        if (nCursor < monsterInfoList.Count)
        {
            TmpMonsterInfo tmp = this.monsterInfoList[nCursor];

            if (this.monsterInfoList[nCursor].Kind == 0)
            {
                nWave++;
                if (nWave < 4)
                {
                    GenerateTutorialWave(nWave);
                    nCursor = -1;
                }
                else
                {
                    nCursor = 1;
                    tmp = this.monsterInfoList[nCursor];
                }
            }

            this.nCursor++;

            return NewMonster(tmp.Kind, tmp.Buffid);
        }
        return null;
    }
	
	/// <summary>
	/// Without a boss, a separator moves to the next wave: it regenerates the queue, applies that
	/// wave's skill probability and speed multiplier, and restarts at index 0 on the next call.
	/// With a boss, the current wave is replayed from index 1 and the wave number stays the same.
	/// </summary>
	public Monster UnLimitedNext()
	{
		if (nCursor < monsterInfoList.Count)
		{
			TmpMonsterInfo tmp = this.monsterInfoList[nCursor];
			
			if(this.monsterInfoList[nCursor].Kind == 0)
			{
                //if boss battle, do not increase wave number. maintain wave speed.
                if (!BossMgr.HasBoss)
                {
                    nWave++;

                    InGameUI.Instance.UpdateWave(nWave);
                    GenerateWaveElement2List(stage, nWave);

                    ScoreMgr.Instance.ChangeBaseSkillProb(GetCurWave().GetSkillProb());
                    MonsterListMgr.Instance.MultStepSpeed(GetCurWave().Speed);

                    nCursor = -1;
                }
                else
                {
                    nCursor = 1;
                    tmp = this.monsterInfoList[nCursor];
                }
			}

            // Range(0, 10) over ints yields 0 to 9, so about one monster in ten becomes a bomb
            // while a boss is present.
            if (BossMgr.HasBoss && UnityEngine.Random.Range(0, 10) < 1)
            {
                tmp = new TmpMonsterInfo(tmp.Kind, 4);
            }
			this.nCursor++;
			
			return NewMonster(tmp.Kind, tmp.Buffid);
		}
		return null;
	}
	
	/// <summary>
	/// With three waves, nWave 0 gives wave 0, nWave 2 gives wave 1, and nWave 3 or more gives the
	/// last wave.
	/// </summary>
	public Wave GetCurWave()
	{
        if (stage == null || stage.GetWaveList() == null)
            return new Wave();
			
		if(nWave < stage.GetWaveList().Count && nWave > 0)
		{
			return stage.GetWaveList()[nWave - 1];
		}else if(nWave >= stage.GetWaveList().Count)
		{
			return stage.GetWaveList()[stage.GetWaveList().Count - 1];
		}
		
		return stage.GetWaveList()[0];
	}
	
	/// <summary>
	/// For nWave from 2 up to one less than the wave count, this returns the previous wave's add
	/// time (nWave 3 gives wave 1); every other value gives the first wave's.
	/// </summary>
	public float GetLastAddTime()
	{
        if (LevelMgr.Instance.IsTutorialLevel())
            return 5.0f;

		if(nWave < stage.GetWaveList().Count && nWave > 1)
		{
			return stage.GetWaveList()[nWave - 2].AddTime;
		}
		return stage.GetWaveList()[0].AddTime;
	}
	
	/// <summary>
	/// Requires nCursor to be within the queue. Stepping back over a separator also undoes its wave
	/// increment, and the cursor never goes below 0.
	/// </summary>
	public void BackCursor()
	{
		TmpMonsterInfo tmp = this.monsterInfoList[nCursor];
		
		if(this.monsterInfoList[nCursor].Kind == 0)
		{
			nWave--;
		}
		
		if(nCursor > 0)
			this.nCursor--;
	}
	
	/// <summary>
	/// Sums each wave's element count plus one separator per wave, so waves of 10 and 12 give 24.
	/// The result is cached until Clear, and stays 0 while no stage is set.
	/// </summary>
	public int GetTotalCount()
	{
        if (LevelMgr.Instance.IsTutorialLevel())
            return 1000;

		if(nCount == 0 && this.stage != null)
		{
			foreach(Wave wave in this.stage.GetWaveList())
			{
				nCount += wave.ElementNum;
				nCount++;   //最后一个时间射出点
			}
		}
		return nCount;
	}
	
    /// <summary>
    /// Takes an instance from the shared "MonsterPool" and sets its kind and its special state from
    /// the buff id.
    /// </summary>
    private Monster NewMonster(int kind ,int buffid)
    {
        Monster monster = PoolManager.Pools["MonsterPool"].Spawn(monsterPrefab.transform).GetComponent<Monster>();
		monster.SetKind(kind);
		monster.SetSpecial(MonsterCreator.GetSpecialType(buffid));
        return monster;
    }
	
	private void Start()
	{
		this.nCursor = 0;
		
		this.nWave = 0;

        this.nCount = 0;

		#region preload
		List<Monster> preloadList = new List<Monster>();
        // Spawning 60 monsters and despawning them all at once fills the pool ahead of play.
        for (int i = 0; i < 60; i++)
        {
            Monster m = PoolManager.Pools["MonsterPool"].Spawn(monsterPrefab.transform).GetComponent<Monster>();
            preloadList.Add(m);
        }

        for (int i = 0; i < preloadList.Count; i++)
        {
            preloadList[i].SelfDespawn();
        }
		#endregion

        // Endless play loads stage (-1, 1) starting at wave 1, the tutorial starts at sequence 0,
        // and any other level reads the current chapter's wave data.
        if (LevelMgr.Instance.IsEndlessLevel())
        {
            stage = ResourcesMgr.Instance.GetStage(-1, 1);
            GenerateWaveElement2List(stage, ++nWave);
            InGameUI.Instance.UpdateWave(nWave);
            ScoreMgr.Instance.ChangeBaseSkillProb(GetCurWave().GetSkillProb());
        }
        else if (LevelMgr.Instance.IsTutorialLevel())
        {
            GenerateTutorialWave(nWave);
        }
        else
            ReadWaveData(LevelMgr.Instance.CurChapter, LevelMgr.Instance.GetCurLevel());
	}

    private void Update()
    {

    }

    /// <summary>
    /// Buff ids 1 to 5 map to a special state; 0 and any other value give NULL.
    /// </summary>
    public static SpecialState GetSpecialType(int buffid)
	{
		SpecialState ret = SpecialState.NULL;
        switch (buffid)
        {
            //shield
            case 1: ret = SpecialState.SHEILD; break;
            //eat
            case 2: ret = SpecialState.EAT; break;
            //run
            case 3: ret = SpecialState.RUN; break;
            //bomb
            case 4: ret = SpecialState.BOMB; break;
            //special
            case 5: ret = SpecialState.SPECIAL; break;
            default: ret = SpecialState.NULL; break;
        }
		return ret;
	}

    public static MonsterCreator Instance
    {
        get { return SingletonDestroyable<MonsterCreator>.mInstance; }
        set { SingletonDestroyable<MonsterCreator>.mInstance = value; }
    }

    /// <summary>
    /// One queued monster; a kind of 0 marks a wave separator, and the default constructor leaves
    /// both fields at 0.
    /// </summary>
    public class TmpMonsterInfo
    {
        private int kind;
        private int buffid;
        public TmpMonsterInfo()
        {

        }
        public TmpMonsterInfo(int kind, int buffid)
        {
            this.kind = kind;
            this.buffid = buffid;
        }

        public int Kind
        {
            get { return kind; }
            set { kind = value; }
        }
        public int Buffid
        {
            get { return buffid; }
            set { buffid = value; }
        }
    }
}
