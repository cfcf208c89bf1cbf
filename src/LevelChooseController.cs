/*
 * Runs the level selection map: a vertically scrolling strip of level buttons and chapter doors
 * whose states come from the player's progress. Start works out the next unlocked level, scrolls
 * near its button, sets door and button states, and opens the prepare panel for a level requested
 * through the static LevelToOpen. Taps open the prepare panel for reachable levels or show chapter
 * messages, and drags move the strip with momentum that Update decays each frame. Both input
 * handlers do nothing while any dialog or panel is active, and taps also wait on Player.isCanTap
 * and isButtonPressed.
 */
using UnityEngine;

/// <summary>
/// Level choose controller.
/// 管理ChapterChooseScene上的类，总管理。
/// </summary>
public class LevelChooseController : MonoBehaviour 
{
	/// <summary>
	/// Caps the next-unlocked level computed in Start.
	/// </summary>
	private const int MAXLEVEL = 56;

	/// <summary>
	/// Set from outside before the scene loads; any value above zero makes Start open that level's
	/// prepare panel.
	/// </summary>
	public static int LevelToOpen=-1;

	/// <summary>
	/// Vertical scroll offset, kept within [-11900, 0] by the drag and inertia code and applied by
	/// OnMoved.
	/// </summary>
	float offsetY;
	/// <summary>
	/// Fling speed set when a drag ends and reduced in Update until it reaches zero.
	/// </summary>
	float speedY;
	bool isDraging;
	Vector3 oriPos;
	int unlockedLevel=1;
    public Transform bgTransform;
    public GameObject headSprite; //当前解锁关卡下的魔王尸体

	public LevelButton[] buttons;

	public tk2dSpriteAnimator[] chapters;

    public BoxCollider[] chaptersBoxCollider;

	public PreparePanel preparePanel;



    public ParticleSystem guangquanPar;

	public ChapterStar chapterStar;

	public LevelChooseDialog dialog;

	public UITexture  headImgTexture;

	public BuyLiveDialog buyLiveDialog;

	public GoldItemMgr goldItemMgr;

	public BuyGiftDialog buyGiftDialog;

	public BaseModuleScript settingModuleScript;

    public GameObject buyRoleDialog;

    /// <summary>
    /// Cleared on any finger up; while it is true, OnTap ignores taps.
    /// </summary>
    public static bool isButtonPressed = false;

	// Use this for initialization
	void Start () 
	{
		offsetY=0;
		speedY=0;
		isDraging=false;

		// Base position with y zeroed, so the strip's vertical placement comes only from offsetY.
		oriPos=this.transform.position;
		oriPos.y=0;

		// The next playable stage is one past the highest cleared stage; e.g. MaxStageId 12 gives
		// 13.
		unlockedLevel=Player.Instance.MaxStageId+1;
		Player.Instance.isCanTap = true;
		if(unlockedLevel>MAXLEVEL)
		{
			unlockedLevel=MAXLEVEL;
		}
		
		if(unlockedLevel > 0 && unlockedLevel <buttons.Length+1)
		{
			// Initial offset comes from the next level's button height plus fixed adjustments;
			// unlike drag offsets, it is not clamped here.
			offsetY=-buttons[unlockedLevel-1].gameObject.transform.position.y-350+10*unlockedLevel;
		}
	
        SetChapters();
        SetButtons();		
        OnMoved();
        
        // Makes the prepare panel start hidden with its anchors shown before any LevelToOpen
        // reopening.
        preparePanel.OnBack();
		
		if(LevelToOpen>0)
		{
			OpenPreparePanel(LevelToOpen);
		}
		
		chapterStar.Refresh ();
        LoadImgs.LoadPersistentDataPathImg("head", Application.persistentDataPath + "/" + Player.Instance.PlayerId, headImgTexture);
    }

