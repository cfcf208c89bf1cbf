/*
 * Shows the end-of-round result. Init fills the labels and counts the score up from zero with an
 * iTween value tween. When the count ends, ScoreComplete and ProgComplete call each other to fill
 * the level bar once per level gained, and each level passed adds its rewards. addLevel,
 * lastPercent and distProgValue carry the bar state between those callbacks. isLevelUped and the
 * reward totals decide what ShowLevelUpPanel opens later, and a record check runs half a second
 * after Init.
 */
using UnityEngine;
using UnityEvvira;

public class LostPanel : MonoBehaviour {

    public UILabel nowScoreLabel;
    public UILabel nowScoreLabel2;
    public UILabel maxScoreLabel;
    public UILabel levelLabel;
    public UILabel goldLabel;

    public UISlider levelProg;

    public StarShower starUI;

    public UILabel addExpLabel;

    public UILabel goldAdd;
    public UILabel scoreAdd;

    public UILabel lostLabel;

    public ParticleSystem overPar;

    public GameObject winPanel;
    public GameObject lostPanel;

    public UISprite histroyHighestSprite;
    public UISprite weekHighestSprite;

    public Animation histroyAnim;
    public Animation weekAnim;
    private bool isGrowing;
    /// <summary>
    /// Bar value the next fill starts from: the exp fraction before the round for the first fill,
    /// then 0 for every later fill.
    /// </summary>
    private float lastPercent;
    /// <summary>
    /// Levels still to animate. It starts as the levels gained this round, drops by one per fill
    /// and ends at -1 when the chain stops.
    /// </summary>
    private int addLevel;
    private int numHealth;
    private int numGold;
    private int numDimand;
    private float addScore;
    
    /// <summary>
    /// Set once any passed level's reward is added, so ShowLevelUpPanel opens the level-up popup
    /// instead of the friend check.
    /// </summary>
    private bool isLevelUped = false;

    /// <summary>
    /// Target of the next bar fill: 1 while whole levels remain, otherwise the player's current exp
    /// fraction.
    /// </summary>
    private float distProgValue = -1;
    
    // Use this for initialization
    void Start() {
        SoundMgr.Instance.LoadSound("num");
        SoundMgr.Instance.LoadSound("bestScore");
        SoundMgr.Instance.LoadSound("jiayou");
        SoundMgr.Instance.LoadSound("zan");
        addLevel = 0;
        lastPercent = 0;
    }

    private int CalcExp() {
        return InGameUI.Instance.GetAddedExp();
    }

