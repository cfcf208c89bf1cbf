/*
 * Pre-game screen. Open moves it to the origin and refreshes the cannon info and the skill shop;
 * Close moves it back to the position captured in Start. StartGame asks PlayerDAO to start a game
 * through the processor. On success, a live icon flies to the play button; when it lands,
 * LiveMoveOnComplete plays effects and invokes Play half a second later, which loads the level
 * through the loading screen.
 */
using UnityEngine;

public class PreparedModuleScript : BaseModuleScript {
	private FightMode fightMode;
	private SceneMode sceneMode;
	private Vector3 initPosition;
	
	public UISprite modeSprite;
	public PreparedCannonInfo preparedCannonInfo;
	public UIButton playerButton;
	public ParticleSystem playParticle;
	public LiveInfosScript liveInfos;
	public GameObject live;
	public UIRoot uiRoot;
	private Vector3 localScale;

	public Dialog dialog;
	public Load load;

	public PreparedItemInfoMgr preparedItemInfoMgr;

	public ShieldPlayButton shieldPlayButton;

	public UIPanel panel;

	public UIPanel uiPanel;
	
	private NetThreadProcessor processor = new NetThreadProcessor();
	// Use this for initialization
	void Start () {
		shieldPlayButton.CloseButton ();
		initPosition = transform.localPosition;

		// The factor is 2 divided by the root's manual height, multiplied into each panel scale
		// component. With a manual height of 640 the factor is 0.003125.
		float scale = 2.0f / uiRoot.manualHeight;
		Vector3 panelLocalScale = PanelAdaptionScript.GetLocalScale ();
		localScale = new Vector3 (panelLocalScale.x * scale, panelLocalScale.y * scale, panelLocalScale.z * scale);
		SoundMgr.Instance.LoadSound ("useLive");
	}
	
	// Update is called once per frame
	void Update () {
		processor.Process ();
	}

	public override void Open() {
		gameObject.SetActive (true);
		transform.localPosition = Vector3.zero;
		preparedCannonInfo.Refresh ();
		preparedItemInfoMgr.Refresh ();
		panel.Refresh ();
		uiPanel.Refresh ();
	}

	public override void Close() {
		transform.localPosition = initPosition;
		gameObject.SetActive (false);
	}

	public void StartGame() {
		Time.timeScale = 1f;
		Player player = Player.Instance;
		processor.dialog = dialog;
		processor.load = load;
		processor.threadProcess = () => {
			player.GetPlayerDao().StartGame(player, -1, 1);
		};
		// Opens the buy module for lives.
		processor.dialogProcess = () => {
			OpenModule(Module.BuyModule, ItemType.Live);
		};
		processor.succProcess = () => {
			liveInfos.Refresh();
			shieldPlayButton.OpenButton();
			UISprite lastRedLive = liveInfos.GetLastRedLive();
			// Without a red live no icon flies, so Play is never invoked from this path.
			if (lastRedLive != null) {
				live.SetActive(true);
				live.transform.position = lastRedLive.transform.position;
				Vector3 toPosition = playerButton.transform.position;
				iTween.MoveTo(live, iTween.Hash("position",  toPosition, "time", 1f, "easetype", iTween.EaseType.linear,
				                                "oncomplete", "LiveMoveOnComplete", "oncompletetarget", gameObject));
				// The play button stays disabled until the flight ends.
				playerButton.enabled = false;
			} else {
			}
		};
		
		processor.OpenLoadAndStartThread ();
	}

	public void LiveMoveOnComplete() {
		playerButton.enabled = true;
		live.SetActive (false);
		playParticle.Play ();
		SoundMgr.Instance.PlaySound ("useLive", false);
		Invoke ("Play", 0.5f);
	}

	public void SetFightMode(FightMode fightMode) {
		this.fightMode = fightMode;
		UpdateModeSprite ();
	}

	public void SetSceneMode(SceneMode sceneMode) {
		this.sceneMode = sceneMode;
	}

	public void Play() {
		LevelMgr.Instance.LevelToLoad = "-1";
		LevelMgr.Instance.LoadLevelByLoading ("-1");
		// Stops the menu music that MainSceneScript starts.
		SoundMgr.Instance.StopSound ("m4");
	}

    private void UpdateModeSprite() {
    	switch (fightMode) {
    		case FightMode.PK:
    			modeSprite.spriteName = "font-pk";
    			break;
    		case FightMode.SOLO:
    			modeSprite.spriteName = "font-solo";
    			break;
    	}
    }

    /// <summary>
    /// On returning through the module stack, only the cannon info is refreshed.
    /// </summary>
    public override void Refresh() {
    	preparedCannonInfo.Refresh ();
    }
}