    /// <summary>
    /// Sets the chapters.
    /// </summary>
    private void SetChapters()
    {
        Player player = Player.Instance;
        // Doors before the highest chapter play door3 with no collider; the highest chapter's door
        // plays door2 and is tappable only once all 8 of its stages are cleared (e.g. MaxChapterId
        // 2 needs MaxStageId 16); later doors play door1.
        for (int chapterId = 1; chapterId <= chapters.Length; chapterId++)
        {
            if (chapterId < player.MaxChapterId)
            {
                chapters[chapterId - 1].Play("door3");
                chaptersBoxCollider[chapterId - 1].enabled = false;
            }
            else if (chapterId == player.MaxChapterId && player.MaxStageId == player.MaxChapterId * 8)
            {
                chapters[chapterId - 1].Play("door2");
                chaptersBoxCollider[chapterId - 1].enabled = true;
            }
            else
            {
                chapters[chapterId - 1].Play("door1");
                chaptersBoxCollider[chapterId - 1].enabled = false;
            }
        }
    }

    /// <summary>
    /// Sets the buttons.
    /// </summary>
    private void SetButtons()
    {
        Player player = Player.Instance;
        for (int i = 1; i <= buttons.Length; i++)
        {
            int star = 0;
            int chapterId = 0;
            // Maps a level to its chapter in groups of 8: level 8 gives chapter 1, level 9 gives
            // 2, level 16 gives 2.
            if (i % 8 == 0)
            {
                chapterId = i / 8;
            }
            else
            {
                chapterId = i / 8 + 1;
            }
            PlayerStage playerStage = player.GetPlayerStage(chapterId, i);
            star = playerStage == null ? 0 : playerStage.Star;
            if (i <= player.MaxStageId +1)
            {
                // The next level stays locked when it belongs to a chapter not yet opened; e.g.
                // MaxStageId 16 with MaxChapterId 2 locks level 17.
                if (i == player.MaxStageId + 1 && i > player.MaxChapterId * 8)
                {
					buttons [i - 1].SetUp("lock");
                }
                else
                {
                    buttons[i - 1].SetUp("unlock", star);
                    // Every earlier unlocked level hides the ring particle and head marker, and
                    // the next level shows them at its button; when the next level is locked they
                    // stay hidden.
                    if (i == player.MaxStageId + 1)
                    {
                        this.guangquanPar.gameObject.SetActive(true);
                        this.guangquanPar.transform.position = buttons[i - 1].gameObject.transform.position;
                        headSprite.SetActive(true);
                        headSprite.transform.position = buttons[i - 1].gameObject.transform.position + new Vector3(-40, 40, 0);
                    }
                    else
                    {
                        this.guangquanPar.gameObject.SetActive(false);
                        headSprite.SetActive(false);
                    }
                }
            }
            else
            {
			    buttons[i-1].SetUp("lock");
            }
        }
    }
	
	/// <summary>
	/// Backs to main.
	/// </summary>
	public void BackToMain(){
		
	}

    public void OnFingerUp(FingerEvent e)
    {
        isButtonPressed = false;
    }
	
