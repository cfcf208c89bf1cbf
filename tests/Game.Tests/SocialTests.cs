// In "MainScene": the friend ranking, lives to friends, profiles, friend requests and
// mail, with the other players talking to the same server stand-in.
using System;
using System.Collections.Generic;
using PlayerProto;
using RequestMsgProto;
using ResponseMsgProto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test uses its own guest, and OtherPlayer connections act as the friends, strangers and
	/// senders on the same server.
	/// </summary>
	public class SocialTests : IDisposable
	{
		// The other tests find the shared guest logged in again.
		public void Dispose()
		{
			if (Session.Scene == "MainScene") Session.Do("up 0 0");
			Session.SignedOut("test-device");
		}

		/// <summary>
		/// The text of the main scene's shared dialog, where results and refusals appear.
		/// </summary>
		static string DialogText { get { return Session.Script<MainSceneScript>().dialog.label.text; } }

		static List<PlayerMailMsg> Mails(OtherPlayer other)
		{
			// Asks the server for the other player's mails, to check what reached them from this
			// player.
			return ProtobufUtility.DeserializeProtobuf<ResponseQueryMailCmd>(other.Send("QUERYMAIL", new RequestQueryRankCmd()).msg).playerMailMsgs;
		}

		static List<PlayerFriendMsg> Ranking(OtherPlayer other)
		{
			// Type 1, first page of 20: the other player's friend list, with each friend's
			// livesend_status.
			RequestQueryFriendsCmd query = new RequestQueryFriendsCmd { type = 1, page_num = 1, page_size = 20 };
			return ProtobufUtility.DeserializeProtobuf<ResponseQueryPlayerFriendsCmd>(other.Send("QUERYFRIENDS", query).msg).player_friend_msgs;
		}

		// The spinner that a request shows until its answer is in.
		static bool Loading { get { return Session.Script<MainSceneScript>().load.gameObject.activeSelf; } }

		static void OpenMailTab(int type)
		{
			Session.Do("call MainSceneScript OpenMailModule");
			// Tabs are switched only after the mail query's spinner hides; a tab's name is tab
			// plus the mail type, so type 2 gives tab2.
			Session.Until(() => !Loading, 5, "mails");
			Session.Do("click mailTabMgr/tab" + type);
			Session.Run(0.2f);
		}

		// Waits for the requests pushed to the player, then takes them all from the friends' tab.
		static void AcceptAll(int requests)
		{
			// Friend requests are mails with ItemId -1; waiting for all of them keeps RecevieAll
			// from taking only some, and the later wait ends when no type-2 mail is left.
			Session.Until(() => Player.Instance.playerMailList.FindAll(m => m.ItemId == -1).Count == requests, 5, "friend requests");
			OpenMailTab(2);
			Session.Do("call MailInfo RecevieAll");
			Session.Until(() => !Player.Instance.playerMailList.Exists(m => m.Type == 2), 5, "mails taken");
			Session.Do("call MainSceneScript CloseMailModule");
		}

		// The weekly ranking, loaded.
		static void WeeklyRanking()
		{
			Session.Do("call MainModuleScript Open");
			Session.Do("call MainSceneScript ChoicePlayerFriendMode");
			// Loaded means the friend flag is cleared, no spinner shows and the first row is on
			// screen; the short run then gives the rows a few more frames.
			Session.Until(() => !Player.Instance.NeedLoadPlayerFriend && !Loading && RankInfoMgr.rankInfoList[0].gameObject.activeSelf, 5, "ranking");
			Session.Run(0.2f);
		}

		static RankInfo Row(string playerId)
		{
			// Rows show 玩家 followed by the id; hidden rows are skipped, and null means the player
			// is on no visible row.
			foreach (RankInfo row in RankInfoMgr.rankInfoList)
				if (row.gameObject.activeSelf && row.nameLabel.text == "玩家" + playerId) return row;
			return null;
		}

		// Twenty friends and the player make two pages of the weekly list; the daily list ranks today's scores.
		[Fact]
		public void RankingListsWeeklyAndDailyScoresInPages()
		{
			Session.Guest("rank-a");
			string me = Player.Instance.Id;
			List<OtherPlayer> friends = new List<OtherPlayer>();
			// Each of the 20 devices sends this player a request; the last one also scores 4000,
			// the only score played.
			for (int i = 1; i <= 20; i++)
			{
				OtherPlayer friend = new OtherPlayer("rank-o" + i);
				friends.Add(friend);
				friend.Send("SENDADDFRIEND", new RequestSendAddFriendCmd { to_player_id = me });
			}
			string game = ProtobufUtility.DeserializeProtobuf<ResponseStartGameCmd>(friends[19].Send("STARTGAME", new RequestStartGameCmd { chapter_id = 1, stage_id = 1 }).msg).game_id;
			friends[19].Send("ENDGAME", new RequestEndGameCmd { verify_str = game, chapter_id = 1, stage_id = 1, star = 1, score = 4000 });
			// Accepting all 20 makes them friends, so their connections can then close.
			AcceptAll(20);
			friends.ForEach(f => f.Dispose());

			WeeklyRanking();
			// Twenty friends plus the player make 21 entries: page 1 holds 20 rows with the scorer
			// first, so only the down arrow shows.
			Assert.Equal(20, RankInfoMgr.playerFriendsInfo.PlayerFriendList.Count);
			Assert.Equal("玩家" + friends[19].Id, RankInfoMgr.rankInfoList[0].nameLabel.text);
			Assert.Equal("4,000", RankInfoMgr.rankInfoList[0].scoreLabel.text);
			Assert.True(RankInfoMgr.rankInfoList[19].gameObject.activeSelf);
			RankInfoMgr mgr = Session.Script<RankInfoMgr>();
			Assert.True(mgr.down.activeSelf);
			Assert.False(mgr.up.activeSelf);

			Session.Do("tap RDown");
			// Page 2 holds only the 21st entry, so the second row hides and only the up arrow
			// shows.
			Session.Until(() => RankInfoMgr.playerFriendsInfo.PlayerFriendPageNum == 2 && !RankInfoMgr.rankInfoList[1].gameObject.activeSelf, 5, "page 2");
			Assert.Equal("21", RankInfoMgr.rankInfoList[0].rankLabel.text);
			Assert.True(mgr.up.activeSelf);
			Assert.False(mgr.down.activeSelf);
			Session.Do("tap _Up");
			Session.Until(() => RankInfoMgr.playerFriendsInfo.PlayerFriendPageNum == 1 && RankInfoMgr.rankInfoList[19].gameObject.activeSelf, 5, "page 1");

			// The daily list was loaded at log-in: the player alone, with no score today.
			Session.Do("call MainSceneScript ChoiceSportFriendMode");
			Assert.Equal("玩家" + me, RankInfoMgr.rankInfoList[0].nameLabel.text);
			Assert.True(RankInfoMgr.rankInfoList[0].noscoreLabel.gameObject.activeSelf);
			Assert.False(RankInfoMgr.rankInfoList[1].gameObject.activeSelf);
		}

		// A life to a friend marks the row sent until 20 minutes have passed and reaches the friend
		// as a mail; on one's own row the button switches accepting lives off.
		[Fact]
		public void SendingALifeMarksTheRowAndMailsTheFriend()
		{
			Session.Guest("live-a");
			string me = Player.Instance.Id;
			using (OtherPlayer friend = new OtherPlayer("live-b"))
			{
				friend.Send("SENDADDFRIEND", new RequestSendAddFriendCmd { to_player_id = me });
				AcceptAll(1);
				WeeklyRanking();
				RankInfo row = Row(friend.Id);
				Session.Do("tap " + row.name + "/SendLiveButton");
				// A sent life turns the sprite to livesend-ok and disables the button's collider.
				Session.Until(() => row.sendSprite.spriteName == "livesend-ok", 5, "life sent");
				Assert.False(row.sendLive.boxCollider.enabled);
				// The life reaches the friend as a mail from this player with item 3 and amount 1.
				PlayerMailMsg life = Mails(friend).Find(m => m.from_player_id == me);
				Assert.Equal(3, life.item_id);
				Assert.Equal(1, life.amount);

				((List<PlayerFriend>)RankInfoMgr.playerFriendsInfo.PlayerFriendList).Find(f => f.PlayerId == friend.Id).SendTime = DateTime.Now.AddMinutes(-20);
				// With the friend's SendTime set 20 minutes back, a short run re-enables the
				// button and shows livesend-send.
				Session.Run(0.1f);
				Assert.True(row.sendLive.boxCollider.enabled);
				Assert.Equal("livesend-send", row.sendSprite.spriteName);

				RankInfo mine = Row(me);
				// On one's own row the button toggles OpenLiveSend: off shows livesend-off and
				// makes the friend's list report status 3, and on again gives status 1.
				Session.Do("tap " + mine.name + "/SendLiveButton");
				Session.Until(() => !Player.Instance.OpenLiveSend, 5, "lives off");
				Assert.Equal("livesend-off", mine.sendSprite.spriteName);
				Assert.Equal(3, Ranking(friend).Find(f => f.player_id == me).livesend_status);
				Session.Do("tap " + mine.name + "/SendLiveButton");
				Session.Until(() => Player.Instance.OpenLiveSend, 5, "lives on");
				Assert.Equal(1, Ranking(friend).Find(f => f.player_id == me).livesend_status);
			}
		}

		// One's own profile without the add-friend button, another
		// player's (QUERYPLAYER) with it, and the request it sends.
		[Fact]
		public void ProfilesShowTheAddFriendButtonForStrangers()
		{
			Session.Guest("profile-a");
			string me = Player.Instance.Id;
			WeeklyRanking();
			// Tapping one's own row opens the profile without the add-friend button.
			Session.Do("tap " + Row(me).name);
			RoleInfo role = Session.Script<RoleInfo>();
			Assert.Equal("玩家" + me, role.nameLabel.text);
			Assert.False(role.AddFriendButton.gameObject.activeSelf);
			Session.Do("call MainSceneScript CloseRoleInfo");

			using (OtherPlayer stranger = new OtherPlayer("profile-b"))
			{
				// Another player's profile is requested by id and shows the button, level 1 and
				// the cannon.
				Session.Do("call MainSceneScript OpenRoleInfo " + stranger.Id);
				Session.Until(() => role.nameLabel.text == "玩家" + stranger.Id, 5, "profile");
				Assert.True(role.AddFriendButton.gameObject.activeSelf);
				Assert.Equal("LV.1", role.levelLabel.text);
				Assert.Equal("青蛙炮", Session.Script<RoleCannonInfo>().cannonNameLabel.text);
				Session.Do("call RoleInfo AddFriend");
				Session.Until(() => DialogText == "发送成功", 5, "request sent");
				// AddFriend's request reaches the stranger as a mail with item -1 from this
				// player.
				Assert.Contains(Mails(stranger), m => m.item_id == -1 && m.from_player_id == me);
			}
		}

		// A friend request by id; an empty id and an unknown one are refused, and so is a
		// request to a friend.
		[Fact]
		public void FriendRequestByIdChecksTheId()
		{
			Session.Guest("request-a");
			Session.Do("call MainModuleScript Open");
			Session.Do("call MainModuleScript OpenAddFriend");
			// The dialog shows the player's own id.
			Assert.Equal(Player.Instance.Id, Session.Script<AddFriendScript>().gameIdLabel.text);
			Session.Do("call AddFriendScript Send");
			// Empty input is refused at once, checked with no wait.
			Assert.Equal("请输入对方id。", DialogText);
			Session.Do("type addFriendScript/input 99999");
			Session.Do("call AddFriendScript Send");
			// The id 99999 gets the unknown-player answer.
			Session.Until(() => DialogText == "玩家不存在", 5, "unknown id refused");

			using (OtherPlayer other = new OtherPlayer("request-b"))
			{
				Session.Do("type addFriendScript/input " + other.Id);
				Session.Do("call AddFriendScript Send");
				Session.Until(() => DialogText == "好友请求发送成功", 5, "request sent");
				Assert.Contains(Mails(other), m => m.item_id == -1 && m.from_player_id == Player.Instance.Id);
				// The other player takes all its type-2 mails, so a repeat request from this
				// player is refused because they are already friends.
				other.Send("RECEIVEMAIL", new RequestReceiveMailCmd { type = 2, all = true });
				Session.Do("call AddFriendScript Send");
				Session.Until(() => DialogText == "你们已经是好友了", 5, "request to a friend refused");
			}
		}

		// The first open queries the mails and shows the lowest type's tab; a mail pushed while the
		// module is closed shows when it opens again, in the tab that was left open.
		[Fact]
		public void MailIsQueriedOnOpenAndAPushedMailShowsOnReopening()
		{
			Session.Guest("mail-d");
			Player player = Player.Instance;
			// A new guest's mail list stays empty until the module first opens and queries it.
			Assert.Empty(player.playerMailList);
			OpenMailTab(3);
			MailInfoMgr mails = Session.Script<MailInfoMgr>();
			Assert.Equal(3, mails.mailTabMgr.type);
			// Tab 3 holds three mails.
			Assert.Equal(3, mails.mailInfoList.Count);
			// Tab 2 is left selected when the module closes.
			Session.Do("click mailTabMgr/tab2");
			Session.Do("call MainSceneScript CloseMailModule");

			using (OtherPlayer other = new OtherPlayer("mail-e"))
			{
				other.Send("SENDADDFRIEND", new RequestSendAddFriendCmd { to_player_id = player.Id });
				// The pushed request raises the badge to 4: the three unread mails plus the
				// request.
				Session.Until(() => Session.Script<MailAmountScript>().label.text == "4", 5, "badge of the request");
				Session.Do("call MainSceneScript OpenMailModule");
				Session.Run(0.2f);
				// Reopening shows tab 2 again, with the pushed request as its single mail, and
				// needs no wait for a query.
				Assert.Equal(other.Id, Assert.Single(mails.mailInfoList).PlayerMail.FromPlayerId);
			}
		}

		// The welcome mails taken one and then all (amounts summed), a friend request accepted and
		// one refused, and the badges.
		[Fact]
		public void MailGrantsItsAmountsAndFriendRequests()
		{
			Session.Guest("mail-a");
			Player player = Player.Instance;
			string me = player.Id;
			Assert.Equal(3, player.mailCount);
			OpenMailTab(3);
			MailInfoMgr mails = Session.Script<MailInfoMgr>();
			Assert.Equal(3, mails.mailInfoList.Count);
			// The mail with item 4 grants two of that item; its amount goes to 5 and tab 3's badge
			// drops to 2.
			MailInfo frozen = mails.mailInfoList.Find(m => m.PlayerMail.ItemId == 4);
			frozen.Receive();
			Session.Until(() => mails.feedbackDialog.label.text == "你获得了[FFFF00]冰冻x2", 5, "frozen taken");
			Assert.Equal(5, player.GetPlayerItem(4).Amount);
			Assert.Equal("2", mails.mailTabMgr.GetMailTab(3).amount.label.text);

			// RecevieAll takes the two mails left; their gold is summed into one 800-gold entry,
			// taking gold from 1000 to 1800, and the badge hides.
			Session.Do("call MailInfo RecevieAll");
			Session.Until(() => mails.mailInfoList.Count == 0, 5, "all taken");
			Session.Run(0.1f);
			Assert.Equal(1800, player.Gold);
			EverydayBonus shown = mails.bonusDialog.grid.GetComponentInChildren<EverydayBonus>();
			Assert.Equal("800", shown.numberLabel.text);
			Assert.Equal("金币", shown.nameLabel.text);
			Assert.Equal(0, player.mailCount);
			Assert.False(Session.Script<MailAmountScript>().label.gameObject.activeSelf);
			Session.Do("call MainSceneScript CloseMailModule");

			using (OtherPlayer b = new OtherPlayer("mail-b"))
			using (OtherPlayer c = new OtherPlayer("mail-c"))
			{
				b.Send("SENDADDFRIEND", new RequestSendAddFriendCmd { to_player_id = me });
				c.Send("SENDADDFRIEND", new RequestSendAddFriendCmd { to_player_id = me });
				Session.Until(() => Session.Script<MailAmountScript>().label.text == "2", 5, "badge of the requests");
				OpenMailTab(2);
				// c's request is refused and b's accepted; the server then holds no mail, b's
				// friend list has this player and c's does not.
				mails.mailInfoList.Find(m => m.PlayerMail.FromPlayerId == c.Id).Refuse();
				Session.Until(() => mails.mailInfoList.Count == 1, 5, "refused");
				mails.mailInfoList[0].Receive();
				Session.Until(() => mails.feedbackDialog.label.text == "你获得了[FFFF00]好友x1", 5, "accepted");
				Assert.Equal(0, player.mailCount);
				Assert.Empty(player.GetPlayerDao().QueryMail(player));
				Assert.Contains(Ranking(b), f => f.player_id == me);
				Assert.DoesNotContain(Ranking(c), f => f.player_id == me);
				Session.Do("call MainSceneScript CloseMailModule");
				// The weekly ranking shows a row for b and none for c.
				WeeklyRanking();
				Assert.NotNull(Row(b.Id));
				Assert.Null(Row(c.Id));
			}
		}
	}
}