    /// <summary>
    /// Call this each time the panel is shown, because it clears the reward totals and the level-up
    /// flag from the previous round. lastExp and lastLevel are the values before the round, while
    /// Player.Instance already holds the values after it.
    /// </summary>
    public void Init(int lastExp, int lastLevel, int score, int gold, float prog, bool isWin = false, int numStar = 1) {
        // 初始化信息
        numHealth = 0;
        numGold = 0;
        numDimand = 0;
        addScore = 0;
        isLevelUped = false;
        winPanel.SetActive(true);
        lostPanel.SetActive(false);
        if (isWin) {
            starUI.gameObject.SetActive(true);
            nowScoreLabel2.gameObject.SetActive(true); nowScoreLabel.gameObject.SetActive(true);
            nowScoreLabel.text = string.Empty;
            maxScoreLabel.gameObject.SetActive(true);
            maxScoreLabel.text = "第 " + LevelMgr.Instance.GetCurLevel() + " 关";
            starUI.SetUp(LevelConfig.Star);
            Debug.Log(LevelConfig.Star);

            goldLabel.text = "+" + gold.ToString();
            levelLabel.text = "LV." + lastLevel.ToString();
            addExpLabel.text = "+" + CalcExp();
            
            float goldAddition = PlayerTool.GetBuffDelta(Skill.GOLDPOWER);
            goldAdd.text = (int)(goldAddition * 100) + "%";

            // Bonuses multiply, and the final 1 is taken away to get a percentage. Example: a
            // level bonus of 0.1 and a skill bonus of 0.2 with no buff give 1.1 * 1.2 * 1 - 1 =
            // 0.32, shown as "32%" after the int cast truncates.
            float scoreAddition = (1 + PlayerTool.GetLevelScoreAdd(Player.Instance.Level)) *
                            (Player.Instance.GetSkillAdd(Skill.SCOREPOWER) + 1) *
                            (1 + PlayerTool.GetBuffDelta(Skill.SCOREPOWER)) - 1;
            scoreAdd.text = (int)(scoreAddition * 100) + "%";

            if (lostLabel != null) {
                lostLabel.text = "继续闯关";
            }
        } else {
            starUI.gameObject.SetActive(false);
            nowScoreLabel2.gameObject.SetActive(false);
            nowScoreLabel.gameObject.SetActive(true);
            maxScoreLabel.gameObject.SetActive(true);
            maxScoreLabel.text = "历史最高分:" + Player.Instance.MaxScore;

            goldLabel.text = "+" + gold.ToString();
            levelLabel.text = "LV." + lastLevel.ToString();
            addExpLabel.text = "+" + CalcExp();

            float goldAddition = PlayerTool.GetBuffDelta(Skill.GOLDPOWER);
            goldAdd.text = (int)(goldAddition * 100) + "%";

            float scoreAddition = (1 + PlayerTool.GetLevelScoreAdd(Player.Instance.Level)) *
                            (Player.Instance.GetSkillAdd(Skill.SCOREPOWER) + 1) *
                            (1 + PlayerTool.GetBuffDelta(Skill.SCOREPOWER)) - 1;
            scoreAdd.text = (int)(scoreAddition * 100) + "%";
        }
        
        // 初始化进度条
        Level lastLevelData = ResourcesMgr.Instance.GetLevel(lastLevel);
        // The gap between the player's level now and lastLevel sets how many bar fills run after
        // the score count.
        addLevel = Player.Instance.Level - lastLevel;
        // Example: 30 exp out of a 120-exp requirement starts the bar at 0.25.
        lastPercent = ((float)lastExp / (float)ResourcesMgr.Instance.GetLevelExp(lastLevel));
        levelProg.value = lastPercent;

		// ignoretimescale keeps the count running even when timeScale is 0. ScoreComplete then
		// starts the bar chain.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", (float)score, "time", 1.0f, 
		                                       "onupdate", "OnScoreUpdate", "oncomplete", "ScoreComplete", "ignoretimescale", true));

        // With no level gained, the only fill stops at the current exp fraction. Otherwise the
        // first fill runs to full.
        distProgValue = addLevel > 0 ? 
            1 : ((float)Player.Instance.Exp / (float)ResourcesMgr.Instance.GetLevelExp(Player.Instance.Level));
		
        SoundMgr.Instance.PlaySound("num", false);

        Time.timeScale = 1;
	    overPar.Play();

        // A missing UIPanel throws here. The catch only logs, so the tweens already started keep
        // running.
        try {
            gameObject.GetComponent<UIPanel>().Refresh();
        } catch {
            Debug.Log(">>>panel refresh failed");
        }
            
        Invoke("HighestScore", 0.5f);
    }

    private void HighestScore() {
        // Only the first matching case plays: history record, then week record, then the cheer for
        // an endless level or a normal level.
        if (InGameUI.Instance.CheckIsHistoryHighest()) {
            histroyHighestSprite.gameObject.SetActive(true);
            histroyAnim.Play();
            SoundMgr.Instance.PlaySound("bestScore", false);
            SoundMgr.Instance.PlaySound("zan", false);
        }
        else if (InGameUI.Instance.CheckIsWeekHighest()) {
            weekHighestSprite.gameObject.SetActive(true);
            weekAnim.Play();
            SoundMgr.Instance.PlaySound("bestScore", false);
            SoundMgr.Instance.PlaySound("zan", false);
        }
        else if (LevelMgr.Instance.IsEndlessLevel()) {
            SoundMgr.Instance.PlaySound("jiayou", false);
        }
        else if (LevelMgr.Instance.IsNormalLevel()) {
            SoundMgr.Instance.PlaySound("zan", false);
        }
    }

    /// <summary>
    /// Reward keys 2, 1 and 3 add to numDimand, numGold and numHealth, summed over every passed
    /// level. addScore is replaced each time, so it keeps only the last added level's ScoreAddition
    /// as a percent.
    /// </summary>
    private void AddReward(int level) {
        Level levelData = ResourcesMgr.Instance.GetLevel(level);
        if (levelData.Reward.ContainsKey(2)) {                
            numDimand += levelData.Reward[2];
        }
        if (levelData.Reward.ContainsKey(1)) {
            numGold += levelData.Reward[1];
        }
        if (levelData.Reward.ContainsKey(3)) {
            numHealth += levelData.Reward[3];
        }
        
        addScore = levelData.ScoreAddition * 100;
    }

    public void OnLost(int level = 1) {
        if (lostLabel != null) {
            lostLabel.text = "再试一次";
        }

        winPanel.SetActive(false);
        lostPanel.SetActive(true);
    }

    public void ShareScore() {
        Debug.Log(">>>fdsaf");
        overPar.gameObject.SetActive(false);
        StartCoroutine(LoadImgs.GetCapture());
    }

    /// <summary>
    /// Runs one bar fill per call, and ProgComplete calls it again until addLevel drops below zero.
    /// Example: old level 3, now level 5, so addLevel is 2. The bar fills to 1 and adds level 3's
    /// rewards, fills to 1 and adds level 4's, then fills from 0 to the current exp fraction with
    /// no reward, leaving addLevel at -1.
    /// </summary>
    void ScoreComplete() {
        // With no exp gained, the bar stays at its starting value and the chain never starts.
        if (InGameUI.Instance.GetAddedExp() < 1) {
            return;
        }

        iTween.ValueTo(gameObject, iTween.Hash("from", lastPercent, "to", distProgValue, "time", 0.3f, 
		                                       "onupdate", "OnProgUpdate", "oncomplete", "ProgComplete", "ignoretimescale", true));

        if (addLevel > 0) {
            AddReward(Player.Instance.Level - addLevel);
            isLevelUped = true;
        } 

        addLevel --;

        // Every fill after the first starts from an empty bar.
        lastPercent = 0.0f;
    }
    
    // 将数据填充在面板上
    void OnScoreUpdate(float score) {
        nowScoreLabel.text = ((int)score).ToString();
        nowScoreLabel2.text = "得分:" + ((int)score).ToString();
    }

    /// <summary>
    /// Shows the level just reached (player level minus the remaining addLevel) and sets the target
    /// before starting the next fill.
    /// </summary>
    void ProgComplete() {
        if (addLevel > -1) {
            levelLabel.text = "LV." + (Player.Instance.Level - addLevel).ToString();
            distProgValue = addLevel > 0 ?
                1 : ((float)Player.Instance.Exp / (float)ResourcesMgr.Instance.GetLevelExp(Player.Instance.Level - addLevel));

            ScoreComplete();
        }
    }

    /// <summary>
    /// Uses the totals that the fills added up, so it should run after the bar chain ends.
    /// </summary>
    public void ShowLevelUpPanel() {
        if (isLevelUped) {
            InGameUI.Instance.ShowLevelUpPanel(numDimand, numGold, numHealth, addScore);
        }
        else {
            InGameUI.Instance.CheckIfOverFriend();
        }
    }

    void OnProgUpdate(float prog) {
        levelProg.value = prog;
    }
}
