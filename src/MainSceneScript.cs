/*
 * Drives the main menu scene with a stack of module screens that records navigation. Each Open*
 * call closes the current top, pushes the new module and opens it; each Close* call pops back and
 * reopens the module underneath. Start pushes the level-choose module first, so it sits at the
 * bottom of the stack. Settings and cannon screens open as overlays without touching the stack. A
 * static start module, set through OpenStartModule before the scene loads, is opened once in Start
 * and then reset to MainModule.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainSceneScript : MonoBehaviour {
	public PreparedModuleScript preparedModuleScript;
	public CannonModuleScript cannonModuleScript;
	public BuyModuleScript buyModuleScript;
	public RoleModuleScript roleModuleScript;
	public MainModuleScript mainModuleScript;
	public TutorialModuleScript tutorialModuleScript;
	public SettingModuleScript settingModuleScript;
	public MailModuleScript mailModuleScript;
	public RewardModuleScript rewardModuleScript;
	public DailyRewardModuleScript dailyRewardModuleScript;
	public WeekRankRewardModuleScript weekRankRewardModuleScript;
	public NoticeModuleScript noticeModuleScript;
	public LevelChooseModule levelChooseModule;


	/// <summary>
	/// This is static so that a value set before the scene loads survives until Start reads it.
	/// </summary>
	private static Module startModule = Module.MainModule;

	private static object startModuleParam;

	/// <summary>
	/// Holds the navigation history; the top entry is the visible module.
	/// </summary>
	private Stack<BaseModuleScript> statck = new Stack<BaseModuleScript> ();

	private Protocol protocol;

	public Dialog dialog;
	public Load load;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;
		Player player = Player.Instance;
		SoundMgr.Instance.LoadMusic("m4");
		SoundMgr.Instance.PlaySound("m4",true);

		// Level choose must be on the stack before OpenModule runs, because the Open* paths that
		// close the current module call Peek, which throws on an empty Stack.
		statck.Push (levelChooseModule);
		cannonModuleScript.Close ();
		if(statck.Count == 1) {
			levelChooseModule.Open();
		}
		// With the default MainModule no switch case matches, so only level choose stays open.
		OpenModule (startModule, startModuleParam);
		startModule = Module.MainModule;

		// Other code can raise ShowDialog with a message to show it in this scene's dialog.
		// OnDestroy removes this listener.
		Messenger<string>.AddListener("ShowDialog", OnShowDialog);

		// In the Unity editor the player is flagged as test mode.
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
			player.testMode = true;
		}

	}

	void OnDestroy() {
		Messenger<string>.RemoveListener("ShowDialog", OnShowDialog);
	}

	void Update() {
		// Escape quits through AndroidUtil, and the A key jumps to level choose.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ShowQuitDailog();
		}
		if (Input.GetKeyDown (KeyCode.A)) {
			ChoiceLevelMode();
		}
	}

	private void OnShowDialog(string message) {
		dialog.Open(message, null);
	}

	private void ShowQuitDailog() {
		AndroidUtil.Quit ();
	}

	public void ChoiceSportFriendMode() {
		mainModuleScript.friendMode = FriendMode.SportFriend;
		mainModuleScript.sportFriendModeButton.Refresh (true);
		mainModuleScript.playerFriendModeButton.Refresh (false);
		mainModuleScript.rankInfoMgr.Refresh ();
	}
	
	public void ChoicePlayerFriendMode() {
		mainModuleScript.friendMode = FriendMode.PlayerFriend;
		mainModuleScript.sportFriendModeButton.Refresh (false);
		mainModuleScript.playerFriendModeButton.Refresh (true);
		mainModuleScript.rankInfoMgr.Refresh ();
	}

	/** share stuff*/
	public void TestShare() {
		StartCoroutine (LoadImgs.GetCapture());
	}

	public void ChoiceLevelMode() {
		OpenLevelChooseModule();
	}

	public void OpenPKPreparedModule() {
		OpenPreparedModule (FightMode.PK);
	}

	public void OpenSoloPreparedModule() {
		OpenPreparedModule (FightMode.SOLO);
	}
	
	public void OpenPreparedModule(FightMode fightMode) {
		CloseCurModule ();
		statck.Push (preparedModuleScript);
		preparedModuleScript.Open ();
		preparedModuleScript.SetFightMode (fightMode);
	}

	public void ClosePreparedModule() {
		OpenLastModule ();
		preparedModuleScript.Close ();
	}

	public void OpenTutorialModule() {
		CloseCurModule ();
		statck.Push (tutorialModuleScript);
		tutorialModuleScript.Open ();
	}

	public void GotoTutorial() {
		tutorialModuleScript.StartTutorial ();
	}

	public void CloseTutorialModule() {
		OpenLastModule ();
		tutorialModuleScript.Close ();
	}

	/// <summary>
	/// Overlays open without touching the stack, so closing them reveals the module that is still
	/// underneath.
	/// </summary>
	public void OpenSettingModule() {
		LevelChooseController.isButtonPressed = true;
		settingModuleScript.Open ();
	}

	public void CloseSettingModule() {
		settingModuleScript.Close ();
	}

	public void OpenCannonModule() {
		LevelChooseController.isButtonPressed = true;
		cannonModuleScript.Open ();
	}
	
	public void CloseCannonModule() {
		LevelChooseController.isButtonPressed = true;
		cannonModuleScript.Close ();

	}

	public void OpenBuyDiamondModule() {
		LevelChooseController.isButtonPressed = true;
		OpenBuyModule (ItemType.Diamond);
	}

	public void OpenBuyGoldModule() {
		LevelChooseController.isButtonPressed = true;
		OpenBuyModule (ItemType.Gold);
	}
	
	public void OpenBuyLiveModule() {
		LevelChooseController.isButtonPressed = true;
		OpenBuyModule (ItemType.Live);
	}

	public void OpenBuyModule(ItemType itemType) {
		// When buy is already on top, only the item list changes, so switching currency does not
		// push the module twice.
		if (statck.Peek () != buyModuleScript) {
			CloseCurModule();
			statck.Push (buyModuleScript);
			buyModuleScript.Open();
		}
		buyModuleScript.ShowItemInfoList (itemType);
	}

	public void CloseBuyModule() {
		OpenLastModule ();
		buyModuleScript.Close ();
	}

	public void OpenRoleInfo(string id) {
		CloseCurModule ();
		statck.Push (roleModuleScript);
		roleModuleScript.Open ();
		roleModuleScript.Refresh (id);
	}

	public void OpenRoleInfo(PlayerInfo playerInfo) {
		CloseCurModule ();
		statck.Push (roleModuleScript);
		roleModuleScript.Open ();
		roleModuleScript.Refresh (playerInfo);
	}

	public void CloseRoleInfo() {
		OpenLastModule ();
		roleModuleScript.Close ();
	}

	public void OpenMailModule() {
		CloseCurModule ();
		statck.Push (mailModuleScript);
		mailModuleScript.Open ();
	}

	public void CloseMailModule() {
		OpenLastModule ();
		mailModuleScript.Close ();
	}

	public void OpenRewardModule() {
		CloseCurModule ();
		statck.Push (rewardModuleScript);
		rewardModuleScript.Open ();
	}

	public void CloseRewardModule() {
		OpenLastModule ();
		rewardModuleScript.Close ();
	}

	public void OpenDailyRewardModule() {
		CloseCurModule ();
		statck.Push (dailyRewardModuleScript);
		dailyRewardModuleScript.Open ();
	}

	public void CloseDailyRewardModule() {
		OpenLastModule ();
		dailyRewardModuleScript.Close ();
	}

	public void OpenWeekRankRewardModule() {
		CloseCurModule ();
		statck.Push (weekRankRewardModuleScript);
		weekRankRewardModuleScript.Open ();
	}

	public void CloseWeekRankRewardModule() {
		OpenLastModule ();
		weekRankRewardModuleScript.Close ();
	}

	public void OpenNoticeModule() {
		CloseCurModule ();
		statck.Push (noticeModuleScript);
		noticeModuleScript.Open ();
	}

	public void CloseNoticeModule() {
		OpenLastModule ();
		noticeModuleScript.Close ();
	}

	public void OpenLevelChooseModule() {
		// Level choose is not pushed twice when it is already on top, but it is reopened either
		// way.
		if (statck.Peek () != levelChooseModule) {
			CloseCurModule ();
			statck.Push (levelChooseModule);
		}
		levelChooseModule.Open ();
	}

	public void CloseLevelChooseModule() {
		LevelChooseController.isButtonPressed = true;
		OpenLastModule ();
		levelChooseModule.Close ();
	}

	/// <summary>
	/// param must hold the type its case casts to: ItemType for buy, FightMode for prepared, string
	/// for role. Any other type throws InvalidCastException. Modules without a case, such as
	/// MainModule, do nothing.
	/// </summary>
	public void OpenModule(Module module, object param){
		switch (module) {
			case Module.BuyModule:
				OpenBuyModule((ItemType)param);
				break;
			case Module.CannonModule:
				OpenCannonModule();
				break;
			case Module.PreparedModule:
				OpenPreparedModule((FightMode)param);
				break;
			case Module.RoleModule:
				OpenRoleInfo((string)param);
				break;
			case Module.MailModule:
				OpenMailModule();
				break;
			case Module.RewardModule:
				OpenRewardModule();
				break;
			case Module.DailyRewardModule:
				OpenDailyRewardModule();
				break;
			case Module.LevelChooseModule:
				OpenLevelChooseModule();
				break;
		}
	}

	/// <summary>
	/// Sets the module that Start opens the next time this scene loads, so call it before loading
	/// the scene.
	/// </summary>
	public  static void OpenStartModule(Module module, object param) {
		startModule = module;
		startModuleParam = param;
	}

	private void CloseCurModule() {
		statck.Peek ().Close ();
	}

	/// <summary>
	/// Needs at least two entries. The leaving module is popped, and the one underneath is opened
	/// and refreshed. Close* methods call this before closing the leaving module.
	/// </summary>
	private void OpenLastModule() {
		statck.Pop ();
		statck.Peek ().Open ();
		statck.Peek ().Refresh ();
	}

	void OnEnable(){
	}

	/// <summary>
	/// Shows a single-button notice saying the feature is not yet available.
	/// </summary>
	public void CloseFunction() {
		dialog.OpenSingle ("该功能暂未开放，敬请期待！", null);
	}
}
