/*
 * Shows a stage preparation panel by moving it into view and the main UI panel out of view,
 * swapping the two cameras' depths and raising the background widget's depth, and Close undoes
 * each of these steps. OpenPreparedPanel loads the stage for the player's current chapter, picks
 * the map thumbnail sprite, fills up to three victory-condition slots and disables finger gestures
 * while the panel is up. Start must run before OpenPreparedPanel, since it finds the cameras and
 * the UI panel and loads the chapter's thumbnail atlas. Play spends one health and loads the
 * chosen level through the loading scene.
 */
using UnityEngine;

public class FighterPreparedPanel : MonoBehaviour
{
    public UILabel levelLabel;
    public UISprite map;
    private int level;
    public GameObject background;

    /// <summary>
    /// Background widget depth saved in OpenPreparedPanel and restored in Close.
    /// </summary>
    private int depth;
    private Camera foregroundCamera;
    private Camera backgroundCamera;
    private GameObject uiPanel;

    public FingerGestures gestures;

    public ShieldButton shieldButton;

    //竞赛任务描述
    public GameObject task1;
    public GameObject task2;
    public GameObject task3;

    UIAtlas atlas;

    /// <summary>
    /// Parking spot: the panel sits here while closed, and the main UI panel is moved here while
    /// the panel is open.
    /// </summary>
    private Vector3 orgPosition = new Vector3(0,1000,0);

    void Start()
    {
        foregroundCamera = GameObject.Find("ForegroundCamera").GetComponent <Camera>();
        backgroundCamera = GameObject.Find("BackgroundCamera").GetComponent <Camera>();

        uiPanel = GameObject.Find("UIPanel");
        Debug.Log("MapThumbnail/Chapter" + Player.Instance.CurChapter + "Thumbnail-Atlas");
        map.atlas = Resources.Load("MapThumbnail/Chapter" + Player.Instance.CurChapter + "Thumbnail-Atlas",
                                   typeof(UIAtlas)) as UIAtlas;

        UIWidget taskBar = GameObject.Find("TaskBottom").GetComponent<UIWidget>();
        taskBar.width = Screen.width;
    }

    void Update()
    {
    }

    public void OpenPreparedPanel(int stageId)
    {
        int curChapter = Player.Instance.CurChapter;

        Stage stage = ResourcesMgr.Instance.GetStage(curChapter, stageId);         

        // Sprite names follow chapter and stage, e.g. chapter 2, stage 5 gives "chapter2-5",
        // looked up in the atlas loaded in Start.
        map.spriteName = "chapter" + curChapter + "-" + stageId;

        // Rendering order of the two cameras is swapped here and swapped back in Close.
        foregroundCamera.depth = 0;
        backgroundCamera.depth = 1;

        transform.localPosition = Vector3.zero;
        uiPanel.transform.localPosition = orgPosition;
        level = stageId;

        levelLabel.text = "Level  " + stageId;

        depth= background.GetComponent<UIWidget>().depth;
        background.GetComponent<UIWidget>().depth = 50;

        ShowConditionVictory(stage);

        FingerGesturesDisable();

        shieldButton.OpenShieldButton();
    }

    private void ShowConditionVictory(Stage stage)
    {
        System.Collections.Generic.List<VictoryCondition> conditions = stage.GetVictoryConditionList();

        int len = conditions.Count;

        // Conditions beyond the third are not shown; e.g. four conditions fall to the default
        // branch and only the first three descriptions appear.
        switch (len)
        {
            case 0:
                this.task1.SetActive(false);
                this.task2.SetActive(false);
                this.task3.SetActive(false);
                break;
            case 1:
                this.task1.SetActive(true);
                this.task1.GetComponentInChildren<UILabel>().text = conditions[0].Description;
                this.task2.SetActive(false);
                this.task3.SetActive(false);
                break;
            case 2:
                this.task1.SetActive(true);
                this.task1.GetComponentInChildren<UILabel>().text = conditions[0].Description;
                this.task2.SetActive(true);
                this.task2.GetComponentInChildren<UILabel>().text = conditions[1].Description;
                this.task3.SetActive(false);
                break;
            case 3:
            default:
                this.task1.SetActive(true);
                this.task1.GetComponentInChildren<UILabel>().text = conditions[0].Description;
                this.task2.SetActive(true);
                this.task2.GetComponentInChildren<UILabel>().text = conditions[1].Description;
                this.task3.SetActive(true);
                this.task3.GetComponentInChildren<UILabel>().text = conditions[2].Description;
                break;
        }
        
    }

    private void FingerGesturesEnable()
    {
        if (gestures != null)
        {
            gestures.enabled = true;
        }
    }

    private void FingerGesturesDisable()
    {
        if (gestures != null)
        {
            gestures.enabled = false;
        }
    }

    public void Play()
    {
        // One health is spent per Play, and the level name passed on is the stage number as a
        // string, e.g. "5".
        Player.Instance.AddHealth(-1);
        LevelMgr.Instance.LoadLevelByLoading(string.Empty + level);
    }

    public void Close()
    {
        // Reverses each step of OpenPreparedPanel: positions, background depth, camera depths,
        // gestures and the shield button.
        transform.localPosition = orgPosition;
        uiPanel.transform.localPosition = Vector3.zero;

        background.GetComponent<UIWidget>().depth = depth;
        foregroundCamera.depth = 1;
        backgroundCamera.depth = 0;

        FingerGesturesEnable();

        shieldButton.CloseShieldButton();
    }
}
