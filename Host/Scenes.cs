// The scene table: per scene, only the root objects (by path) and the game scripts they carry. The
// engine stand-in fills every other serialized field as a scene file would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Turns the table's rows into objects and scripts when Engine calls Build through the
	/// SceneBuilder hook that Game.Boot sets. Rows run strictly in their listed order, and each one
	/// works on whatever the earlier rows of the same build made, so a later row can add scripts to
	/// an object or set fields on it.
	/// </summary>
	public static class Scenes
	{
		// A row is "path: Script Script"; a leading '-' saves the object inactive, as a scene file can;
		// "path.field = a, b{1..3}" fills an array field with the objects at those paths; "path.field =
		// value" sets a field or property (an object by path, an enum name, a number, "x y z").
		static readonly Dictionary<string, string[]> table = new Dictionary<string, string[]>
		{
			{ "LogoScene", new[] {
				"LogoScene: LogoScene",
				"LevelMgr: LevelMgr",
				"SoundMgr: SoundMgr",
				"AndroidPurchaseController: AndroidPurchaseController",
				"DebugInstance: DebugInstance",
				"AndroidMMReceiver: AndroidMMReceiver" } },
			{ "LoginScene", new[] {
				"UIRoot/Camera/Panel: LoginServer",
				"-UIRoot/Camera/Panel/dialog: Dialog",
				"UIRoot/Camera/Panel/QQButton: QQLoginButton",
				"UIRoot/Camera/Panel/DeviceButton: DeviceLoginButton",
				// The enter button lies under the cover that LoginServer shows only after a log-in.
				"UIRoot/Camera/Panel/boxCollider/enterButton: EnterButton",
				"TencentAndroidReceiver: TencentAndroidReceiver" } },
			{ "loading", new[] { "UIRoot/Camera/Panel: Loading" } },
			{ "MainScene", new[] {
				"UIRoot/Camera/Panel: MainSceneScript",
				"-UIRoot/Camera/Panel/settingModuleScript: SettingModuleScript SettingButtonControll",
				// stage map, prepare panel, lives, endless, shop, cannons, role
				// One top bar (lives, gold, diamonds) that every module's field shares; the map hides its own diamonds.
				"UIRoot/Camera/Panel/liveInfos: LiveInfosScript",
				"UIRoot/Camera/Panel/liveInfos/liveMgr/live{1..5}: UISprite",
				"UIRoot/Camera/Panel/liveInfos/liveMgr/live{1..5}.spriteName = live-red",
				"UIRoot/Camera/Panel/goldInfos: GoldInfosScript",
				"UIRoot/Camera/Panel/diamondInfos: DiamondInfosScript",
				"UIRoot/Camera/Panel/levelChooseModule: LevelChooseModule",
				"UIRoot/Camera/Panel/levelChooseModule.diamondInfos = UIRoot/Camera/Panel/levelChooseModule/diamondInfos",
				"-UIRoot/Camera/Panel/preparedModuleScript/preparedItemInfoMgr/preparedItemInfo: PreparedItemInfo",
				"UIRoot/Camera/Panel/levelChooseModule/LevelChooseController: LevelChooseController",
				"UIRoot/Camera/Panel/levelChooseModule/LevelChooseController.buttons = UIRoot/Camera/Panel/levelChooseModule/LevelChooseController/LevelButton{1..8}",
				"UIRoot/Camera/Panel/levelChooseModule/LevelChooseController.chapters = UIRoot/Camera/Panel/levelChooseModule/LevelChooseController/Chapter{1..7}",
				"UIRoot/Camera/Panel/levelChooseModule/LevelChooseController.chaptersBoxCollider = UIRoot/Camera/Panel/levelChooseModule/LevelChooseController/Chapter{1..7}",
				"UIRoot/Camera/Panel/levelChooseModule/LevelChooseController.settingModuleScript = UIRoot/Camera/Panel/settingModuleScript",
				"UIRoot/Camera/Panel/levelChooseModule/LevelChooseController.buyRoleDialog = UIRoot/Camera/Panel/Roles",
				"-UIRoot/Camera/Panel/levelChooseModule/LevelChooseController/dialog: LevelChooseDialog",
				"UIRoot/Camera/Panel/levelChooseModule/LevelChooseController/preparePanel: PreparePanel",
				"UIRoot/Camera/Panel/levelChooseModule/LevelChooseController/preparePanel.stars = UIRoot/Camera/Panel/levelChooseModule/LevelChooseController/preparePanel/star{1..3}",
				"UIRoot/Camera/Panel/levelChooseModule/LevelChooseController/preparePanel.skillButton = UIRoot/Camera/Panel/levelChooseModule/LevelChooseController/preparePanel/skillButton{1..3}",
				"UIRoot/Camera/Panel/levelChooseModule/localButtonMgr: LocalButtonMgr",
				"-UIRoot/Camera/Panel/buyLiveDialog: BuyLiveDialog",
				"-UIRoot/Camera/Panel/buyGiftDialog: BuyGiftDialog",
				"-UIRoot/Camera/Panel/goldItemMgr: GoldItemMgr",
				"UIRoot/Camera/Panel/goldItemMgr/goldItemPar: GoldItem",
				"UIRoot/Camera/Panel/buyModuleScript/titleMgr: TitleMgr",
				"UIRoot/Camera/Panel/buyModuleScript/titleMgr.liveButton = UIRoot/Camera/Panel/buyModuleScript/titleMgr/liveButton",
				"UIRoot/Camera/Panel/buyModuleScript/titleMgr.goldButton = UIRoot/Camera/Panel/buyModuleScript/titleMgr/goldButton",
				"UIRoot/Camera/Panel/buyModuleScript/titleMgr.diamondButton = UIRoot/Camera/Panel/buyModuleScript/titleMgr/diamondButton",
				"UIRoot/Camera/Panel/buyModuleScript/itemInfoMgr/itemInfoObj: ItemInfo",
				"UIRoot/Camera/Panel/cannonModuleScript/cannonChoicePoints/pointObj: UISprite",
				"UIRoot/Camera/Panel/cannonModuleScript/LevelUpAnim: UISprite",
				"UIRoot/Camera/Panel/Roles: RoleMgr",
				"UIRoot/Camera/Panel/Roles.roleObj = UIRoot/Camera/Panel/Roles",
				"-UIRoot/Camera/Panel/Roles/rolePre: Role",
				"UIRoot/Camera/Panel/Roles/rolePre.roleObj = UIRoot/Camera/Panel/Roles/rolePre/Role{1..3}",
				"UIRoot/Camera/Panel/Roles/rolePre.roleSprite = UIRoot/Camera/Panel/Roles/rolePre/Role{1..3}/roleSprite",
				"UIRoot/Camera/Panel/Roles/rolePre.nameLable = UIRoot/Camera/Panel/Roles/rolePre/Role{1..3}/nameLable",
				"UIRoot/Camera/Panel/Roles/rolePre.descriptionLabel = UIRoot/Camera/Panel/Roles/rolePre/Role{1..3}/descriptionLabel",
				"UIRoot/Camera/Panel/Roles/rolePre.skillSpite = UIRoot/Camera/Panel/Roles/rolePre/Role{1..3}/skillSpite",
				"UIRoot/Camera/Panel/Roles/rolePre.scrollBar = UIRoot/Camera/Panel/Roles/rolePre/Role{1..3}/scrollBar",
				"UIRoot/Camera/Panel/Roles/rolePre.percentLabel = UIRoot/Camera/Panel/Roles/rolePre/Role{1..3}/percentLabel",
				"UIRoot/Camera/Panel/Roles/rolePre.buyButton = UIRoot/Camera/Panel/Roles/rolePre/Role{1..3}/buyButton",
				"UIRoot/Camera/Panel/Roles/rolePre.roleBuyButtons = UIRoot/Camera/Panel/Roles/rolePre/Role{1..3}/buyButton",
				"UIRoot/Camera/Panel/Roles/rolePre.bgSprite = UIRoot/Camera/Panel/Roles/rolePre/Role{1..3}/bgSprite",
				// friends, profiles, mail, rewards, notices, tutorial, settings, share
				// One dialog for all; the modules and popups are saved hidden, each Open shows its own.
				"-UIRoot/Camera/Panel/dialog: Dialog",
				"UIRoot/Camera/Panel/load: Load",
				"-UIRoot/Camera/Panel/mainModuleScript: MainModuleScript",
				"-UIRoot/Camera/Panel/mainModuleScript/addFriendScript: AddFriendScript",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr: RankInfoMgr",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/draggablePanel: UIScrollView UIPanel",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/_Up: UISprite",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/RDown: UISprite",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr.up = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/_Up",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr.down = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/RDown",
				// The ranking's twenty rows (a page), each with its own send-life button.
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo{1..20}: RankInfo",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo{1..20}/SendLiveButton: SendLiveScript UISprite",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo{1..20}.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo{1..20}/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo{1..20}/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo{1..20}",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo{1..20}.sendSprite = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo{1..20}/SendLiveButton/sendSprite",
				"-UIRoot/Camera/Panel/roleModuleScript: RoleModuleScript",
				"UIRoot/Camera/Panel/roleModuleScript/roleCannonInfo: RoleCannonInfo",
				"UIRoot/Camera/Panel/roleModuleScript/roleCannonInfoMgr: RoleCannonInfoMgr UIPanel",
				"-UIRoot/Camera/Panel/bonusDialog: BonusDialog",
				"-UIRoot/Camera/Panel/feedbackDialog: FeedbackDialog",
				"UIRoot/Camera/Panel/mailAmount: MailAmountScript",
				"-UIRoot/Camera/Panel/mailModuleScript: MailModuleScript",
				"UIRoot/Camera/Panel/mailModuleScript/mailTabMgr/tab{1..3}: MailTabScript",
				"UIRoot/Camera/Panel/mailModuleScript/mailTabMgr/tab{1..3}/amount: MailTabAmountScript",
				"UIRoot/Camera/Panel/mailModuleScript/mailTabMgr/tab{1..3}.type = {1..3}",
				"UIRoot/Camera/Panel/mailModuleScript/mailTabMgr/tab{1..3}.amount = UIRoot/Camera/Panel/mailModuleScript/mailTabMgr/tab{1..3}/amount",
				"UIRoot/Camera/Panel/mailModuleScript/mailTabMgr/tab{1..3}/amount.type = {1..3}",
				"-UIRoot/Camera/Panel/mailModuleScript/mailTabMgr/mailInfoMgr/mailInfo/refuseButtton: UIButton",
				"UIRoot/Camera/Panel/rewardAmount: RewardAmountScript",
				"-UIRoot/Camera/Panel/rewardModuleScript: RewardModuleScript",
				"UIRoot/Camera/Panel/rewardModuleScript/rewardTabMgr: RewardTabMgr",
				"UIRoot/Camera/Panel/rewardModuleScript/rewardTabMgr.type = 1",
				"UIRoot/Camera/Panel/rewardModuleScript/rewardTabMgr/tab{1..2}: RewardTabScript",
				"UIRoot/Camera/Panel/rewardModuleScript/rewardTabMgr/tab{1..2}/amount: RewardTypeAmountScript",
				"UIRoot/Camera/Panel/rewardModuleScript/rewardTabMgr/tab{1..2}.type = {1..2}",
				"UIRoot/Camera/Panel/rewardModuleScript/rewardTabMgr/tab{1..2}.amount = UIRoot/Camera/Panel/rewardModuleScript/rewardTabMgr/tab{1..2}/amount",
				"UIRoot/Camera/Panel/rewardModuleScript/rewardTabMgr/tab{1..2}/amount.type = {1..2}",
				"UIRoot/Camera/Panel/rewardModuleScript/rewardInfoMgr: RewardInfoMgr",
				"-UIRoot/Camera/Panel/rewardModuleScript/rewardInfoMgr/rewardInfo: RewardInfo",
				"-UIRoot/Camera/Panel/rewardModuleScript/rewardInfoMgr/taskRewardInfo: TaskRewardInfo",
				"UIRoot/Camera/Panel/rewardModuleScript/rewardInfoMgr/everydayTask: EverydayTask",
				"UIRoot/Camera/Panel/rewardModuleScript/rewardInfoMgr/everydayTask.sprite = UIRoot/Camera/Panel/rewardModuleScript/rewardInfoMgr/everydayTask/gift{1..3}",
				"-UIRoot/Camera/Panel/rewardModuleScript/bonusMgr: BonusMgr",
				"-UIRoot/Camera/Panel/dailyRewardModuleScript: DailyRewardModuleScript",
				"UIRoot/Camera/Panel/dailyRewardModuleScript/dailyRewardMgr: DailyRewardMgr",
				"UIRoot/Camera/Panel/dailyRewardModuleScript/dailyRewardMgr.dailyRewardInfo{1..7} = UIRoot/Camera/Panel/dailyRewardModuleScript/dailyRewardMgr/day{1..7}",
				"-UIRoot/Camera/Panel/weekRankRewardModuleScript: WeekRankRewardModuleScript",
				"-UIRoot/Camera/Panel/weekRankRewardModuleScript/scoreRankInfoMgr/scoreRankInfo: ScoreRankInfo",
				"-UIRoot/Camera/Panel/weekRankRewardModuleScript/scoreRankInfoMgr/cupReward: CupRewardScript",
				"-UIRoot/Camera/Panel/weekRankRewardModuleScript/scoreRankInfoMgr/finalistReward: FinalistRewardScript",
				"-UIRoot/Camera/Panel/noticeModuleScript: NoticeModuleScript",
				"UIRoot/Camera/Panel/noticeModuleScript/noticeLabelMgr: NoticeLabelMgr",
				"-UIRoot/Camera/Panel/tutorialModuleScript: TutorialModuleScript",
				} },
			{ "level", new[] {
				// Awake runs in row order and Start in the reverse: TalkingController starts after the
				// GameStateController, InGameUI and the MonsterCreator (last) before the rest.
				"Level/TalkingController: TalkingController",
				"Level/GameStateController: GameStateController",
				"Level/BossMgr: BossMgr",
				"UIRoot/Camera/ProgStarShower: ProgStarShower",
				"UIRoot/Camera/ProgStarShower.stars = UIRoot/Camera/ProgStarShower/star{1..3}",
				"UIRoot/Camera/SpecialReminder: SpecialReminder",
				"UIRoot/Camera/SpecialReminder/text: UILabel",
				"UIRoot/Camera/GameOverReminder: GameOverReminder",
				"UIRoot/Camera/BossReminder: BossReminder",
				"LevelConfig: LevelConfig",
				"Level/VictoryController: VictoryController",
				"Level/MonsterListMgr: MonsterListMgr",
				"Level/ShootPoint: ShootPoint",
				"Level/ScoreMgr: ScoreMgr",
				"Level/ScoreMgr.scorePrefab = Prefabs/ScoreShower",
				"Level/TowerMgr: TowerMgr",
				"Level/WallMgr: WallMgr",
				"Level/ExplosionMgr: ExplosionMgr",
				"Level/ExplosionMgr.timeAddPar = Prefabs/TimeAddBonus",
				"Level/ExplosionMgr.comboPar = Level/ExplosionMgr/combo{1..6}",
				"Level/ExplosionMgr.pingJiaPar = Level/ExplosionMgr/pingJia{1..5}",
				"Level/SkillBonusMgr: SkillBonusMgr",
				"Level/MonsterCreator: MonsterCreator",
				"UIRoot/Camera/InGameUI: InGameUI",
				"UIRoot/Camera/InGameUI.missionShowers = UIRoot/Camera/InGameUI/mission{1..3}",
				"UIRoot/Camera/InGameUI.frozenCD = UIRoot/Camera/InGameUI/frozenCD",
				"UIRoot/Camera/InGameUI.colorCD = UIRoot/Camera/InGameUI/colorCD",
				"UIRoot/Camera/InGameUI.bombCD = UIRoot/Camera/InGameUI/bombCD",
				"UIRoot/Camera/InGameUI/overFriendPanel: OverFriendPanel",
				"UIRoot/Camera/InGameUI/overFriendPanel.ownPlayer = UIRoot/Camera/InGameUI/overFriendPanel/ownPlayer",
				"UIRoot/Camera/InGameUI/overFriendPanel.otherPlayer = UIRoot/Camera/InGameUI/overFriendPanel/otherPlayer",
				"UIRoot/Camera/InGameUI/skillShower: SkillShower",
				"UIRoot/Camera/InGameUI/skillShower.stars = UIRoot/Camera/InGameUI/skillShower/star{1..3}",
				"UIRoot/Camera/InGameUI/ballShower: BallShower",
				"UIRoot/Camera/InGameUI/ballShower.balls = UIRoot/Camera/InGameUI/ballShower/ball{1..5}",
				"UIRoot/Camera/InGameUI/lostPanel/starUI: StarShower",
				"UIRoot/Camera/InGameUI/lostPanel/starUI.stars = UIRoot/Camera/InGameUI/lostPanel/starUI/star{1..3}",
				"path1: iTweenPath",
				"path1.pathName = path1",
				"path1.nodes = 500 0 0, 267.1 303.1 0, -123.1 328.8 0, -381.1 52.8 0, -156.4 -240.3 0, 212.8 -156.1 0",
				// Prefabs that the fields and Resources.Load("Prefabs/...") name, kept as inactive templates.
				"Prefabs/Monster: Monster",
				"Prefabs/Monster/colorBall: ColorChangeBall",
				"Prefabs/Monster/colorBall.pars = Prefabs/Monster/colorBall/par{1..6}",
				"Prefabs/ScoreShower: ScoreShower",
				"Prefabs/TimeAddBonus: TimeAddBonus",
				"Prefabs/FireBullet: FireBullet",
				"Prefabs/SkillBonus: SkillBonus",
				"Prefabs/FlyMonster: FlyMonster",
				"Prefabs/CounterMissile: CounterMissile",
				"Prefabs/ChangeBullet: ChangeBullet",
				"Prefabs/BullBullet: BullBullet",
				"Prefabs/InGameBoss: NormalBoss",
				"Prefabs/BullBoss: BullBoss",
				"Prefabs/TweenBoss: TweenBoss",
				"Prefabs/InGameBoss.healthSprs = Prefabs/InGameBoss/health{1..5}",
				"Prefabs/BullBoss.healthSprs = Prefabs/BullBoss/health{1..5}",
				"Prefabs/TweenBoss.healthSprs = Prefabs/TweenBoss/health{1..5}",
				"-Prefabs: " } },
			// Rows of single level scenes: cannon bases, a timed level, the tween pair, a bad tower firing
			// runners with the flashing boss, the bull boss, the boss stage, endless, tutorial.
			{ "3", new[] {
				"CannonBases/base1/CannonBase: ",
				"CannonBases/base2/CannonBase: ",
				"CannonBases/base2/CannonBase.localPosition = 0 -220 0" } },
			{ "4", new[] {
				"LevelConfig.NeedTiming = true",
				"LevelConfig.LimitTimeConfig = 90",
				"LevelConfig.MIssions = SCOREGET",
				"LevelConfig.ScoreDist = 15000" } },
			{ "5", new[] {
				"LevelConfig.HasBoss = true",
				"LevelConfig.BossType = TWEEN" } },
			{ "6", new[] {
				"BadTower: BadTower",
				"BadTower.localPosition = 0 180 0",
				"BadTower.isRunMonster = true",
				"LevelConfig.HasBoss = true",
				"LevelConfig.BossType = FLASHING" } },
			{ "7", new[] {
				"LevelConfig.HasBoss = true",
				"LevelConfig.BossType = BULL",
				"startTrans.localPosition = -560 250 0",
				"endTrans.localPosition = -560 -250 0" } },
			{ "8", new[] {
				"LevelConfig.HasBoss = true",
				"LevelConfig.MIssions = BOSSKILLER",
				"LevelConfig/bossPos.localPosition = 0 260 0" } },
			{ "-1", new[] {
				"LevelConfig.NeedTiming = true",
				"Level/PathChanger: PathChanger",
				"Level/SpecialTutorial: SpecialTutorial" } },
			{ "-2", new[] {
				"LevelConfig.NeedTiming = true",
				"LevelConfig.LimitTimeConfig = 30",
				"Level/TutorialMgr: TutorialMgr" } },
			// The path tool: samples "path1" into path<level>.txt in the device's storage.
			{ "MapMaker", new[] {
				"MapMaker: MapMaker",
				"MapMaker.level = 21",
				"path1: iTweenPath",
				"path1.pathName = path1",
				"path1.nodes = -300 0 0, 0 300 0, 300 0 0, 0 -200 0" } },
		};

		// Where a scene's FingerGestures detectors send only to some scripts: the tutorial's TutorialMgr
		// passes the finger on to ShootPoint itself.
		public static readonly Dictionary<string, string> Fingers = new Dictionary<string, string> { { "-2", "TutorialMgr" } };

		/// <summary>
		/// Builds a scene from its rows, or logs and builds nothing for an unknown name. A numeric
		/// name counts as a level even without its own entry: "12" gets only the shared "level"
		/// rows, while "4" gets those and then its four LevelConfig rows.
		/// </summary>
		public static void Build(string name)
		{
			string[] rows;
			int level;
			// "level" itself is not a number, so building it by name gives its rows once, without
			// the level treatment.
			bool isLevel = int.TryParse(name, out level);
			// TryGetValue always runs first, so rows is filled whenever the name is in the table
			// and stays null for a level with no entry of its own.
			if (!table.TryGetValue(name, out rows) && !isLevel)
			{
				// An unknown name that is not a number leaves the scene empty instead of failing.
				Debug.Log("[host] no scene " + name);
				return;
			}
			// Every level scene ("1".."56", "-1" endless, "-2" tutorial) is the "level" entry plus its own rows.
			if (isLevel) Rows(table["level"]);
			// The scene's own rows run after the shared ones, so "LevelConfig.NeedTiming = true"
			// finds the LevelConfig root that the shared rows made and overwrites its value.
			if (rows != null) Rows(rows);
		}

		/// <summary>
		/// Any '=' in a row makes it a field row for Fill. Every other row must hold a ':' that
		/// splits paths from script names, because parts[1] is read without a check.
		/// </summary>
		static void Rows(string[] rows)
		{
			foreach (string row in rows)
			{
				if (row.Contains("="))
				{
					// "a{1..3}.field = a{1..3}/b": one row per number.
					string left = row.Substring(0, row.IndexOf('='));
					// Without a brace on the left, ranges on the right still expand inside Fill
					// into an array, as "Roles/rolePre.roleObj = .../Role{1..3}" gives three
					// entries.
					if (!left.Contains("{")) { Fill(row); continue; }
					// token is the first "{a..b}" on the left, braces included. Replace swaps
					// every copy of that exact text on both sides, so "tab{1..3}.type = {1..3}"
					// runs as "tab1.type = 1", "tab2.type = 2" and "tab3.type = 3". A range with
					// other bounds on the right stays for Fill to expand.
					string token = left.Substring(left.IndexOf('{'), left.IndexOf('}') - left.IndexOf('{') + 1);
					foreach (string n in Expand(token)) Fill(row.Replace(token, n));
					continue;
				}
				string[] parts = row.Split(':');
				// Expand runs before the '-' is stripped, so "-a{1..2}" yields "-a1" and "-a2",
				// and each keeps its inactive mark.
				foreach (string path in Expand(parts[0].Trim()))
				{
					// Path finds or makes every object along the way. A later row with the same
					// path adds to the same object.
					GameObject go = Path(path.TrimStart('-'));
					// Names are split on whitespace, so "UIScrollView UIPanel" adds both scripts
					// in that order. "CannonBases/base1/CannonBase: ", with nothing after the
					// colon, only makes the objects.
					foreach (string typeName in parts[1].Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
						go.AddComponent(Type(typeName));
					// Deactivation comes after all the object's scripts are attached. "-Prefabs: "
					// at the end of the level rows uses this to hide the templates that the rows
					// above it built under Prefabs.
					if (path.StartsWith("-")) go.SetActive(false);
				}
			}
		}

		// "path.field = a, b{1..3}": an array or list field holding the objects (or their components of
		// the element type) at those paths, made when missing, or the values; or one value.
		static void Fill(string row)
		{
			string[] sides = row.Split('=');
			string target = sides[0].Trim();
			// The last dot splits the owner's path from the member:
			// "UIRoot/Camera/Panel/levelChooseModule.diamondInfos" gives the object
			// UIRoot/Camera/Panel/levelChooseModule and the member diamondInfos. A target with no
			// dot makes Substring throw.
			int dot = target.LastIndexOf('.');
			// The owner is made when it is missing, as "startTrans" in scene "7" is, so the member
			// must then belong to a component such an object already has.
			GameObject owner = Path(target.Substring(0, dot));
			string field = target.Substring(dot + 1);
			// Components are tried from the last added back to the first. When two scripts on one
			// object share a member name, the later one is set, and only that one.
			foreach (Component c in System.Linq.Enumerable.Reverse(owner.components))
			{
				// Fields are looked up whether public or not. A property is tried only when no
				// field of that name exists, and GetProperty(string) finds public ones only.
				System.Reflection.FieldInfo f = c.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
				System.Reflection.PropertyInfo p = f == null ? c.GetType().GetProperty(field) : null;
				if (f == null && p == null) continue;
				Type type = f != null ? f.FieldType : p.PropertyType;
				List<string> paths = new List<string>();
				// Each comma-separated item is trimmed and expanded: "a, b{1..3}" gives a, b1, b2,
				// b3, and the six points of "path1.nodes" give six entries.
				foreach (string item in sides[1].Split(',')) paths.AddRange(Expand(item.Trim()));
				object value;
				// Any generic type is treated as a list: it is made with its parameterless
				// constructor and filled through IList.Add with its first type argument as the
				// element. An array is sized to the item count and filled by index. A
				// single-valued member uses only the first item.
				if (type.IsArray || type.IsGenericType)
				{
					Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
					System.Collections.IList values = type.IsArray ? Array.CreateInstance(element, paths.Count) : (System.Collections.IList)Activator.CreateInstance(type);
					for (int i = 0; i < paths.Count; i++)
						if (type.IsArray) values[i] = Value(element, paths[i]); else values.Add(Value(element, paths[i]));
					value = values;
				}
				else value = Value(type, paths[0]);
				// A property's setter runs here, so a row such as "...localPosition = 0 -220 0"
				// has the same effect as assigning that property in code.
				if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
				return;
			}
			// Reached when no component on the owner has the member. The exception leaves Build
			// partway through, with the earlier rows already applied.
			throw new ArgumentException("no field " + target);
		}

		// One value of a row: the object at a path (or its component of the type), an enum name, "x y z",
		// a number or a word.
		static object Value(Type type, string s)
		{
			// Object-typed members take a path. A GameObject member gets the object itself; any
			// other gets the object's component of exactly that type, added when missing. So
			// "chaptersBoxCollider = .../Chapter{1..7}" reaches the same seven Chapter objects as
			// "chapters" does, through their components.
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				GameObject go = Path(s);
				return type == typeof(GameObject) ? (object)go : (go.GetComponent(type) ?? go.AddComponent(type));
			}
			// Enum values go by name, such as "SCOREGET" or "TWEEN".
			if (type.IsEnum) return Enum.Parse(type, s);
			// Other values except Vector3 convert with the invariant culture: "90" becomes an int,
			// "true" a bool, and "267.1" reads with a dot on any machine. A string member takes
			// the text as written, as "spriteName = live-red" does.
			if (type != typeof(Vector3)) return Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
			// A Vector3 is three numbers split on single spaces, so "0 -220 0" gives (0, -220, 0).
			// Two spaces in a row leave an empty part that float.Parse rejects, and any fourth
			// number is ignored.
			string[] v = s.Split(' ');
			return new Vector3(float.Parse(v[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[2], System.Globalization.CultureInfo.InvariantCulture));
		}

		// "a{1..3}" stands for a1, a2, a3.
		static List<string> Expand(string p)
		{
			// Only the first brace pair expands, and both bounds are inclusive: "live{1..5}" gives
			// live1 to live5. A range whose start exceeds its end gives no paths, so its row does
			// nothing.
			List<string> paths = new List<string>();
			int open = p.IndexOf('{');
			if (open < 0) { paths.Add(p); return paths; }
			// Splitting on the two-character string ".." yields the bounds as text. The text
			// before '{' and after '}' is kept around each number.
			string[] range = p.Substring(open + 1, p.IndexOf('}') - open - 1).Split("..");
			for (int i = int.Parse(range[0]); i <= int.Parse(range[1]); i++) paths.Add(p.Substring(0, open) + i + p.Substring(p.IndexOf('}') + 1));
			return paths;
		}

		/// <summary>
		/// Walks the path one segment at a time and never returns null: a missing segment is made
		/// as a new object under the one before, or as a root when it is first. This is why value
		/// rows such as "Level/ExplosionMgr/combo{1..6}" can name objects that no row declares.
		/// </summary>
		static GameObject Path(string path)
		{
			Transform at = null;
			foreach (string part in path.Split('/'))
			{
				Transform next = at != null ? at.Find(part) : null;
				if (next == null && at == null)
				{
					GameObject root = GameObject.Find(part);
					// Only a parentless match from the loaded scene is reused. A root of that name
					// from another scene is passed over, and a fresh one is made.
					if (root != null && root.transform.parent == null && root.scene == Application.loadedLevelName) next = root.transform;
				}
				if (next == null)
				{
					next = new GameObject(part).transform;
					next.parent = at;
				}
				at = next;
			}
			return at.gameObject;
		}

		/// <summary>
		/// Looks first in the assembly holding Player, then in the one holding Component. GetType
		/// wants a full name, so the table's bare names resolve only for types outside any
		/// namespace. A name found in neither throws, which stops the build at that row.
		/// </summary>
		static Type Type(string name)
		{
			Type t = typeof(Player).Assembly.GetType(name, false) ?? typeof(Component).Assembly.GetType(name, false);
			if (t == null) throw new ArgumentException("no script " + name);
			return t;
		}
	}
}
