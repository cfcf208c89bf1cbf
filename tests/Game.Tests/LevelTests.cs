// Playing a level from the level map to its end, through the game's own classes.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LevelTests : System.IDisposable
	{
		// A new guest's level as the player starts it: the map's button and the prepare panel's OnStart
		// (STARTGAME, "loading"), the endless and tutorial modules; then the talk and the mission
		// reminder end.
		internal static void Play(string level, bool fromMap = false)
		{
			Start(level, fromMap);
			Session.Until(() => GameStateController.Instance.GetGameState() == GameState.RUN && !SpecialReminder.IsShowing, 5, "run");
		}

		static void Start(string level, bool fromMap)
		{
			Guest();
			Begin(level, fromMap);
		}

		// A new guest on the map, with no talk bubble or special-round tutorial left showing (static in
		// the game) by another test's level, as when the game is launched. A finger up ends the last
		// press: another test's menu button leaves the map's static "button pressed" set until one
		// comes, and the map ignores taps till then.
		static void Guest()
		{
			TalkingPanel.IsShowing = SpecialTutorial.IsSpecialTutorial = false;
			Session.Guest("level-" + System.Guid.NewGuid().ToString("N"));
			Session.Do("up 0 0");
		}

		static void Begin(string level, bool fromMap)
		{
			if (fromMap)
			{
				Session.Do("tap LevelButton" + level);
				Session.Run(0.5f);
				Session.Do("call PreparePanel OnStart");
			}
			else if (level == "-1")
			{
				Session.Do("call MainSceneScript OpenSoloPreparedModule");
				Session.Do("call PreparedModuleScript StartGame");
			}
			else if (level == "-2")
			{
				Session.Do("call MainSceneScript OpenTutorialModule");
				Session.Do("call MainSceneScript GotoTutorial");
			}
			else
			{
				// A stage the map keeps locked: what the prepare panel's OnStart does.
				LevelMgr.Instance.CurChapter = 1;
				Player.Instance.GetPlayerDao().StartGame(Player.Instance, 1, int.Parse(level));
				Session.Do("call LevelMgr LoadLevelByLoading " + level);
			}
			Session.Until(() => Session.Scene == level, 10, "level " + level);
		}

		// The other tests find the shared guest logged in again.
		public void Dispose()
		{
			Session.SignedOut("test-device");
		}

		internal static List<Monster> Chain { get { return MonsterListMgr.Instance.GetMyList(); } }

		// Aims at a path step and lets go there: what a finger does on the screen.
		internal static void ShootAt(float step)
		{
			Vector3 p = LevelMgr.Instance.GetPosByStep(step);
			float k = Screen.height / (2 * BackgroundHeightAdaption.CameraHeight);
			string xy = (Screen.width / 2f + p.x * k) + " " + (Screen.height / 2f + p.y * k);
			Session.Do("drag " + xy);
			Session.Do("up " + xy);
		}

		// The index of the first of two neighbours of one colour, from the back of the chain.
		internal static int Pair()
		{
			for (int i = Chain.Count - 2; i > 2; i--)
				if (Chain[i].GetKind() == Chain[i + 1].GetKind() && UtilAlgorithm.IsNormalBird(Chain[i].GetKind())) return i;
			return -1;
		}

		// Shoots a ball of this kind (or the special that the call makes it) at a ball of the chain,
		// which the Frozen item's effect holds still.
		internal static void ShootAt(Monster m, int kind, string special = null)
		{
			MonsterListMgr.Instance.OnFrozen();
			float step = -1;
			Session.Until(() => { bool still = step == m.GetStep(); step = m.GetStep(); Session.Run(0.1f); return still; }, 5, "the chain still");
			ShootPoint.Instance.SetNowKind(kind);
			if (special != null) Session.Do("call ShootPoint " + special);
			ShootAt(m.GetStep());
			Session.Run(0.5f);
			Session.Until(() => MonsterListMgr.Instance.AttractCount() == 0, 5, "the chain closed");
			Session.Run(1f);
		}

		// Sets the chain's colours from index 'at' on, as a level's waves might have made them.
		internal static void Colours(int at, string kinds)
		{
			for (int i = 0; i < kinds.Length; i++) Chain[at + i].SetKind(kinds[i] - '0');
		}

		static string Kinds() { string s = string.Empty; foreach (Monster m in Chain) s += m.GetKind(); return s; }

		static float ScoreOf(int balls, int combo)
		{
			float mult = (1 + ResourcesMgr.Instance.GetLevel(Player.Instance.Level).ScoreAddition) * (Player.Instance.GetSkillAdd(Skill.SCOREPOWER) + 1) * (1 + PlayerTool.GetBuffDelta(Skill.SCOREPOWER));
			return (int)(balls * (30 + MonsterCreator.Instance.GetWaveIndex() * 15) * combo * Mathf.Sqrt(combo) * mult);
		}

		// A level whose chain has rolled in and stands frozen.
		static void Frozen(string level)
		{
			Play(level);
			Session.Until(() => !MonsterListMgr.Instance.IsSpeedUp && Chain.Count > 20, 10, "chain");
			MonsterListMgr.Instance.OnFrozen();
		}

		static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

		// The map's level 1 → STARTGAME (a life) → "loading" → "1": path file, stage waves, the
		// mission reminder, the talk, then RUN 2.5 s after START.
		[Fact]
		public void StartingALevelLoadsItsPathWavesAndMission()
		{
			Start("1", true);
			Assert.Equal(4, Player.Instance.Live);
			Session.Run(0.5f);
			Assert.Equal(2000, LevelMgr.Instance.GetPathLength());
			Assert.Equal(41, MonsterCreator.Instance.GetTotalCount());
			Assert.Contains("消除所有小球", Label("UIRoot/Camera/SpecialReminder/text"));
			Assert.Equal(GameState.START, GameStateController.Instance.GetGameState());
			Assert.True(MonsterListMgr.Instance.Pause);
			Session.Run(2.5f);
			Assert.Equal(GameState.RUN, GameStateController.Instance.GetGameState());
			Assert.False(MonsterListMgr.Instance.Pause);
		}

		// The chain rolls in (sped up), each wave ends with a pusher, and a ball at the end loses.
		[Fact]
		public void BallsRollInWavesAndOneAtTheEndLoses()
		{
			Play("2");
			Session.Until(() => Chain.Exists(m => m.GetKind() == 0), 30, "a wave's pusher");
			Assert.Equal(0, Chain[Chain.Count - 1].GetKind());
			Session.Until(() => Time.timeScale == 0, 40, "a ball at the end");
			Assert.True(Chain[0].GetStep() > 1900);
			Session.Until(() => InGameUI.Instance.reLifePanel.gameObject.activeSelf, 3, "revive offer");
		}

		// A drag turns the cannon, a touch on it swaps the balls, a lift shoots the current one,
		// a touch on another base moves the cannon there.
		[Fact]
		public void AimShootSwapAndMoveTheCannon()
		{
			Play("3");
			ShootPoint sp = ShootPoint.Instance;
			Session.Do("drag 640 600");
			Vector3 up = sp.cannon.transform.rotation * Vector3.up;
			Assert.True(up.y > 0.99f);
			Session.Do("drag 1000 360");
			up = sp.cannon.transform.rotation * Vector3.up;
			Assert.True(up.x > 0.99f);
			// Two colours of the chain: a shot re-colours the cannon's next ball when the chain has none of its colour.
			List<int> kinds = null;
			Session.Until(() => (kinds = new List<int>(MonsterListMgr.Instance.GetShootableMonster())).Count > 1, 5, "two colours");
			ShootPoint.Instance.SetNowKind(kinds[0]);
			ShootPoint.Instance.SetNextKind(kinds[1]);
			Session.Do("down cannon");
			Session.Do("up 1000 360");
			Assert.Equal(kinds[1], sp.GetNowKind());
			Session.Run(0.3f);
			Session.Do("up 1000 360");
			Assert.Equal(kinds[0], sp.GetNowKind());
			Session.Do("down base2/CannonBase");
			Assert.Equal(-220, sp.transform.position.y, 1);
		}
	
		// Three of a colour clear; the front part, now meeting its colour, pulls back and clears
		// as a combo; each clear scores n × (30 + 15 × wave) × c × √c for combo step c; the rated combo
		// sends a coin to the cannon (1000).
		[Fact]
		public void ThreeOfAColourClearAndTheChainPullsBackIntoACombo()
		{
			Frozen("1");
			int at = 4;
			Colours(0, "2131221132");
			int n = Chain.Count, score = ScoreMgr.Instance.GetScore();
			ShootPoint.Instance.SetNowKind(2);
			ShootAt(Chain[at + 1].GetStep());
			Session.Until(() => Chain.Count == n - 5, 3, "two clears");
			Assert.Equal(score + ScoreOf(3, 2) + ScoreOf(3, 3), ScoreMgr.Instance.GetScore());
			Assert.StartsWith("2133", Kinds());
			Session.Until(() => ScoreMgr.Instance.GetScore() == score + ScoreOf(3, 2) + ScoreOf(3, 3) + 1000, 5, "coin");
		}

		// The special shots: colour erase, bomb, electric, fire, colour change and wildcard.
		[Fact]
		public void SpecialBallsClearTheirWay()
		{
			Frozen("1");
			// No two neighbours alike, so that only the shots clear: the waves' own colours can make a
			// clear pull back into more clears and leave too few balls for the last shots.
			for (int i = 0; i < Chain.Count; i++) Chain[i].SetKind(i % 3 + 1);
			Colours(1, "1213");
			int n = Chain.Count;
			ShootAt(Chain[2], 1, "OnChange");
			Assert.Equal(n, Chain.Count);
			Assert.Equal(new string(Kinds()[2], 5), Kinds().Substring(0, 5));
			Colours(1, "1223");
			ShootAt(Chain[2], 1, "OnAny");
			Assert.True(Chain.Count <= n - 2);
			n = Chain.Count;
			ShootAt(Chain[3], 1, "OnBomb");
			Assert.True(Chain.Count <= n - 3);
			n = Chain.Count;
			ShootAt(Chain[2], 1, "OnFire");
			Assert.True(Chain.Count <= n - 3);
			n = Chain.Count;
			ShootAt(Chain[1], 1, "OnElc");
			Assert.True(Chain.Count <= n - 2);
			Colours(0, "222");
			List<Monster> twos = Chain.FindAll(m => m.GetKind() == 2);
			ShootAt(Chain[1], 1, "OnColorErase");
			Assert.DoesNotContain(Chain, m => twos.Contains(m));
		}
	
		// Shielded balls in a clear lose their shields (+500 each) and stay, two side by side as
		// well; a shot near a bubble is eaten; a runner with no ball ahead races to the end.
		[Fact]
		public void ShieldsHoldBubblesEatShotsRunnersRunAhead()
		{
			Frozen("1");
			Colours(1, "2113");
			Monster a = Chain[2], b = Chain[3];
			a.SetSpecial(SpecialState.SHEILD);
			b.SetSpecial(SpecialState.SHEILD);
			int score = ScoreMgr.Instance.GetScore();
			ShootAt(a, 1);
			Assert.Contains(a, Chain);
			Assert.Contains(b, Chain);
			Assert.Equal(SpecialState.NULL, b.Special);
			Assert.Equal(score + 1000 + ScoreOf(1, 2), ScoreMgr.Instance.GetScore());
			Chain[6].SetSpecial(SpecialState.EAT);
			int n = Chain.Count;
			ShootAt(Chain[6], Chain[6].GetKind());
			Assert.Equal(n, Chain.Count);
			MonsterListMgr.Instance.DisFrozen();
			Chain[0].SetKind(9);
			Session.Until(() => Time.timeScale == 0, 3, "the runner at the end");
		}
	
		// A bomb ball in a clear bursts once; an electric shot at the front ball clears it and the
		// four behind it, each once (an electric clear scores 5 × (30 + 15 × wave)), and a lone ball.
		[Fact]
		public void ABombBurstsOnceAndAnElectricShotClearsEachBallOnce()
		{
			Frozen("1");
			for (int i = 0; i < Chain.Count; i++) Chain[i].SetKind(i % 3 + 1);
			Colours(1, "2113");
			Chain[3].SetSpecial(SpecialState.BOMB);
			string log = Session.Logged(() => ShootAt(Chain[2], 1));
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, @"\[sound\] play bomb"));
			for (int i = 0; i < Chain.Count; i++) Chain[i].SetKind(i % 3 + 1);
			int n = Chain.Count, score = ScoreMgr.Instance.GetScore();
			ShootAt(Chain[0], 1, "OnElc");
			Assert.Equal(n - 5, Chain.Count);
			Assert.Equal(score + 5 * ScoreOf(5, 1), ScoreMgr.Instance.GetScore());
			MonsterListMgr.Instance.OnFrozen();
			Session.Run(0.5f);
			MonsterListMgr.Instance.ClearFront(Chain.Count - 1);
			Session.Run(3);
			Monster last = Assert.Single(Chain);
			ShootAt(last, 1, "OnElc");
			Assert.DoesNotContain(last, Chain);
		}

		// A clear charges the cannon's skill by balls × combo step (of 300); the skill button does
		// nothing before it is full and then casts the cannon's skill (cannon 1: colour erase, which
		// clears the current ball's colour).
		[Fact]
		public void ClearsChargeTheCannonSkillThatTheButtonCasts()
		{
			Frozen("1");
			SkillShower shower = InGameUI.Instance.skillShower;
			Colours(1, "2113");
			ShootAt(Chain[2], 1);
			Assert.Equal(6 / 300f, shower.stars[0].fillAmount, 3);
			int kind = ShootPoint.Instance.GetNowKind();
			Session.Do("call InGameUI OnSkillButton");
			Assert.Equal(kind, ShootPoint.Instance.GetNowKind());
			ShootPoint.Instance.AddSkillProg(294);
			Assert.True(shower.lightObj.activeSelf);
			List<Monster> same = Chain.FindAll(m => m.GetKind() == kind);
			Session.Do("call InGameUI OnSkillButton");
			Assert.Equal("COLORERASE", shower.skillSpr.spriteName);
			Assert.DoesNotContain(Chain, m => same.Contains(m));
			Assert.True(shower.stars[0].fillAmount < 1);
		}

		// The items carried in (3 of each) work and count down, each a USEITEM; with none left the
		// button goes to billing, which stays unpaid, and the game waits paused until "continue".
		[Fact]
		public void ItemsWorkAndCountDownThenBillingStaysUnpaid()
		{
			Play("1", true);
			Session.Until(() => !MonsterListMgr.Instance.IsSpeedUp, 5, "the chain in");
			int n = Chain.Count;
			Session.Do("call InGameUI Frozen");
			Session.Do("call InGameUI SectorErasure");
			Session.Do("call InGameUI BallAjust");
			Assert.True(MonsterListMgr.Instance.IsFrozen());
			Assert.Equal("2 2 2", InGameUI.Instance.frozenText.text + " " + InGameUI.Instance.bombText.text + " " + InGameUI.Instance.colorText.text);
			Session.Until(() => Player.Instance.GetPlayerItem(4).Amount + Player.Instance.GetPlayerItem(5).Amount + Player.Instance.GetPlayerItem(6).Amount == 6, 3, "USEITEM");
			Session.Run(1.5f);
			Assert.True(Chain.Count < n);
			for (int i = 0; i < 2; i++)
			{
				Session.Run(10.2f);
				Session.Do("call InGameUI Frozen");
			}
			Assert.Equal("0", InGameUI.Instance.frozenText.text);
			Session.Run(10.2f);
			Session.Do("call InGameUI Frozen");
			Assert.Equal(0, Time.timeScale);
			Session.Run(0.5f);
			Assert.Equal("0", InGameUI.Instance.frozenText.text);
			Session.Do("call InGameUI OnContinue");
			Assert.Equal(1, Time.timeScale);
		}

		// After some clears (the wave's count) a skill bonus drops; level 1's, a Frozen, flies to
		// the item buttons and adds a Frozen; a colour-erase bonus waits to be shot and erases that colour.
		[Fact]
		public void SkillBonusesDropAndArePickedUp()
		{
			Play("1", true);
			Session.Until(() => !MonsterListMgr.Instance.IsSpeedUp, 5, "the chain in");
			for (int i = 0; i < 11; i++) ScoreMgr.Instance.OnRemoved(3, Vector3.zero, Chain);
			Assert.Contains(Engine.Live(), go => go.activeInHierarchy && go.GetComponent<SkillBonus>() != null);
			Session.Run(1.1f);
			Assert.Equal("4", InGameUI.Instance.frozenText.text);
			MonsterListMgr.Instance.OnFrozen();
			SkillBonusMgr.Instance.CreateBonusAt(new Vector3(900, 0, 0), Skill.COLORERASE);
			Assert.Contains(Live<SkillBonus>(), b => b.transform.position.x == Screen.width / 2f - 5);
			SkillBonusMgr.Instance.CreateBonusAt(new Vector3(0, 150, 0), Skill.COLORERASE);
			int kind = Chain[0].GetKind();
			List<Monster> same = Chain.FindAll(m => m.GetKind() == kind);
			ShootPoint.Instance.SetNowKind(kind);
			Session.Do("up 640 600");
			Session.Run(0.5f);
			Assert.DoesNotContain(Chain, m => same.Contains(m));
		}

		// A timed level, whose goal is a score in time, counts down from its limit, alerts in the
		// last seconds and, at zero, loses (the chain held still by the game's pause).
		[Fact]
		public void TheTimerCountsDownAndTimeOutLoses()
		{
			Play("4");
			Assert.Contains("90秒内得分超过15000", Session.Script<SpecialReminder>().text.GetComponent<UILabel>().text);
			MonsterListMgr.Instance.Pause = true;
			Assert.StartsWith("01:2", InGameUI.Instance.timeText.text);
			Session.Until(() => InGameUI.Instance.timeText.text == "00:05", 90, "five seconds left");
			Assert.True(Time.timeScale > 0);
			Session.Until(() => Time.timeScale == 0, 7, "time-out");
			Session.Until(() => InGameUI.Instance.reLifePanel.gameObject.activeSelf, 3, "revive offer");
		}
	
		static List<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.Live()) if (go.activeInHierarchy && go.GetComponent<T>() != null) list.Add(go.GetComponent<T>());
			return list;
		}

		static Monster Near(Vector3 p, float distance)
		{
			return Chain.Find(m => m.GetKind() != 0 && (m.transform.position - p).sqrMagnitude < distance * distance && Chain.IndexOf(m) > 0 && Chain.IndexOf(m) < Chain.Count - 2);
		}

		static bool Won() { return InGameUI.Instance.lostPanel.gameObject.activeSelf && InGameUI.Instance.lostPanel.winPanel.activeSelf; }

		// The boss stage's boss and two small moving ones; a bomb ball cleared near a boss (here by
		// the colour-erase skill) stuns it and costs it a life; three each and they die; the last death
		// wins the stage. Levels 5, 6 and 7 hold the tween pair (hurt by turns), the flashing boss and
		// the bull, which move and fall to bomb bursts too.
		[Fact]
		public void BombsKillTheBossesAndTheLastDeathWins()
		{
			Frozen("8");
			List<NormalBoss> bosses = Live<NormalBoss>();
			Assert.Equal(3, bosses.Count);
			NormalBoss big = bosses.Find(b => b.transform.localScale.x == 1);
			Monster m = Near(big.transform.position, 200);
			m.SetSpecial(SpecialState.BOMB);
			MonsterListMgr.Instance.ClearColor(m.GetKind());
			Assert.True(big.yunObj.activeSelf);
			for (int round = 0; round < 3; round++)
			{
				Session.Run(3.1f);
				foreach (NormalBoss boss in bosses) BossMgr.Instance.CheckBombed(boss.transform.position);
			}
			// Each shrinks from its own size as it dies.
			Session.Run(0.1f);
			Assert.All(bosses, b => Assert.True(b.transform.localScale.x < (b == big ? 1 : 0.6f)));
			Session.Until(() => !BossMgr.HasBoss, 3, "the bosses dead");
			Session.Until(Won, 20, "the stage won");
			foreach (string level in new[] { "5", "6", "7" })
			{
				Frozen(level);
				List<InGameBoss> others = Live<InGameBoss>();
				Assert.Equal(level == "5" ? "TweenBoss TweenBoss" : level == "6" ? "NormalBoss" : "BullBoss", string.Join(" ", others.ConvertAll(b => b.GetType().Name)));
				Vector3 at = others[0].transform.position;
				for (int round = 0; round < 3; round++)
				{
					Session.Run(3.1f);
					if (round == 0) Assert.NotEqual(at, others[0].transform.position);
					// Twice, as the tween pair's turn passes from one to the other.
					for (int twice = 0; twice < 2; twice++)
						foreach (InGameBoss boss in others) BossMgr.Instance.CheckBombed(boss.transform.position);
				}
				Session.Until(() => !BossMgr.HasBoss, 3, "the bosses of " + level + " dead");
			}
		}

		// The creator: a stage's waves read in random order may start with any wave; on two paths
		// the first path takes the first half of the list only.
		[Fact]
		public void TheCreatorShufflesWavesAndHalvesTwoPaths()
		{
			Play("7");
			MonsterCreator creator = MonsterCreator.Instance;
			System.Func<Monster, Monster> gone = m => { if (m != null) m.SelfDespawn(); return m; };
			List<int> firsts = new List<int>();
			for (int i = 0; i < 20; i++)
			{
				creator.ReadWaveData(1, 7, true);
				int n = 1;
				while (gone(creator.Next()).GetKind() != 0) n++;
				firsts.Add(n);
			}
			Assert.Contains(51, firsts);
			LevelConfig.DoublePath = true;
			creator.ReadWaveData(1, 7);
			int first = 0;
			while (first < 200 && gone(creator.Next()) != null) first++;
			LevelConfig.DoublePath = false;
			Assert.Equal(creator.GetTotalCount() / 2, first);
		}

		// Level 6, won by clearing its balls: the bad tower fires runners into the chain; bombs
		// that burst near it take its three lives, it falls and the stage is won.
		[Fact]
		public void TheBadTowerFiresAndFallsToBombs()
		{
			Play("6");
			Assert.Contains("消除所有小球", Session.Script<SpecialReminder>().text.GetComponent<UILabel>().text);
			BadTower tower = Session.Script<BadTower>();
			Session.Until(() => Chain.Exists(m => m.IsEnemy && m.GetKind() == 9), 6, "the tower's runner");
			for (int round = 0; round < 3; round++)
			{
				MonsterListMgr.Instance.DisFrozen();
				Session.Until(() => Near(tower.transform.position, 150) != null, 10, "the chain near the tower");
				ShootAt(Near(tower.transform.position, 150), 1, "OnBomb");
			}
			Session.Until(Won, 10, "the stage won");
		}
	
		// A slow tower slows the balls near it for five seconds of every ten.
		[Fact]
		public void TheSlowTowerSlowsTheBallsNearIt()
		{
			Frozen("1");
			GameObject tower = new GameObject("SlowTower");
			tower.transform.position = Chain[10].transform.position;
			tower.AddComponent<SlowTower>();
			Session.Until(() => Chain.Exists(m => m.IsSlowed), 12, "a slowed ball");
		}

		// Clears the chain from the front as the erase skill does, until the level ends.
		static void ClearAll()
		{
			for (int i = 0; i < 60 && GameStateController.Instance.GetGameState() != GameState.END; i++)
			{
				MonsterListMgr.Instance.ClearFront(50);
				Session.Run(1);
			}
		}

		// Every ball cleared wins: the stars come from the score, ENDGAME reports it, the result
		// panel counts the score up, "over" shows the friend overtaken this week and then the map with
		// the star and level 2 open.
		[Fact]
		public void ClearingEveryBallWinsIsReportedAndOvertakesAFriend()
		{
			Start("1", true);
			using (OtherPlayer friend = new OtherPlayer("level-friend-" + System.Guid.NewGuid().ToString("N")))
			{
				ResponseMsgProto.ResponseStartGameCmd game = ProtobufUtility.DeserializeProtobuf<ResponseMsgProto.ResponseStartGameCmd>(friend.Send("STARTGAME", new RequestMsgProto.RequestStartGameCmd { chapter_id = -1, stage_id = 1 }).msg);
				friend.Send("ENDGAME", new RequestMsgProto.RequestEndGameCmd { verify_str = game.game_id, chapter_id = -1, stage_id = 1, score = 3000 });
				Player.Instance.GetPlayerDao().SendAddFriend(Player.Instance, friend.Id);
				friend.Send("RECEIVEMAIL", new RequestMsgProto.RequestReceiveMailCmd { type = 2, all = true });
			}
			Session.Until(() => GameStateController.Instance.GetGameState() == GameState.RUN, 5, "run");
			ClearAll();
			Session.Until(Won, 20, "the result panel");
			int score = ScoreMgr.Instance.GetScore();
			Assert.Equal(1, LevelConfig.Star);
			Assert.Equal(1, Player.Instance.MaxStageId);
			Assert.Equal(score / 100, Player.Instance.Exp);
			LostPanel panel = InGameUI.Instance.lostPanel;
			Assert.Equal("第 1 关", panel.maxScoreLabel.text);
			Assert.Equal("+" + score / 100, panel.addExpLabel.text);
			Session.Run(1.5f);
			Assert.Equal(score.ToString(), panel.nowScoreLabel.text);
			Session.Do("call InGameUI OnOverButton");
			Assert.True(InGameUI.Instance.overFriendPanel.gameObject.activeSelf);
			Assert.Equal("3000", InGameUI.Instance.overFriendPanel.otherPlayer.scoreText.text);
			Session.Do("call OverFriendPanel OnMenuButton");
			Session.Until(() => Session.Scene == "MainScene", 10, "the map");
			Session.Run(0.5f);
			LevelChooseController map = Session.Script<LevelChooseController>();
			Assert.Equal("1", map.buttons[0].myAnim.CurrentClip.name);
			Assert.Equal("0", map.buttons[1].myAnim.CurrentClip.name);
		}

		// "Next" plays level 2 (its STARTGAME first), whose win is reported too; the player's level
		// goes up and the level-up panel shows the level's rewards, diamonds and gold.
		[Fact]
		public void NextPlaysTheNextLevelWhoseWinLevelsUp()
		{
			Play("1", true);
			ClearAll();
			Session.Until(Won, 20, "level 1 won");
			Session.Run(1.5f);
			Session.Do("call InGameUI OnNextButton");
			Assert.Equal(3, Player.Instance.Live);
			Session.Until(() => Session.Scene == "2" && GameStateController.Instance.GetGameState() == GameState.RUN, 10, "level 2");
			ClearAll();
			Session.Until(Won, 30, "level 2 won");
			Assert.Equal(2, Player.Instance.MaxStageId);
			Session.Run(2.5f);
			Assert.Equal(2, Player.Instance.Level);
			Session.Do("call InGameUI OnOverButton");
			LevelUpPanel up = InGameUI.Instance.levelUpPanel;
			Assert.True(up.gameObject.activeSelf);
			Assert.Equal("zuanshi  X 1 gold  X 200", up.rewardSpr1.spriteName + " " + up.rewardText1.text + " " + up.rewardSpr2.spriteName + " " + up.rewardText2.text);
		}
	
		// A ball at the end: the game-over banner, then the revive offer; the revive potion (item
		// 9, USEITEM) pulls the chain back; at the next loss the revive is bought through billing, which
		// stays unpaid, so the count-down ends in the game-over panel; its cannon upgrade opens the menu's
		// cannon module.
		[Fact]
		public void LosingOffersARevivePotionThenAnUnpaidPurchaseThenGameOver()
		{
			Play("1", true);
			Session.Until(() => Time.timeScale == 0, 40, "a ball at the end");
			Assert.True(Session.Script<GameOverReminder>().obj.activeSelf);
			Session.Until(() => InGameUI.Instance.reLifePanel.gameObject.activeSelf, 3, "the revive offer");
			float front = Chain[0].GetStep();
			Session.Do("call ReLifePanel OnReLife");
			Assert.Equal(1, Time.timeScale);
			Session.Until(() => Player.Instance.GetPlayerItem(9) == null, 3, "USEITEM 9");
			Session.Run(1);
			Assert.True(Chain[0].GetStep() < front);
			Session.Until(() => Time.timeScale == 0, 60, "the next ball at the end");
			Session.Until(() => InGameUI.Instance.reLifePanel.gameObject.activeSelf, 3, "the revive offer");
			Session.Do("call ReLifePanel OnReLife");
			Session.Until(() => InGameUI.Instance.lostPanel.gameObject.activeSelf, 10, "game over");
			Assert.True(InGameUI.Instance.lostPanel.lostPanel.activeSelf);
			Assert.Equal("再试一次", InGameUI.Instance.lostPanel.lostLabel.text);
			Session.Do("call InGameUI UpgradeCannonButton");
			Session.Until(() => Session.Scene == "MainScene", 10, "the menu");
			Session.Run(0.5f);
			Assert.True(Session.Script<CannonModuleScript>().gameObject.activeSelf);
		}
	
		// Pause stops the game (a shot while paused does nothing); continue goes on; "restart"
		// opens the map's prepare panel of the same level, whose start plays it again; "menu" goes to
		// the map.
		[Fact]
		public void PauseContinueRestartAndMenu()
		{
			Play("1", true);
			Session.Do("call InGameUI OnPauseButton");
			Assert.Equal(0, Time.timeScale);
			float step = Chain[0].GetStep();
			Session.Do("up 1000 360");
			Session.Run(1);
			Assert.Equal(step, Chain[0].GetStep());
			Assert.DoesNotContain(Live<Monster>(), m => m.myState == MonsterState.FLYING);
			Session.Do("call InGameUI OnContinue");
			Assert.Equal(1, Time.timeScale);
			Session.Run(0.5f);
			Assert.True(Chain[0].GetStep() > step);
			Session.Do("call InGameUI OnPauseButton");
			Session.Do("call InGameUI OnRestartButton");
			Session.Until(() => Session.Scene == "MainScene", 10, "the map");
			Session.Run(0.5f);
			Assert.True(Session.Script<LevelChooseController>().preparePanel.gameObject.activeSelf);
			Session.Do("call PreparePanel OnStart");
			Session.Until(() => Session.Scene == "1", 10, "level 1 again");
			Assert.Equal(3, Player.Instance.Live);
			Session.Do("call InGameUI OnPauseButton");
			Session.Do("call InGameUI OnMenuButton");
			Session.Until(() => Session.Scene == "MainScene", 10, "the map");
			Session.Run(0.5f);
			Assert.False(Session.Script<LevelChooseController>().preparePanel.gameObject.activeSelf);
			Assert.Equal(1, Time.timeScale);
		}
	
		// A friend of the guest whose best this week is the score (an endless game: QUERYOVERSCORE and
		// ENDGAME's friends overtaken show it).
		static void Friend(int score)
		{
			using (OtherPlayer friend = new OtherPlayer("level-friend-" + System.Guid.NewGuid().ToString("N")))
			{
				ResponseMsgProto.ResponseStartGameCmd game = ProtobufUtility.DeserializeProtobuf<ResponseMsgProto.ResponseStartGameCmd>(friend.Send("STARTGAME", new RequestMsgProto.RequestStartGameCmd { chapter_id = -1, stage_id = 1 }).msg);
				friend.Send("ENDGAME", new RequestMsgProto.RequestEndGameCmd { verify_str = game.game_id, chapter_id = -1, stage_id = 1, score = score });
				Player.Instance.GetPlayerDao().SendAddFriend(Player.Instance, friend.Id);
				friend.Send("RECEIVEMAIL", new RequestMsgProto.RequestReceiveMailCmd { type = 2, all = true });
			}
		}

		// Clears the endless chain up to each wave's pusher, and up to the pusher once the next wave
		// stands behind it, until clearing one opens the ring round.
		static void ToRing()
		{
			for (int i = 0; i < 80 && GameStateController.Instance.GetGameState() == GameState.RUN; i++)
			{
				int pusher = Chain.FindIndex(m => m.GetKind() == 0);
				int clear = pusher < 0 ? Chain.Count / 2 : Chain.Count - pusher > 5 ? pusher : pusher - 1;
				if (clear > 0) MonsterListMgr.Instance.ClearFront(clear);
				Host.Game.RunUntil(() => GameStateController.Instance.GetGameState() != GameState.RUN, 0.5f);
			}
		}

		// The endless level: the friend to beat (QUERYOVERSCORE); each wave faster; the pusher
		// that closes every third wave opens the ring bonus round with its special list and five shots,
		// after which the chain comes back; the loss at the end is reported (ENDGAME).
		[Fact]
		public void EndlessWavesSpeedUpRingRoundAndTheLossIsReported()
		{
			Guest();
			Friend(3000);
			PlayerPrefs.SetString(Player.Instance.Name + "Special", string.Empty);
			Begin("-1", false);
			Session.Until(() => GameStateController.Instance.GetGameState() == GameState.RUN, 5, "run");
			Assert.Contains("无尽模式", Label("UIRoot/Camera/SpecialReminder/text"));
			Session.Until(() => InGameUI.Instance.friendText.text == "3000", 5, "the friend to beat");
			ToRing();
			Assert.Equal(GameState.RINGRUN, GameStateController.Instance.GetGameState());
			// The chain as the special list replaces it, 0.7 s on: the last clears may still take balls till then.
			List<Monster> before = new List<Monster>(Chain);
			Session.Until(() => { bool swapped = !Chain.Exists(before.Contains); if (!swapped) before = new List<Monster>(Chain); return swapped; }, 2, "the special list");
			Assert.NotEmpty(before);
			Assert.Equal(115, MonsterListMgr.Instance.stepSpeed, 1);
			Session.Run(1);
			Assert.True(InGameUI.Instance.ballShower.gameObject.activeSelf);
			string shots = Session.Logged(delegate
			{
				for (int i = 0; i < 7 && GameStateController.Instance.GetGameState() == GameState.RINGRUN; i++)
				{
					ShootAt(Chain[3].GetStep());
					Session.Run(0.3f);
				}
			});
			Assert.Equal(5, System.Text.RegularExpressions.Regex.Matches(shots, @"\[sound\] play shoot").Count);
			Session.Until(() => GameStateController.Instance.GetGameState() == GameState.RUN, 5, "back from the ring");
			Assert.All(before, m => Assert.Contains(m, Chain));
			Session.Until(() => InGameUI.Instance.lostPanel.gameObject.activeSelf, 120, "the end reported");
			Assert.Equal(ScoreMgr.Instance.GetScore(), Player.Instance.MaxScore);
		}
	
		// A friend to beat on the ranking's last page is fetched too: twenty friends without a score
		// fill the first page, the one to beat is alone on the second.
		[Fact]
		public void EndlessFetchesTheLastPageForTheFriendToBeat()
		{
			Guest();
			for (int i = 0; i < 20; i++) Friend(0);
			Friend(3000);
			Begin("-1", false);
			Session.Until(() => InGameUI.Instance.friendText.text == "3000", 10, "the friend to beat");
		}
	
		static int Step { get { return TutorialMgr.Step; } }

		// The tutorial level from the tutorial module: taps turn its pages, a shot only on the mark
		// counts, a touch on the cannon swaps, the bomb button is tried, then free play until time runs
		// out; the last page reports DONENEWERGUIDE and the tutorial panel leads back to the menu.
		[Fact]
		public void TheTutorialLevelRunsOnTapsAndShotsAndReportsTheGuide()
		{
			Start("-2", false);
			Session.Run(0.5f);
			Assert.Equal(-2, Step);
			Session.Do("down 640 360");
			Session.Do("down 640 360");
			Session.Until(() => Step == 1, 10, "the first balls in");
			Session.Do("up 100 100");
			Session.Run(0.5f);
			Assert.Equal(1, Step);
			ShootAt(Chain[0].GetStep() - 25);
			Session.Until(() => Step == 4, 10, "the second wave in");
			Session.Do("down cannon");
			Session.Do("up cannon");
			Assert.Equal(5, Step);
			ShootAt(Chain[4].GetStep() - 25);
			Session.Until(() => Step == 8, 15, "the skill page");
			Session.Do("call InGameUI SectorErasure");
			Assert.Equal("1", InGameUI.Instance.bombText.text);
			Session.Run(0.6f);
			Assert.NotEmpty(Live<FireBullet>());
			Assert.All(Live<FireBullet>(), b => Assert.Equal(-b.transform.eulerAngles.z * Mathf.Deg2Rad, b.par.startRotation, 3));
			Session.Until(() => Chain.Count > 3, 5, "balls again");
			ShootAt(Chain[0].GetStep());
			Session.Until(() => Step == 11, 40, "time out");
			Session.Do("down 640 360");
			Assert.False(Player.Instance.GuideDone);
			Session.Do("down 640 360");
			Assert.True(Player.Instance.GuideDone);
			Session.Until(() => InGameUI.Instance.tutorialPanel.gameObject.activeSelf, 5, "the tutorial's end");
			Session.Do("call InGameUI OnMenuButton");
			Session.Until(() => Session.Scene == "MainScene", 10, "the menu");
		}
	
		// Hints show once per player: the skill hint when the skill first charges in the endless
		// level, the bubble hint with the first special list that has bubbles, the special-round
		// tutorial at the first ring round.
		[Fact]
		public void HintsShowOncePerPlayer()
		{
			Play("-1");
			SkillShower shower = InGameUI.Instance.skillShower;
			ShootPoint.Instance.AddSkillProg(300);
			Assert.True(shower.hand.activeSelf);
			Assert.True(TalkingPanel.IsShowing);
			Session.Do("call InGameUI OnSkillButton");
			Assert.False(shower.hand.activeSelf);
			Session.Do("up 640 600");
			Assert.False(TalkingPanel.IsShowing);
			ShootPoint.Instance.AddSkillProg(300);
			Assert.False(shower.hand.activeSelf);
			MonsterCreator.Instance.GenerateSpecailElementList(4);
			Assert.Equal("小球不要打到泡泡上，会碎掉的哦", InGameUI.Instance.talkingPanel.picText.text);
			Session.Do("up 640 600");
			MonsterCreator.Instance.GenerateSpecailElementList(4);
			Assert.False(TalkingPanel.IsShowing);
			ToRing();
			Assert.True(SpecialTutorial.IsSpecialTutorial);
			Assert.Equal("请在5个球内尽可能的消除小球", InGameUI.Instance.talkingPanel.talkText.text);
			Assert.True(PlayerPrefs.HasKey(Player.Instance.Name + "Special"));
			// Its pages turn on taps, then a shot at the marked fifth ball goes on.
			for (int i = 0; i < 3; i++) Session.Do("up 640 600");
			Assert.Equal(4, SpecialTutorial.Step);
			ShootAt(Chain[4].GetStep());
			Assert.Equal(5, SpecialTutorial.Step);
		}
	
		// The MapMaker scene, whose iTweenPath "path1" MapMaker samples about one unit apart into
		// path21.txt in the device's storage; put among the game's path files as "path21" (level 1's
		// second path), LevelMgr reads it when level 1 loads, and a two-path level 1 starts one ball on it
		// and slows down when that ball nears the end.
		[Fact]
		public void MapMakerWritesAPathFileThatLevelMgrReads()
		{
			Session.Boot();
			Session.Until(() => Session.Scene == "LoginScene", 2, "LoginScene");
			string file = Path.Combine(Application.persistentDataPath, "path21.txt");
			File.Delete(file);
			Session.Do("call LevelMgr LoadLevelByLoading MapMaker");
			Session.Until(() => File.Exists(file), 5, "the MapMaker scene's path file");
			Vector3[] nodes = iTweenPath.GetPath("path1");
			List<Vector3> points = new List<Vector3>();
			foreach (string line in File.ReadAllLines(file)) { string[] v = line.Split(','); points.Add(new Vector3(float.Parse(v[0]), float.Parse(v[1]), float.Parse(v[2]))); }
			Assert.Equal(nodes[0], points[0]);
			Assert.True((points[points.Count - 1] - nodes[3]).magnitude < 1.5f);
			for (int i = 1; i < points.Count; i++) Assert.InRange((points[i] - points[i - 1]).magnitude, 0.85f, 1.15f);
			string shipped = Path.Combine(System.AppContext.BaseDirectory, "Resources", "GamePath", "path21.txt");
			File.Copy(file, shipped, true);
			try
			{
				Start("1", false);
				Session.Run(0.5f);
				Assert.Equal(points.Count, LevelMgr.Instance.GetPathLength(1));
				Assert.Equal(points[100].x, LevelMgr.Instance.GetPosByStep(100, 1).x, 0);
				LevelConfig.DoublePath = true;
				Session.Run(0.5f);
				Assert.Single(Chain, m => m.PathId == 1);
				// Both halves spawned, the first path's cleared, the other's last ball near its end: the chain slows.
				while (MonsterCreator.Instance.Next() is Monster spawned) spawned.SelfDespawn();
				while (MonsterCreator.Instance.List2Next() is Monster spawned) spawned.SelfDespawn();
				MonsterListMgr.Instance.ClearFront(1);
				Chain.Find(m => m.PathId == 1).SetStep(LevelMgr.Instance.GetPathLength(1) - 200);
				Session.Run(0.1f);
				Assert.True(MonsterListMgr.Instance.IsSpeedDown);
			}
			finally { File.Delete(shipped); LevelConfig.DoublePath = false; }
		}
	}
}
