using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Log-in, enter, change of user, lost connection, pushes, quit.
	public class AccountTests
	{
		// Guest log-in through LoginServer's chain (AUTH, LOGIN, QUERYRANK, QUERYFRIENDS).
		[Fact]
		public void GuestLogInLoadsTheServersProfile()
		{
			Session.SignedOut("guest-a");
			Assert.False(Session.Script<EnterButton>().gameObject.activeInHierarchy);
			Session.LogIn();
			Assert.Equal(1000, Player.Instance.Gold);
			Assert.Equal(20, Player.Instance.Diamond);
			Assert.Contains(Player.Instance.PlayerCannonList, c => c.CannonId == 1);
			Assert.NotNull(ScoreRankInfoMgr.playerRankInfos);
			Assert.True(Session.Script<EnterButton>().gameObject.activeInHierarchy);
		}

		// The QQ sign-in answers LoginMessage, which runs the same chain; a cancel restores the button.
		[Fact]
		public void QQLogInAndCancel()
		{
			Session.SignedOut("qq-b");
			Environment.SetEnvironmentVariable("GAME_QQ_SIGNIN", "cancel");
			try
			{
				Session.Do("call QQLoginButton OnClicked");
				Session.Run(1);
			}
			finally { Environment.SetEnvironmentVariable("GAME_QQ_SIGNIN", null); }
			Assert.False(Player.Instance.Init);
			Assert.True(Session.Script<LoginServer>().QQButton.gameObject.activeSelf);

			Session.Do("call QQLoginButton OnClicked");
			Session.LoggedIn();
			Assert.Equal("qq-qq-b", Player.Instance.PlatformId);
			Assert.Equal("qq-qq-b", PlayerPrefs.GetString("openid"));
		}

		// A QQ log-in on a device that played as guest asks to merge; OK logs in to the guest's data.
		[Fact]
		public void QQLogInOnAGuestsDeviceMergesOnOk()
		{
			Session.SignedOut("merge-c");
			Session.LogIn();
			string guestId = Player.Instance.Id;

			Session.SignedOut("merge-c");
			Session.Do("call QQLoginButton OnClicked");
			Session.Until(() => Session.Script<LoginServer>().loginTipDialog.gameObject.activeSelf, 5, "merge question");
			Session.Do("call Dialog OK");
			Session.LoggedIn();
			Assert.Equal(guestId, Player.Instance.Id);
		}

		// Enter the main menu, then change user back to the log-in screen and log in again.
		[Fact]
		public void EnterThenChangeUser()
		{
			Session.SignedOut("enter-d");
			Session.LogIn();
			Session.Do("click enterButton");
			Session.Until(() => Session.Scene == "MainScene", 5, "MainScene");
			Session.Run(0.1f);
			Assert.NotNull(SoundMgr.Instance.transform.Find("Audio:m4"));

			Session.Do("call MainSceneScript OpenSettingModule");
			Session.Do("call SettingButtonControll ChangeUser");
			Session.Until(() => Session.Scene == "LoginScene", 5, "LoginScene");
			Session.Run(0.1f);
			Assert.False(Player.Instance.Init);
			Assert.False(PlayerPrefs.HasKey("access_token"));
			Assert.False(NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(Vallatix.Definition.SERVER.GameServer).IsConnect());
			Assert.False(Session.Script<EnterButton>().gameObject.activeInHierarchy);

			Session.LogIn();
		}

		// A request whose connection is lost shows the retry dialog; OK reconnects and redoes it,
		// Cancel goes back to the log-in screen, where the next log-in gets its own pushes. A request sent
		// before the game sees the connection close waits out its 10 s for a reply.
		[Fact]
		public void LostConnectionRetriesOnOkAndLogsOutOnCancel()
		{
			Session.InMainScene();
			using (OtherPlayer other = new OtherPlayer("lost-g"))
			{
				Dialog dialog = Session.Script<MainSceneScript>().dialog;
				Session.Server.Stop();
				Session.Do("call MainSceneScript OpenRoleInfo " + other.Id);
				Session.Until(() => dialog.gameObject.activeSelf, 15, "retry dialog");
				Assert.Equal(ResourcesMgr.Instance.GetErrorMsg(-100, string.Empty), dialog.label.text);
				Session.Server.Restart();
				Session.Do("call Dialog OK");
				Session.Until(() => Session.Script<RoleInfo>().PlayerInfo != null && Session.Script<RoleInfo>().PlayerInfo.PlayerId == other.Id, 5, "the request again");

				Session.Server.Stop();
				Session.Do("call MainSceneScript OpenRoleInfo " + other.Id);
				Session.Until(() => dialog.gameObject.activeSelf, 15, "retry dialog");
				Session.Server.Restart();
				Session.Do("call Dialog Cancel");
				Session.Until(() => Session.Scene == "LoginScene", 5, "log-in screen");
				Assert.False(Player.Instance.Init);
			}
			Session.Run(0.1f);
			Session.LogIn();
			Player player = Player.Instance;
			using (OtherPlayer other = new OtherPlayer("lost-h"))
			{
				other.Send("SENDADDFRIEND", new RequestMsgProto.RequestSendAddFriendCmd { to_player_id = player.Id });
				Session.Until(() => player.playerMailList.Exists(m => m.FromPlayerId == other.Id), 5, "NEWMAIL");
			}
		}

		// A retry that fails again and then goes through leaves its processor the request itself, not
		// a reconnect wrapped around it for the next run.
		[Fact]
		public void ARetryLeavesTheProcessorItsOwnRequest()
		{
			Session.InMainScene();
			Player player = Player.Instance;
			Dialog dialog = Session.Script<MainSceneScript>().dialog;
			NetThreadProcessor processor = new NetThreadProcessor();
			processor.dialog = dialog;
			int runs = 0;
			NetThreadProcessor.ThreadProcess request = () => { player.GetPlayerDao().QueryRank(player); runs++; };
			processor.threadProcess = request;
			Func<Func<bool>, Func<bool>> processing = condition => () => { processor.Process(); return condition(); };
			Session.Server.Stop();
			try
			{
				processor.OpenLoadAndStartThread();
				Session.Until(processing(() => dialog.gameObject.activeSelf), 15, "retry dialog");
				Session.Do("call Dialog OK");
				Session.Until(processing(() => dialog.gameObject.activeSelf), 15, "retry dialog again");
			}
			finally { Session.Server.Restart(); }
			Session.Do("call Dialog OK");
			Session.Until(processing(() => runs == 1), 5, "the request again");
			Assert.Same(request, processor.threadProcess);

			// A session error after it logs in again on the same connection, not a reconnect.
			NetworkCommunication network = NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(Vallatix.Definition.SERVER.GameServer);
			string auth = player.Auth;
			player.Auth = "expired";
			processor.OpenLoadAndStartThread();
			Session.Until(processing(() => dialog.gameObject.activeSelf), 15, "retry dialog");
			object before = Field(network, "socket");
			Session.Do("call Dialog OK");
			Session.Until(processing(() => dialog.gameObject.activeSelf), 15, "retry dialog again");
			player.Auth = auth;
			dialog.Close();
			Assert.Same(before, Field(network, "socket"));
		}

		// Pushes reach Player through the heartbeat thread: a friend's request (NEWMAIL) and the
		// task progress of a finished game (NEWTASK).
		[Fact]
		public void PushesReachThePlayer()
		{
			Session.InMainScene();
			Player player = Player.Instance;
			int count = player.mailCount;
			using (OtherPlayer other = new OtherPlayer("pusher-f"))
			{
				other.Send("SENDADDFRIEND", new RequestMsgProto.RequestSendAddFriendCmd { to_player_id = player.Id });
				Session.Until(() => player.playerMailList.Exists(m => m.FromPlayerId == other.Id) && player.mailCount == count + 1, 5, "NEWMAIL");
			}

			ResponseMsgProto.ResponseStartGameCmd game = (ResponseMsgProto.ResponseStartGameCmd)player.GetPlayerDao().StartGame(player, 1, 1);
			player.GetPlayerDao().EndGame(player, game.game_id, 1, 1, 1, 1000, 0, 1, new System.Collections.Generic.Dictionary<Skill, int>(),
				new System.Collections.Generic.Dictionary<string, int> { { TaskEnum.combo_num.ToString(), 4 } });
			Session.Until(() => player.playerTaskDict.ContainsKey(1) && player.playerTaskDict[1].Progress >= 4, 5, "NEWTASK");
		}

		// A message that comes in several reads, one longer than the read buffer, arrives whole; the
		// connection that the server resets is closed and its receive thread ends.
		[Fact]
		public void SplitMessageArrivesWholeAndAResetConnectionIsClosed()
		{
			Session.Prepare();
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			NetworkCommunication network = new NetworkCommunication(Vallatix.Definition.SERVER.GameServer);
			network.ConnectAndStartThread("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			using (TcpClient server = listener.AcceptTcpClient())
			{
				byte[] msg = ProtobufUtility.SerializeProtobuf(new ResponseMsgProto.ResponseMsg { cmd = "SPLIT", msg = new byte[30000] });
				byte[] framed = new byte[msg.Length + 2];
				framed[0] = (byte)(msg.Length >> 8);
				framed[1] = (byte)msg.Length;
				msg.CopyTo(framed, 2);
				server.NoDelay = true;
				server.GetStream().Write(framed, 0, 100);
				Thread.Sleep(300);
				server.GetStream().Write(framed, 100, framed.Length - 100);
				DataPackage dp = NetworkCommunicationMgr.INSTANCE.GetServerPushDataPackage("SPLIT", 5000);
				Assert.Equal(msg, dp == null ? null : dp.bytes);
				server.LingerState = new LingerOption(true, 0);
				server.Client.Close();
			}
			listener.Stop();
			Session.Until(() => !((Thread)Field(network, "thread")).IsAlive, 2, "the receive thread to end");
			Assert.True(((Socket)Field(network, "socket")).SafeHandle.IsClosed);
		}

		static object Field(NetworkCommunication network, string name)
		{
			return typeof(NetworkCommunication).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(network);
		}

		// Escape and "more games" reach the platform.
		[Fact]
		public void EscapeQuitsAndMoreGamesOpensTheStore()
		{
			Session.SignedOut("quit-e");
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try
			{
				Session.Do("key Escape");
				Session.Do("call LoginServer MoreGame");
				Session.Run(0.1f);
			}
			finally { Console.SetOut(console); }
			Assert.Contains("currentActivity.quit()", log.ToString());
			Assert.Contains("open url http://www.play.cn", log.ToString());
		}
	}
}
