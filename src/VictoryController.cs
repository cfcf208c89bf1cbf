/*
 * Tracks a level's win conditions. Start loads targets from the stage's victory-condition list,
 * and the On callbacks count clears, combos or score and call MonsterListMgr.OnGameWin once a
 * target is met. Tutorial levels, and conditions the stage lacks, are ignored.
 */
using UnityEngine;

public class VictoryController : SingletonDestroyable<VictoryController> {
	float lastTime = 0;
	float startTime = -1,limitTime = 10000;
	int numCombo = 0;
	int tarNumCombo = 99999,tarComboKind = 1;
	int numCleared = 0;
	int tarNumClear = 99999,tarKind = 0;
	int tarScore = 99999;

	public static VictoryController Instance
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
	void Start () {
		// Resets every target to a high default first, so a condition the stage does not list
		// keeps an out-of-reach target.
		startTime = -1;
		limitTime = 10000;
		numCombo = 0;
		tarScore = 99999;
		tarNumCombo = 99999;
		tarComboKind = 1;
		numCleared = 0;
		tarKind = 0;
		tarNumClear = 99999;

		if(LevelMgr.Instance.IsTutorialLevel()) return;

		foreach(VictoryCondition vc in MonsterCreator.Instance.Stage.GetVictoryConditionList())
		{
			switch((CONDITIONKIND)vc.VictoryConditionId)
			{
				case CONDITIONKIND.CLEARBIRD:
				tarNumClear = vc.Value1;
				tarKind = vc.Value2;
				break;
				case CONDITIONKIND.COMBO:
				tarNumCombo = vc.Value1;
				tarComboKind = vc.Value2;
				break;
				case CONDITIONKIND.SCORE:
				tarScore = vc.Value1;
				break;
				case CONDITIONKIND.TIMELIMIT:
				startTime = Time.time;
				limitTime = vc.Value1;
				break;
				case CONDITIONKIND.DEFEATBAD:
				break;
				case CONDITIONKIND.SAVE:
				break;
			}
		}
	}

	public void OnBirdCleared(int kind)
	{
		if(LevelMgr.Instance.IsTutorialLevel()) return;
		if(!MonsterCreator.Instance.Stage.HasCondition(CONDITIONKIND.CLEARBIRD)) return;
		// Only clears of the target kind count; with a target of 5, the fifth match wins, and each
		// later match calls OnGameWin again.
		if(kind != tarKind) return;
		numCleared++;
		if(numCleared >= tarNumClear)
		{
			MonsterListMgr.Instance.OnGameWin();
		}
	}

	public void OnScoreChanged(int score)
	{
		if(LevelMgr.Instance.IsTutorialLevel()) return;
		if(!MonsterCreator.Instance.Stage.HasCondition(CONDITIONKIND.SCORE)) return;
		// Strictly greater: with a target of 1000, a score of 1000 does not win but 1001 does.
		if(score > tarScore)
		{
			MonsterListMgr.Instance.OnGameWin();
		}
	}

	public void OnComboChanged(int comboKind)
	{
		if(LevelMgr.Instance.IsTutorialLevel()) return;
		if(!MonsterCreator.Instance.Stage.HasCondition(CONDITIONKIND.COMBO)) return;
		// Combos below the target kind are ignored; higher kinds count too.
		if(comboKind < tarComboKind) return;
		numCombo++;
		if(numCombo >= tarNumCombo)
		{
			MonsterListMgr.Instance.OnGameWin();
		}
	}

	
	// Update is called once per frame
	void Update () {
		if(startTime > 0)
		{
			if(Time.time - lastTime > 1.0f)
			{
				lastTime = Time.time;
			}
		}

	}
}
