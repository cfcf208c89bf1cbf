// The scene table: per scene, only the root objects (by path) and the game scripts they carry. The
// engine stand-in fills every other serialized field as a scene file would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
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
				"UIRoot/Camera/Panel/enterButton: EnterButton",
				"TencentAndroidReceiver: TencentAndroidReceiver" } },
			{ "loading", new[] { "UIRoot/Camera/Panel: Loading" } },
			{ "MainScene", new[] {
				"UIRoot/Camera/Panel: MainSceneScript",
				"-UIRoot/Camera/Panel/settingModuleScript: SettingModuleScript SettingButtonControll",
				// stage map, prepare panel, lives, endless, shop, cannons, role
				// One top bar (lives, gold, diamonds) that every module's field shares; the map hides its own diamonds.
				"UIRoot/Camera/Panel/liveInfos: LiveInfosScript",
				"UIRoot/Camera/Panel/liveInfos/liveMgr/live{1..5}: UISprite",
				"UIRoot/Camera/Panel/liveInfos/liveMgr/live1.spriteName = live-red",
				"UIRoot/Camera/Panel/liveInfos/liveMgr/live2.spriteName = live-red",
				"UIRoot/Camera/Panel/liveInfos/liveMgr/live3.spriteName = live-red",
				"UIRoot/Camera/Panel/liveInfos/liveMgr/live4.spriteName = live-red",
				"UIRoot/Camera/Panel/liveInfos/liveMgr/live5.spriteName = live-red",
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
				"-UIRoot/Camera/Panel/dialog: Dialog",
				"UIRoot/Camera/Panel/load: Load",
				"UIRoot/Camera/Panel/mainModuleScript: MainModuleScript",
				"-UIRoot/Camera/Panel/mainModuleScript/addFriendScript: AddFriendScript",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr: RankInfoMgr",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/draggablePanel: UIScrollView UIPanel",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/_Up: UISprite",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/RDown: UISprite",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr.up = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/_Up",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr.down = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/RDown",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo{1..20}: RankInfo",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo{1..20}/SendLiveButton: SendLiveScript UISprite",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo1.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo1/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo2.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo2/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo3.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo3/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo4.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo4/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo5.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo5/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo6.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo6/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo7.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo7/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo8.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo8/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo9.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo9/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo10.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo10/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo11.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo11/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo12.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo12/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo13.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo13/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo14.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo14/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo15.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo15/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo16.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo16/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo17.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo17/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo18.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo18/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo19.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo19/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo20.sendLive = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo20/SendLiveButton",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo1/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo1",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo2/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo2",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo3/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo3",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo4/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo4",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo5/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo5",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo6/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo6",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo7/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo7",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo8/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo8",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo9/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo9",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo10/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo10",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo11/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo11",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo12/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo12",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo13/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo13",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo14/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo14",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo15/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo15",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo16/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo16",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo17/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo17",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo18/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo18",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo19/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo19",
				"UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo20/SendLiveButton.rankInfo = UIRoot/Camera/Panel/mainModuleScript/rankInfoMgr/grid/RankInfo20",
				} },
			{ "level", new[] {
				// Awake runs in row order and Start in the reverse: TalkingController starts after the
				// GameStateController, the MonsterCreator (last) before the rest.
				"Level/TalkingController: TalkingController",
				"Level/GameStateController: GameStateController",
				"Level/BossMgr: BossMgr",
				"UIRoot/Camera/InGameUI: InGameUI",
				"UIRoot/Camera/InGameUI.missionShowers = UIRoot/Camera/InGameUI/mission{1..3}",
				"UIRoot/Camera/InGameUI/skillShower: SkillShower",
				"UIRoot/Camera/InGameUI/skillShower.stars = UIRoot/Camera/InGameUI/skillShower/star{1..3}",
				"UIRoot/Camera/InGameUI/ballShower: BallShower",
				"UIRoot/Camera/InGameUI/ballShower.balls = UIRoot/Camera/InGameUI/ballShower/ball{1..5}",
				"UIRoot/Camera/InGameUI/lostPanel/starUI: StarShower",
				"UIRoot/Camera/InGameUI/lostPanel/starUI.stars = UIRoot/Camera/InGameUI/lostPanel/starUI/star{1..3}",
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
		};

		// Where a scene's FingerGestures detectors send only to some scripts: the tutorial's TutorialMgr
		// passes the finger on to ShootPoint itself.
		public static readonly Dictionary<string, string> Fingers = new Dictionary<string, string> { { "-2", "TutorialMgr" } };

		public static void Build(string name)
		{
			string[] rows;
			int level;
			bool isLevel = int.TryParse(name, out level);
			if (!table.TryGetValue(name, out rows) && !isLevel)
			{
				Debug.Log("[host] no scene " + name);
				return;
			}
			// Every level scene ("1".."56", "-1" endless, "-2" tutorial) is the "level" entry plus its own rows.
			if (isLevel) Rows(table["level"]);
			if (rows != null) Rows(rows);
		}

		static void Rows(string[] rows)
		{
			foreach (string row in rows)
			{
				if (row.Contains("="))
				{
					// "a{1..3}.field = a{1..3}/b": one row per number.
					string left = row.Substring(0, row.IndexOf('='));
					if (!left.Contains("{")) { Fill(row); continue; }
					string token = left.Substring(left.IndexOf('{'), left.IndexOf('}') - left.IndexOf('{') + 1);
					foreach (string n in Expand(token)) Fill(row.Replace(token, n));
					continue;
				}
				string[] parts = row.Split(':');
				foreach (string path in Expand(parts[0].Trim()))
				{
					GameObject go = Path(path.TrimStart('-'));
					foreach (string typeName in parts[1].Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
						go.AddComponent(Type(typeName));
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
			int dot = target.LastIndexOf('.');
			GameObject owner = Path(target.Substring(0, dot));
			string field = target.Substring(dot + 1);
			foreach (Component c in System.Linq.Enumerable.Reverse(owner.components))
			{
				System.Reflection.FieldInfo f = c.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
				System.Reflection.PropertyInfo p = f == null ? c.GetType().GetProperty(field) : null;
				if (f == null && p == null) continue;
				Type type = f != null ? f.FieldType : p.PropertyType;
				List<string> paths = new List<string>();
				foreach (string item in sides[1].Split(',')) paths.AddRange(Expand(item.Trim()));
				object value;
				if (type.IsArray || type.IsGenericType)
				{
					Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
					System.Collections.IList values = type.IsArray ? Array.CreateInstance(element, paths.Count) : (System.Collections.IList)Activator.CreateInstance(type);
					for (int i = 0; i < paths.Count; i++)
						if (type.IsArray) values[i] = Value(element, paths[i]); else values.Add(Value(element, paths[i]));
					value = values;
				}
				else value = Value(type, paths[0]);
				if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
				return;
			}
			throw new ArgumentException("no field " + target);
		}

		// One value of a row: the object at a path (or its component of the type), an enum name, "x y z",
		// a number or a word.
		static object Value(Type type, string s)
		{
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				GameObject go = Path(s);
				return type == typeof(GameObject) ? (object)go : (go.GetComponent(type) ?? go.AddComponent(type));
			}
			if (type.IsEnum) return Enum.Parse(type, s);
			if (type != typeof(Vector3)) return Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
			string[] v = s.Split(' ');
			return new Vector3(float.Parse(v[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[2], System.Globalization.CultureInfo.InvariantCulture));
		}

		// "a{1..3}" stands for a1, a2, a3.
		static List<string> Expand(string p)
		{
			List<string> paths = new List<string>();
			int open = p.IndexOf('{');
			if (open < 0) { paths.Add(p); return paths; }
			string[] range = p.Substring(open + 1, p.IndexOf('}') - open - 1).Split("..");
			for (int i = int.Parse(range[0]); i <= int.Parse(range[1]); i++) paths.Add(p.Substring(0, open) + i + p.Substring(p.IndexOf('}') + 1));
			return paths;
		}

		static GameObject Path(string path)
		{
			Transform at = null;
			foreach (string part in path.Split('/'))
			{
				Transform next = at != null ? at.Find(part) : null;
				if (next == null && at == null)
				{
					GameObject root = GameObject.Find(part);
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

		static Type Type(string name)
		{
			Type t = typeof(Player).Assembly.GetType(name, false) ?? typeof(Component).Assembly.GetType(name, false);
			if (t == null) throw new ArgumentException("no script " + name);
			return t;
		}
	}
}
