// In "MainScene": task rewards, activeness chests, the daily sign-in, rank rewards,
// notices, the tutorial module, music and sound, share and "not open yet".
using System;
using System.Collections.Generic;
using System.IO;
using RequestMsgProto;
using ResponseMsgProto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test signs in a guest under its own device id, and Dispose puts the shared state back
	/// for the next test.
	/// </summary>
	public class RewardTests : IDisposable
	{
		public void Dispose()
		{
			// Tests that move the server clock a day or a week forward would otherwise shift the
			// day for every later test.
			GameServer.Game.ClockOffset = TimeSpan.Zero;
			if (Session.Scene == "MainScene") Session.Do("up 0 0");
			// Ends on the log-in screen of the shared test-device, where the other tests expect to
			// begin.
			Session.SignedOut("test-device");
		}

		static Player P { get { return Player.Instance; } }
		/// <summary>
		/// The text of the main scene's shared dialog, where refusals and notices appear.
		/// </summary>
		static string DialogText { get { return Session.Script<MainSceneScript>().dialog.label.text; } }

		// A game finished through the player's DAO, as a level ends one, and its task progress pushed back.
		static void Played(int score, int combos, int bosses)
		{
			// Starts chapter 1, stage 1; EndGame needs the game_id of this start.
			ResponseStartGameCmd game = (ResponseStartGameCmd)P.GetPlayerDao().StartGame(P, 1, 1);
			// Task progress is keyed by TaskEnum names: combos go to combo_num and bosses to
			// boss_num.
			Dictionary<string, int> tasks = new Dictionary<string, int> { { TaskEnum.combo_num.ToString(), combos }, { TaskEnum.boss_num.ToString(), bosses } };
			P.GetPlayerDao().EndGame(P, game.game_id, 1, 1, 1, score, 0, 1, new Dictionary<Skill, int>(), tasks);
			// These waits tie combo_num to task 13 and boss_num to task 11; the test fails if the
			// pushed progress does not arrive within 5 seconds.
			Session.Until(() => P.playerTaskDict[13].Progress == combos && P.playerTaskDict[11].Progress == bosses, 5, "task progress");
		}


		// A finished task's reward once, its follow-up in its place; an unfinished one refused; badges.
		[Fact]
		public void TaskRewardIsGrantedOnceAndBringsTheFollowUp()
		{
			Session.Guest("task-a");
			Played(1000, 250, 1);
			Session.Do("call MainSceneScript OpenRewardModule");
			Session.Run(0.1f);
			Session.Do("click rewardTabMgr/tab2");
			Session.Run(0.1f);
			RewardInfoMgr mgr = Session.Script<RewardInfoMgr>();
			// 250 combos finish task 13, while one boss leaves task 11 at 20%, so the tab's badge
			// counts one finished task.
			Assert.Equal(new[] { 13, 11, 15 }, mgr.rewardInfoList.ConvertAll(r => r.task.Id));
			Assert.Equal("1", mgr.rewardTabMgr.GetRewardTab(2).amount.amountLabel.text);
			Assert.False(mgr.rewardInfoList[1].button.gameObject.activeSelf);
			Assert.Equal("进度 20%", mgr.rewardInfoList[1].progressLabel.text);

			// Receive is called on the unfinished row although its button is hidden, to show that
			// the server refuses it and gold stays at 1000.
			mgr.rewardInfoList[1].Receive();
			Session.Until(() => DialogText == "奖励已领取或任务未完成", 5, "unfinished task refused");
			Assert.Equal(1000, P.Gold);

			Assert.True(mgr.rewardInfoList[0].button.gameObject.activeSelf);
			// Taking task 13 adds 1000 gold, from 1000 to 2000, and puts task 14 in the list,
			// shown at 25% with no further game.
			mgr.rewardInfoList[0].Receive();
			Session.Until(() => mgr.rewardInfoList.Exists(r => r.task.Id == 14), 5, "follow-up task");
			Assert.Equal(2000, P.Gold);
			Assert.Equal("进度 25%", mgr.rewardInfoList.Find(r => r.task.Id == 14).progressLabel.text);
			Session.Run(0.1f);
			// The bonus dialog lists the 1000 granted, and with no finished task left the tab
			// badge hides.
			Assert.Equal("1000", mgr.rewardInfoList[0].bonusDialog.grid.GetComponentInChildren<EverydayBonus>().numberLabel.text);
			Assert.False(mgr.rewardTabMgr.GetRewardTab(2).amount.gameObject.activeSelf);
			// Claiming task 13 again straight through the DAO, past the UI, is refused as well.
			Assert.Throws<ResponseException>(() => P.GetPlayerDao().ReceiveReward(P, 13));
		}

		// 60 activeness opens the first two chests; the third is refused; a chest is taken once.
		[Fact]
		public void ActivenessChestsOpenAtTheirThresholds()
		{
			Session.Guest("chest-a");
			// 30 combos and one boss give 60 activeness, which opens only the first two chests.
			Played(1000, 30, 1);
			Session.Do("call MainSceneScript OpenRewardModule");
			Session.Run(0.1f);
			EverydayTask chests = Session.Script<EverydayTask>();
			Assert.Equal("60", chests.numberLabel.text);
			Assert.Equal(new[] { "GiftON", "GiftON", "GiftOFF" }, Array.ConvertAll(chests.sprite, s => s.spriteName));

			// Chest 3's dialog states its 100-activeness threshold and disables the button;
			// Receive is called anyway so the server's refusal shows.
			Session.Do("call EverydayTask Button3");
			BonusMgr chest = Session.Script<BonusMgr>();
			Assert.Equal("达到100活跃度可领取", chest.numberLabel.text);
			Assert.False(chest.ReceiveButton.enabled);
			chest.Receive();
			Session.Until(() => DialogText == "奖励已领取或任务未完成", 5, "chest 3 refused");
			chest.Close();

			// The same BonusMgr serves chest 2, now with its button enabled; taking it gives 25
			// diamonds and turns its sprite to GiftEnd.
			Session.Do("call EverydayTask Button2");
			Assert.True(chest.ReceiveButton.enabled);
			Session.Do("call BonusMgr Receive");
			Session.Until(() => !chest.gameObject.activeSelf, 5, "chest 2 taken");
			Assert.Equal(25, P.Diamond);
			Assert.Equal("GiftEnd", chests.sprite[1].spriteName);
			// When reopened, the taken chest shows its received mark in place of the button, and a
			// second claim through the DAO with id 5 is refused.
			Session.Do("call EverydayTask Button2");
			Assert.True(chest.hasReceivedSprite.gameObject.activeSelf);
			Assert.False(chest.ReceiveButton.gameObject.activeSelf);
			Assert.Throws<ResponseException>(() => P.GetPlayerDao().ReceiveReward(P, 5));
		}

		// Today's sign-in reward once; again the same day refused; the next day's the next reward,
		// in the same menu too.
		[Fact]
		public void DailyRewardOncePerDay()
		{
			Session.Guest("sign-a");
			Session.Do("call MainSceneScript OpenDailyRewardModule");
			Session.Run(0.1f);
			DailyRewardMgr daily = Session.Script<DailyRewardMgr>();
			// Day one's reward is 500 gold, so 1000 becomes 1500.
			Assert.Equal("500", daily.dailyRewardInfo1.bottomLabel.text);
			Session.Do("call DailyRewardMgr Receive");
			Session.Until(() => !daily.gameObject.activeInHierarchy, 5, "module closed");
			Assert.Equal(1500, P.Gold);
			Assert.Equal("500", daily.bonusDialog.grid.GetComponentInChildren<EverydayBonus>().numberLabel.text);
			// A second Receive in the same session leaves gold unchanged; Run gives any answer
			// half a second to arrive.
			Session.Do("call MainSceneScript OpenDailyRewardModule");
			Session.Do("call DailyRewardMgr Receive");
			Session.Run(0.5f);
			Assert.Equal(1500, P.Gold);

			// A fresh log-in of the same device on the same day gets the refusal dialog.
			Session.Guest("sign-a");
			Session.Do("call MainSceneScript OpenDailyRewardModule");
			Session.Do("call DailyRewardMgr Receive");
			Session.Until(() => DialogText == "奖励已领取或任务未完成", 5, "second sign-in refused");
			Assert.Equal(1500, P.Gold);

			// With the server clock one day on, the next log-in's reward is 1000 more gold, from
			// 1500 to 2500.
			GameServer.Game.ClockOffset = TimeSpan.FromDays(1);
			Session.Guest("sign-a");
			Session.Do("call MainSceneScript OpenDailyRewardModule");
			Session.Do("call DailyRewardMgr Receive");
			Session.Until(() => P.Gold == 2500, 5, "second day's reward");
			Session.Until(() => !Session.Script<DailyRewardMgr>().gameObject.activeInHierarchy, 5, "module closed");

			// Another day on with no new log-in: the menu left open takes the third day's reward
			// of 25 diamonds.
			GameServer.Game.ClockOffset = TimeSpan.FromDays(2);
			Session.Do("call MainSceneScript OpenDailyRewardModule");
			Session.Do("call DailyRewardMgr Receive");
			Session.Until(() => P.Diamond == 25, 5, "third day's reward in the same menu");
		}

		// From the cup: last week's ranking with the cup for first place, its reward once; the
		// cup shared.
		[Fact]
		public void WeekRankRewardOnceWithTheCup()
		{
			Session.Guest("cup-a");
			// The other device sends a friend request and scores 3000 on chapter 1, stage 1; the
			// using block closes its connection.
			using (OtherPlayer friend = new OtherPlayer("cup-b"))
			{
				friend.Send("SENDADDFRIEND", new RequestSendAddFriendCmd { to_player_id = P.Id });
				string game = ProtobufUtility.DeserializeProtobuf<ResponseStartGameCmd>(friend.Send("STARTGAME", new RequestStartGameCmd { chapter_id = 1, stage_id = 1 }).msg).game_id;
				friend.Send("ENDGAME", new RequestEndGameCmd { verify_str = game, chapter_id = 1, stage_id = 1, star = 1, score = 3000 });
			}
			// ReceiveMail for type 2 takes the friend's request, and the 5000-point game then puts
			// this player above the friend.
			P.GetPlayerDao().ReceiveMail(P, 2, 0, true);
			Played(5000, 0, 0);

			// Seven days on, those scores count as last week's, where this player is first and is
			// offered a cup reward of 20000.
			GameServer.Game.ClockOffset = TimeSpan.FromDays(7);
			Session.Guest("cup-a");
			int gold = P.Gold;
			Session.Do("call MainSceneScript OpenWeekRankRewardModule");
			ScoreRankInfoMgr ranks = Session.Script<ScoreRankInfoMgr>();
			Assert.Equal("每周排行", ranks.titleLabel.text);
			Session.Do("click scoreRankInfoMgr");
			CupRewardScript cup = Session.Script<CupRewardScript>();
			Assert.Equal("好厉害！你在上周获得了金冠", cup.tipLabel.text);
			Assert.Equal("20000", cup.rewardLabel.text);

			// The share button writes the screenshot to this file; deleting it first means the
			// size named in the log comes from this run's capture.
			string path = Path.Combine(Application.persistentDataPath, "screencapture.png");
			File.Delete(path);
			string log = Session.Logged(delegate { Session.Do("call CupRewardScript ShareButton"); Session.Run(0.1f); });
			// The share call is logged with its byte arrays given by length, so the log line must
			// name the file's size.
			Assert.Contains("wxShare(1, byte[" + new FileInfo(path).Length + "]", log);

			Session.Do("call CupRewardScript OnClick");
			Session.Until(() => !ranks.gameObject.activeInHierarchy, 5, "module closed");
			Assert.Equal(gold + 20000, P.Gold);
			// Once taken, rank reward 1 is refused through the DAO.
			Assert.Throws<ResponseException>(() => P.GetPlayerDao().ReceiveRankReward(P, 1));
		}

		// The notices of notice.xml by type: two, then one, then the module closes.
		[Fact]
		public void NoticesShowByGroupThenClose()
		{
			Session.Guest("notice-a");
			Session.Do("call MainSceneScript OpenNoticeModule");
			Session.Run(0.1f);
			NoticeLabelMgr notices = Session.Script<NoticeLabelMgr>();
			// The titles of the notices on screen, joined by |, in grid order.
			Func<string> titles = () => string.Join("|", Array.ConvertAll(notices.grid.GetComponentsInChildren<NoticeLabel>(), n => n.titleLabel.text));
			Assert.Equal("游戏说明|每日登录奖励", titles());
			// Each confirm moves on to the next group of notices; after the last one the module
			// closes and the level-choice module shows.
			Session.Do("call NoticeLabelMgr ConfirmFuction");
			Session.Run(0.1f);
			Assert.Equal("无尽模式", titles());
			Session.Do("call NoticeLabelMgr ConfirmFuction");
			Assert.False(notices.gameObject.activeInHierarchy);
			Assert.True(Session.Script<MainSceneScript>().levelChooseModule.gameObject.activeSelf);
		}

		// Closing the tutorial module reports the guide done once; "go" loads the tutorial level.
		[Fact]
		public void TutorialModuleReportsTheGuideOnceAndGoesToItsLevel()
		{
			Session.Guest("guide-a");
			Assert.False(P.GuideDone);
			Session.Do("call MainSceneScript OpenTutorialModule");
			// Opening the module records in PlayerPrefs that the tutorial was opened.
			Assert.Equal("1", PlayerPrefs.GetString("tutorialOpened"));
			Session.Do("call MainSceneScript CloseTutorialModule");
			Assert.True(P.GuideDone);
			// A second open and close must advance CommandSeq by exactly one.
			int seq = P.CommandSeq;
			Session.Do("call MainSceneScript OpenTutorialModule");
			Session.Do("call MainSceneScript CloseTutorialModule");
			Assert.Equal(seq + 1, P.CommandSeq);

			// After signing in again the guide is still done; GotoTutorial loads the scene named
			// -2.
			Session.Guest("guide-a");
			Assert.True(P.GuideDone);
			Session.Do("call MainSceneScript OpenTutorialModule");
			Session.Do("call MainSceneScript GotoTutorial");
			Session.Until(() => Session.Scene == "-2", 5, "tutorial level");
		}

		// The switches turn music and sounds off, and they stay off after a restart.
		[Fact]
		public void MusicAndSoundSwitchesAreKept()
		{
			Session.Guest("sound-a");
			// The finally block turns the switches back on and deletes the saved prefs, so later
			// tests start with sound.
			try
			{
				Session.Do("call MainSceneScript OpenSettingModule");
				Session.Run(0.1f);
				SettingButtonControll settings = Session.Script<SettingButtonControll>();
				Assert.True(settings.MusicContent1.activeSelf);
				Session.Do("call SettingButtonControll MusicButton");
				Session.Do("call SettingButtonControll SoundButton");
				Assert.True(settings.MusicContent2.activeSelf && settings.SoundContent2.activeSelf);
				// Off means the music source Audio:m4 at volume 0 and NGUI's sound volume at 0.
				Assert.Equal(0, SoundMgr.Instance.transform.Find("Audio:m4").GetComponent<AudioSource>().volume);
				Assert.Equal(0, NGUITools.soundVolume);

				// This restart is captured: with music off, no sound play is logged while booting
				// into the main scene.
				string log = Session.Logged(delegate { Session.Boot(); Session.InMainScene(); });
				Assert.DoesNotContain("[sound] play", log);
				Session.Do("call MainSceneScript OpenSettingModule");
				Session.Run(0.1f);
				settings = Session.Script<SettingButtonControll>();
				Assert.True(settings.MusicContent2.activeSelf && settings.SoundContent2.activeSelf);
				// Switching music back on restores volume 1 and saves 1 under the Music key.
				Session.Do("call SettingButtonControll MusicButton");
				Assert.Equal(1, SoundMgr.Instance.transform.Find("Audio:m4").GetComponent<AudioSource>().volume);
				Assert.Equal(1, PlayerPrefs.GetFloat("Music"));
			}
			finally
			{
				PlayerPrefs.DeleteKey("Music");
				PlayerPrefs.DeleteKey("Sound");
				SoundMgr.Instance.SetMusicOn(true);
				SoundMgr.Instance.SetAudioOn(true);
			}
		}

		// The screenshot goes to a file and to the share SDK; "not open yet".
		[Fact]
		public void ShareWritesTheScreenshotAndClosedFunctionSaysSo()
		{
			Session.InMainScene();
			string path = Path.Combine(Application.persistentDataPath, "screencapture.png");
			File.Delete(path);
			string log = Session.Logged(delegate { Session.Do("call MainSceneScript TestShare"); Session.Run(0.1f); });
			byte[] png = File.ReadAllBytes(path);
			// These are the first four bytes of the PNG file signature.
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, new[] { png[0], png[1], png[2], png[3] });
			// Both arrays handed to the share call have the file's length.
			Assert.Contains("wxShare(1, byte[" + png.Length + "], byte[" + png.Length + "])", log);

			Session.Do("call MainSceneScript CloseFunction");
			Assert.Equal("该功能暂未开放，敬请期待！", DialogText);
			// The not-open notice has only an OK button; pressing it closes the dialog before the
			// next test.
			Assert.False(Session.Script<MainSceneScript>().dialog.CancelButton.gameObject.activeSelf);
			Session.Do("call Dialog OK");
		}
	}
}
