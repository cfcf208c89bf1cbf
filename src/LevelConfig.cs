/*
 * Sets up each level from its inspector values and follows mission progress to decide a win. Awake
 * applies debug overrides, sends the timing settings to the UI and GameStateController, creates
 * bosses and fills static flags that other classes read. Start subscribes to game messages, and
 * OnDestroy must remove the same listeners. Combo, special-clear, score and boss events update the
 * counters and the mission display and call the win checks. OnWin ends the game, adds a time bonus
 * and clears any leftover monsters before granting stars.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelConfig : MonoBehaviour {
	public BOSSTYPE BossType = BOSSTYPE.STANDING;
	public GameObject commonObjPrefab;
	public bool NeedTiming; // 是否需要倒计时
	public float LimitTimeConfig = 60;
	public float TimeDeltaConfig = 1;
	public bool HasBoss; // 是否有boss
	public bool HideBossHealth;
	public int BossHeath = 3;
	public FIRETYPE FireType;
	public float FireCD = 5; // boss开火cd
	public int FireCount = 1; // boss是否/连续开火
	public MISSIONTYPE[] MIssions;
	public int ComboDist = 2;
	public int ComboCountDist = 3;
	public int SpecialCountDist = 20;
	public int ScoreDist = 1;
	public int[] StarConditionScores = new int[3]{0,50000,100000};
	public Transform bossPos;
	public bool IsDoublePath;
	/// <summary>
	/// Copied from IsDoublePath in Awake; ExplosionMgr.MakePath reads it to decide whether to add
	/// the second path.
	/// </summary>
	public static bool DoublePath;

	/// <summary>
	/// Static, so it keeps its value between levels unless ConditionStar changes it.
	/// </summary>
	public static  int Star = 1;
	public static bool NeedEndless;

	/// <summary>
	/// Maps each combo size to how many times it happened.
	/// </summary>
	Dictionary<int,int> comboDic = new Dictionary<int, int>();
	private static bool isBossLevel;

	void Awake() {
		// 创建通用gameObject
		Instantiate (commonObjPrefab);
		// When the debugger is on, its values replace the inspector values before anything below
		// uses them.
		if (LevelDebuger.UseDebuger) {
			NeedTiming = LevelDebuger.NeedTiming;
			HasBoss = LevelDebuger.HasBoss;
			LimitTimeConfig = LevelDebuger.LimitTimeConfig;
			TimeDeltaConfig = LevelDebuger.TimeDeltaConfig;
			FireCD = LevelDebuger.FireCD;
			FireCount = LevelDebuger.FireCount;
			BossType = LevelDebuger.BossType;
			FireType = LevelDebuger.FireType;
		}
		
		InGameUI.Instance.HideTimePorg (!NeedTiming);
		GameStateController.Instance.NeedTiming = NeedTiming;
		if (HasBoss) {
			if (BossType == BOSSTYPE.BULL) {
				BossMgr.Instance.CreateBullBoss();
			}else if (BossType == BOSSTYPE.TWEEN) {
				BossMgr.Instance.CreateTweenBoss();
			}else{
				BossMgr.Instance.CreateBossAt (bossPos.position,
				                               BossType, FireType,
				                               FireCD, FireCount ,1,
				                               HideBossHealth,BossHeath);
				// Level 8 adds two extra MOVING bosses at the same position, with a fire count of
				// 0 and 0.6 as the last argument.
				if (LevelMgr.Instance.GetCurLevel() == 8){
					BossMgr.Instance.CreateBossAt (bossPos.position,BOSSTYPE.MOVING, FireType,
					                               FireCD, 0 ,.6f);
					BossMgr.Instance.CreateBossAt (bossPos.position,BOSSTYPE.MOVING, FireType,
					                               FireCD, 0 ,.6f);
				}
			}
		}

		// Any boss-kill or special-clear mission, or a timed level, sets NeedEndless; CheckIfWin
		// reads it.
		if (CheckContains (MISSIONTYPE.BOSSKILLER) || CheckContains (MISSIONTYPE.SPECIALCLEAR) || NeedTiming) {
			NeedEndless = true;
		} else {
			NeedEndless = false;
		}

		isBossLevel = CheckContains(MISSIONTYPE.BOSSKILLER);
		DoublePath = IsDoublePath;
		ProgStarShower.scores = StarConditionScores;
	}

	public static bool IsBossLevel(){
		return isBossLevel;
	}

	void Start () {
		Messenger.AddListener ("BossDead", OnBossDead);
		Messenger<int>.AddListener ("OnComboed", OnComboed);
		Messenger.AddListener ("BallOver", OnBallOver);
		Messenger.AddListener ("SpecialClear", OnSpecialClear);
		Messenger.AddListener ("ConditionStar", ConditionStar);
		Messenger.AddListener ("ScoreAdded", OnScoreAdded);
		comboDic.Clear();
		specialCount = 0;
		RefreshMissionText ();
		if (NeedTiming) {
			Invoke("SetTimer",.2f);
		}
		Invoke ("ShowMission", .2f);
	}

	void ShowMission(){
		Stage stageInfo = ResourcesMgr.Instance.GetStage (LevelMgr.Instance.CurChapter, LevelMgr.Instance.GetCurLevel ());
		// A description like "a|b" shows as two lines, "a" and "b"; text without '|' is used as it
		// is.
		string[] descriptions = stageInfo.Description.Split (new char[]{'|'});
		string curDes = string.Empty;
		if (descriptions.Length > 1) {
			curDes = string.Join ("\n", descriptions);
		} else {
			curDes = stageInfo.Description;
		}
		
		Messenger<string>.Broadcast ("SpecialReminder", curDes);
	}
	
	int missionNum;
	void RefreshMissionText(){
		// These two lists run in parallel: each mission adds one sprite name and one progress
		// string. For example, ComboDist 2 gives the sprite "BaoShi1".
		List<string> spriteNames = new List<string> ();
		List<string> comboText = new List<string> ();
		if (CheckContains (MISSIONTYPE.SCOREGET)) {
			try{
				spriteNames.Add("ScoreSpr");
				comboText.Add(ScoreDist.ToString());
			}catch{
				comboText.Add("0/"+ScoreDist);
			}
		}
		if (CheckContains (MISSIONTYPE.COMBO)) {
			if (comboDic.ContainsKey(ComboDist)){
				comboText.Add(comboDic[ComboDist]+"/"+ComboCountDist);
			}else{
				comboText.Add("0/"+ComboCountDist);
			}
			spriteNames.Add("BaoShi"+ (ComboDist - 1));
		}
		if (CheckContains (MISSIONTYPE.SPECIALCLEAR)) {
			spriteNames.Add("FeiDie");
			comboText.Add(specialCount+"/"+SpecialCountDist);
		}
		if (CheckContains (MISSIONTYPE.BOSSKILLER)) {
			spriteNames.Add ("Boss");
			comboText.Add ("击杀");
		}
		
		missionNum = spriteNames.Count;
		if (missionNum > 0) {
			InGameUI.Instance.SetMissionNum (missionNum);
			InGameUI.Instance.ShowMissions (spriteNames, comboText);
		} else {
			InGameUI.Instance.SetMissionNum(0);
		}
	}
	
	void SetTimer(){
			// Runs 0.2 seconds after Start, so it replaces the maximum time that
			// GameStateController.Start worked out.
			GameStateController.Instance.SetMaxTime (LimitTimeConfig);
			GameStateController.Instance.SetTimeDeltaBase(TimeDeltaConfig);
	}

	void OnDestroy(){
		Messenger.RemoveListener ("BossDead", OnBossDead);
		Messenger<int>.RemoveListener ("OnComboed", OnComboed);
		Messenger.RemoveListener ("BallOver", OnBallOver);
		Messenger.RemoveListener ("SpecialClear", OnSpecialClear);
		Messenger.RemoveListener ("ConditionStar", ConditionStar);
		Messenger.RemoveListener ("ScoreAdded", OnScoreAdded);
	}

	void OnScoreAdded(){
		if (CheckContains (MISSIONTYPE.SCOREGET)) {
			// Needs a score strictly above ScoreDist and a timed level; CheckIfWin(false) then
			// checks the other missions.
			if (ScoreMgr.Instance.GetScore() > ScoreDist && NeedTiming){
				if (CheckIfWin(false))
					OnWin();
			}
		}
	}

	void OnComboed(int comboTimes){
		// 增加组合次数
		if (comboDic.ContainsKey (comboTimes)) {
			comboDic [comboTimes]++;
		} else {
			comboDic.Add (comboTimes, 1);
		}
		if (CheckContains (MISSIONTYPE.COMBO)) {
			// The display and the win check update only for combos of size ComboDist, though every
			// size is counted.
			if (comboTimes == ComboDist) {
				RefreshMissionText ();
				CheckMissions ();
			}
		}
	}
	
	void OnBossDead(){
		if (CheckContains (MISSIONTYPE.BOSSKILLER)) {
			if (!BossMgr.HasBoss){
				OnWin();
			}
		}
	}
	
	// 这里的假设是，不计时赢就是一球都不能掉
	void OnBallOver(){
		if (CheckContains(MISSIONTYPE.COMBO)) {
			// With a combo mission, the check waits 2.5 seconds, and each new BallOver restarts
			// the wait.
			CancelInvoke("BallOverCheck");
			Invoke("BallOverCheck",2.5f);
		}else{
			BallOverCheck();
		}
	}

	void BallOverCheck(){
		if ( CheckIfWin (false) ){
			OnWin();
		}else{
			MonsterListMgr.Instance.OnGameLost();
		}
	}

	void OnWin(){
		// Returning when already in END keeps a second win from adding the time bonus or starting
		// the clear again.
		if ( GameStateController.Instance.GetGameState() == GameState.END )
			return;
		
		GameStateController.Instance.ChangeToState (GameState.END);
		if (NeedTiming) {
			// Each remaining second is worth 1000 points. For example, 12.34 seconds gives 12340.
			ScoreMgr.Instance.AddScore ((int)(GameStateController.Instance.GetLeftTime () * 1000));
		}
		if (MonsterListMgr.Instance.GetMyList ().Count > 2) {
			ClearAndWin ();
		} else {
			MonsterListMgr.Instance.ShowEndScore();
		}
	}
	
	void ClearAndWin(){
		GameStateController.Instance.ChangeToState (GameState.END);
		MonsterListMgr.Instance.ClearBack (100);
		// Checks every 0.1 seconds until the monster list is empty, then grants stars and reports
		// the win.
		InvokeRepeating ("CheckFinish", 0.1f, 0.1f);
	}
	
	void CheckFinish(){
		if (MonsterListMgr.Instance.GetMyList ().Count < 1) {
			CancelInvoke ("CheckFinish");
			ConditionStar();
			MonsterListMgr.Instance.OnGameWin();
		}
	}
	
	void ConditionStar(){
		// Keeps the highest star whose score is reached. With {0, 50000, 100000}, a score of 60000
		// gives 2.
		for (int i = 0; i < 3; ++i) {
			if ( ScoreMgr.Instance.GetScore() >= StarConditionScores[i] ) {
				Star = i + 1;
			}
		}
	}
	
	int specialCount; 
	void OnSpecialClear(){
		if (CheckContains (MISSIONTYPE.SPECIALCLEAR)) {
			specialCount++;
			RefreshMissionText();
			CheckMissions();
		}
	}
	
	/// <summary>
	/// With an empty MIssions array the loop never runs and the result is true. If _checkBallClear
	/// is true and NeedEndless is false, any mission in the list makes the result false.
	/// </summary>
	bool CheckIfWin(bool _checkBallClear = true){
		bool isWin = true;
		foreach (MISSIONTYPE mtype in MIssions) {
			if (mtype == MISSIONTYPE.COMBO) {
				if (!comboDic.ContainsKey (ComboDist) || comboDic [ComboDist] < ComboCountDist) {
					isWin = false;
				}
			}
			if (mtype == MISSIONTYPE.SPECIALCLEAR) {
				if (specialCount < SpecialCountDist ) {
					isWin = false;
				}
			}
			if ( !NeedEndless && _checkBallClear) 
				isWin = false;
			if ( mtype == MISSIONTYPE.SCOREGET ) {
				if ( ScoreMgr.Instance.GetScore() < ScoreDist ) {
					isWin = false;
				}
			}
		}
		return isWin;
	}

	bool CheckContains(MISSIONTYPE mtype){
		bool find = false;
		foreach (MISSIONTYPE mission in MIssions) {
			if ( mission == mtype) {
				find = true;
				break;
			}
		}
		return find;
	}

	void CheckMissions() {
		if ( CheckIfWin (true)){
			OnWin();
		}
	}
}
