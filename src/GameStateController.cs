/*
 * Runs the in-game state machine and the round countdown. ChangeToState runs the entry hook for
 * the new state and then stores it, so each hook still sees the old state. TALK pauses the monster
 * list, START leads to RUN after 2.5 seconds, and RUN starts the timer. Update takes time off once
 * per second of game time, plays the alert near the end, decides loss at zero, and updates either
 * a progress bar or an mm:ss text. LevelConfig may later reset the maximum time and base rate
 * through SetMaxTime and SetTimeDeltaBase.
 */
using UnityEngine;

public class GameStateController : SingletonDestroyable<GameStateController> {

	public new static GameStateController Instance { 
		get { 
			return mInstance; 
		} 
		set { 
			mInstance = value;
		} 
	}

	public ParticleSystem timePar;

	/// <summary>
	/// Written only by ChangeToState and SetState; SetState skips the entry hooks.
	/// </summary>
	GameState gameState; 
	
	public bool NeedTiming; // 需要计时
	float lastTime;
	bool isTiming = false;
	bool isTicking = false;
	float maxTime = 100;
	float leftTime = 100;
	
	float timeDeltaBase = 1;
	
	void Awake(){
		NeedTiming = true;
	}
	// Use this for initialization
	void Start () {
		SoundMgr.Instance.LoadSound ("timeAlert");
		ChangeToState (GameState.TALK);
		if (LevelMgr.Instance.IsTutorialLevel ()) {
			maxTime = 30;
		} else {
			// Skill and buff bonuses scale the time. With a skill of 0.2 and a buff of 0.1: 60 ×
			// 1.2 × 1.1 = 79.2 seconds.
			maxTime = 60 * (1 + Player.Instance.GetSkillAdd (Skill.TIMEPOEWR)) * (1 + PlayerTool.GetBuffDelta (Skill.TIMEPOEWR));
		}
		leftTime = maxTime;

		lastTime = Time.time;
		isTiming = false;
		isTicking = false;
	}

	public void SetMaxTime(float _time){
		maxTime = _time * (1 + Player.Instance.GetSkillAdd (Skill.TIMEPOEWR)) * (1 + PlayerTool.GetBuffDelta (Skill.TIMEPOEWR));
		leftTime = maxTime;
	}

	public void SetTimeDeltaBase(float _deltaTime){
		timeDeltaBase = _deltaTime;
	}

	void OnEnterTalk(){
		MonsterListMgr.Instance.Pause = true;
	}

	void OnEnterStart(){
		TowerMgr.Instance.OnInScene ();
		ExplosionMgr.Instance.MakePath ();
		// fadeout flash
		InGameUI.Instance.DisMask ();
		// Leads to ChangeToRun 2.5 seconds later, which enters RUN.
		Invoke ("ChangeToRun", 2.5f);
	}

	void ChangeToRun(){
		ChangeToState (GameState.RUN);
	}

	void OnEnterRun(){
		MonsterListMgr.Instance.Pause = false;
		// add timing
		isTiming = true;
	}

	void OnEnterRingRun(){
		isTiming = false;
		// The special tutorial is set up only the first time for each player name, marked by a
		// PlayerPrefs key.
		if (!PlayerPrefs.HasKey (Player.Instance.Name + "Special")) {
			PlayerPrefs.SetString (Player.Instance.Name + "Special", string.Empty);
			SpecialTutorial.SetUp ();
		}
	}

	void OnEnterEnd(){
		isTiming = false;
	}

	public void SetState(GameState _State){
		gameState = _State;
	}

	public void ChangeToState(GameState nextState){
		// TALK is checked apart from the else-if chain below; its hook runs and the state is still
		// stored.
		if (nextState == GameState.TALK) {
			OnEnterTalk();
		}
		if (nextState == GameState.START) {
			OnEnterStart ();
		} else if (nextState == GameState.RUN) {
			OnEnterRun();
		} else if (nextState == GameState.END) {
			Debug.Log(">>>GameState.END");
			OnEnterEnd ();
		} else if (nextState == GameState.RINGRUN) {
			OnEnterRingRun ();
		}
		gameState = nextState;
	}