	/// <summary>
	/// Raises the tap event.
	/// 点击事件，如果点击到按钮，并且按钮合法。初始化预开始面板
	/// </summary>
	/// <param name="e">E.</param>
	public void  OnTap(TapGesture e)
	{
		if(!preparePanel.gameObject.activeSelf && !dialog.gameObject.activeSelf &&
		   Player.Instance.isCanTap && !isButtonPressed && !buyLiveDialog.gameObject.activeSelf
		   && !goldItemMgr.gameObject.activeSelf && !buyGiftDialog.gameObject.activeSelf
           && !settingModuleScript.gameObject.activeSelf)
        {
            // The buy-role dialog counts as closed only while its local y is above 200.
            if (buyRoleDialog.transform.localPosition.y > 200f)
            {
                if (e.Selection != null && e.Selection.name.Contains("LevelButton"))
                {

                    int _level = 1;

                    // A button name without a parseable number after "LevelButton" falls back to
                    // level 1.
                    try
                    {
                        _level = int.Parse(e.Selection.name.Substring("LevelButton".Length));
                    }
                    catch
                    {

                    }

                    Player player = Player.Instance;
                    int chapterId = 0;
                    if (_level % 8 == 0)
                    {
                        chapterId = _level / 8;
                    }
                    else
                    {
                        chapterId = _level / 8 + 1;
                    }

                    // Opens only levels up to the next unlocked one and only within an opened
                    // chapter.
                    if (_level <= player.MaxStageId + 1 && chapterId <= player.MaxChapterId)
                    {
                        OpenPreparePanel(_level);
                    }
                }
                // Any name containing "Chapter" shows the star requirement of the highest chapter;
                // for Chapter7 the coming-soon dialog is opened afterwards as well.
                if (e.Selection != null && e.Selection.name.Contains("Chapter"))
                {
                    dialog.Open("收集" + ResourcesMgr.Instance.GetChapter(Player.Instance.MaxChapterId).Star + "颗星星开启下一章节");
                }
                if (e.Selection != null && e.Selection.name.Contains("Chapter7"))
                {
                    dialog.Open("后续关卡尽请期待");
                }
            }
		}
	}
	
	/// <summary>
	/// Opens the prepare panel.
	/// </summary>
	/// <param name="_level">_level.</param>
	public void OpenPreparePanel(int _level)
	{
		preparePanel.gameObject.SetActive(true);
		// Passes the button's stored star count; _level must be between 1 and the number of
		// buttons.
		preparePanel.SetUp(_level,buttons[_level-1].NumStars);
	}
	
    private float startTime = 0.0f;

	/// <summary>
	/// Raises the drag event.
	/// </summary>
	/// <param name="gesture">Gesture.</param>
	public void  OnDrag(DragGesture gesture)
	{
		if(!preparePanel.gameObject.activeSelf && !dialog.gameObject.activeSelf && !buyLiveDialog.gameObject.activeSelf &&
		   !goldItemMgr.gameObject.activeSelf && !buyGiftDialog.gameObject.activeSelf
           && !settingModuleScript.gameObject.activeSelf)
        {
            if (buyRoleDialog.transform.localPosition.y > 200f)
            {
                if (gesture.Phase == ContinuousGesturePhase.Updated)
                {
                    offsetY += gesture.DeltaMove.y;

                    offsetY = Mathf.Clamp(offsetY, -11900, 0);
                    OnMoved();
                }
                if (gesture.Phase == ContinuousGesturePhase.Started)
                {
                    isDraging = true;

                    startTime = Time.time;
                }
                if (gesture.Phase == ContinuousGesturePhase.Ended)
                {
                    isDraging = false;

                    float timeDiff = Time.time - startTime;
                    // Fling speed is the total vertical movement divided by the drag duration;
                    // e.g. 600 units over 0.5 s gives 1200 per second.
                    speedY = gesture.TotalMove.y / timeDiff;
                }
            }
		}
	}
    
	// Update is called once per frame
	void Update () 
	{

		if(!isDraging && speedY!=0)
		{

			// Speed shrinks by 5% per frame and snaps to zero inside ±10; e.g. 1200 takes about 94
			// frames to drop below 10.
			speedY*=0.95f;
			if(speedY<10 && speedY>-10)
			{
				speedY=0;
			}
			offsetY+=speedY*Time.deltaTime;
			offsetY=Mathf.Clamp(offsetY,-11900,0);
			OnMoved();
		}
	}
	
	void  OnMoved()
	{
		this.transform.position=oriPos+ Vector3.up*offsetY;
        // The background moves at 80% of the strip's offset; e.g. an offset of -1000 puts it 800
        // below the base position.
        bgTransform.position = oriPos + Vector3.up * offsetY * 0.8f;
	}
}