	public GameState GetGameState(){
		return gameState;
	}
	
	public void AddTime(float delta){
		// Time added above maxTime is cut off, so leftTime never goes past the maximum.
		leftTime += delta;
		if (leftTime > maxTime * 1f) {
			leftTime = maxTime * 1f;
		}
	}
	
	public void SetTIming(bool _timing){
		isTiming = _timing;
	}

	void Tick(){
		if ( gameState == GameState.END )
			return;
		// say time
		SoundMgr.Instance.PlaySound ("timeAlert");
		timePar.Play ();
	}
	
	public float GetLeftTime(){
		return leftTime;
	}
	
	public void SetTicking(bool _isTick){
		isTicking = _isTick;
	}

	public float GetRealDeltaTime(){
		float deltaTime = timeDeltaBase;
		if (LevelMgr.Instance.IsNormalLevel ()) {
			deltaTime = 1;
		} else {
			// Faster drain in later waves. With base 1, wave index 2 and a skill of 0.1: 1 × (0.2
			// + 1.3 − 0.1) = 1.4 per tick.
			deltaTime *=  MonsterCreator.Instance.GetWaveIndex() * .1f + 1.3f - Player.Instance.GetSkillAdd(Skill.TIMESPEEDREDUCE);
		}
		return deltaTime;
	}
	
	// Update is called once per frame
	void Update () {
		// While the monster list is frozen, nothing runs and lastTime stays the same, so the next
		// check after thawing can fire at once.
		if ( !MonsterListMgr.Instance.IsFrozen() ) {
			if ( isTiming && (Time.time - lastTime >= 1) ) {
				lastTime = Time.time;
				if (NeedTiming) {
					leftTime -= GetRealDeltaTime();
					// Once less than six ticks' worth of time is left, the alert plays every
					// second; when isTicking is set, it plays at the end of the block instead.
					if ( leftTime < 6 * GetRealDeltaTime() && (!isTicking) ) {
						Tick ();
					}
					if ( leftTime <= 0 ) {
						isTicking = false;
						// 计时止，检测光球个数，如果为0则游戏结束
						if (GameObject.FindWithTag("TimeAddBonus") != null || MonsterListMgr.Instance.AttractCount() > 0) {
							leftTime = 0;
						} else {
							isTiming = false;
							if (LevelMgr.Instance.IsTutorialLevel()) {
								Messenger.Broadcast("StepAdd");
							} else {
								MonsterListMgr.Instance.OnGameLost (true);
							}
						}
					}
				}
				if ( isTicking ) {
					Tick();
				}
			}

			if (NeedTiming && !LevelMgr.Instance.IsNormalLevel()) {
				float prog = leftTime / maxTime;
				// The bar moves toward the real ratio at 0.3 per second going up and 0.1 per
				// second going down, and ignores gaps of 0.01 or less.
				if (prog -InGameUI.Instance.GetTimeProg() > 0.01f){
					InGameUI.Instance.UpdateTimeProg(InGameUI.Instance.GetTimeProg() + Time.deltaTime *.3f);
				}else if (InGameUI.Instance.GetTimeProg() - prog > 0.01f){
					InGameUI.Instance.UpdateTimeProg(InGameUI.Instance.GetTimeProg() - Time.deltaTime *.1f);
				}
			}

			if (NeedTiming && LevelMgr.Instance.IsNormalLevel()) {
				// The cast happens before the division. For example, 75.6 becomes 75, which shows
				// as "01:15".
				int min = (int)leftTime / 60;
				int sec = (int)leftTime % 60;
				string timeText = min.ToString("D2");
				timeText += ":";
				timeText += sec.ToString("D2");
				InGameUI.Instance.RefreshTimeText(timeText);

			}
		}
	}
}
