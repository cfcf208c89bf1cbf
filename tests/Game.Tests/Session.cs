// One game session for the tests: the engine stand-in, the Host's scene table and commands, and the
// server stand-in in this process on free loopback ports.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public static class Session
	{
		static bool ready;
		public static GameServer.Server Server;

		public static void Prepare()
		{
			if (ready) return;
			ready = true;
			string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
			Environment.SetEnvironmentVariable("GAME_DEVICE_ID", "test-device");
			GameServer.Server server = Server = GameServer.Server.Start(0, 0, 0, 0);
			// The game reads a settings file in its storage before the shipped one.
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "settings.xml"), "<settings server-ip=\"127.0.0.1\" login-port=\""
				+ server.LoginPort + "\" game-port=\"" + server.GamePort + "\" img-port=\"" + server.ImgPort + "\" pay-port=\"" + server.PayPort + "\"/>");
		}

		// A new start of the game. A new process would also start with nobody logged in, no heartbeat
		// or connection, and the receiver's static guard afresh, which would otherwise make the new
		// billing receiver remove itself.
		public static void Boot()
		{
			Prepare();
			if (Player.Instance.Init)
			{
				HeartBeatThread.INSTANCE.Stop();
				NetworkCommunicationMgr.INSTANCE.Clear();
				Player.Instance.Clear();
			}
			typeof(AndroidMMReceiver).GetField("isStarted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
			Host.Game.Boot();
		}

		public static string Scene { get { return Application.loadedLevelName; } }

		// The log-in screen of a device, nobody logged in: the game's own change of user when
		// somebody is, else a new start of the game.
		public static void SignedOut(string device)
		{
			Prepare();
			Environment.SetEnvironmentVariable("GAME_DEVICE_ID", device);
			if (Player.Instance.Init && Scene != "LogoScene")
			{
				GameObject settings = new GameObject("settings");
				settings.SetActive(false);
				settings.AddComponent<SettingButtonControll>().ChangeUser();
				Until(() => Scene == "loading", 2, "loading");
				Until(() => Scene == "LoginScene", 5, "LoginScene");
			}
			else
			{
				Boot();
				Until(() => Scene == "LoginScene", 2, "LoginScene");
			}
			Run(0.1f);
		}

		// The guest button and its dialog's OK, until the enter button shows.
		public static void LogIn()
		{
			Do("click DeviceButton");
			Do("call Dialog OK");
			LoggedIn();
		}

		public static void LoggedIn()
		{
			Until(() => Script<LoginServer>().scaleLabel.gameObject.activeSelf, 10, "log-in");
		}

		public static void Enter()
		{
			Do("click enterButton");
			Until(() => Scene == "MainScene", 5, "MainScene");
			Run(0.5f);
		}

		// A new guest of this device in the main menu.
		public static void Guest(string device)
		{
			SignedOut(device);
			LogIn();
			Enter();
		}

		// What the game printed while a ran (the stand-ins log each call they get).
		public static string Logged(Action a)
		{
			TextWriter old = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(TextWriter.Synchronized(log));
			try { a(); }
			finally { Console.SetOut(old); }
			return log.ToString();
		}

		// A guest in the main menu: the one there already, else a new start of the game and a log-in.
		public static void InMainScene()
		{
			if (Scene == "MainScene" && Player.Instance.Init) return;
			Boot();
			Until(() => Scene == "LoginScene", 2, "LoginScene");
			Run(0.1f);
			LogIn();
			Enter();
		}

		// Exactly this much game time.
		public static void Run(float seconds)
		{
			for (int i = 0; i < seconds / Host.Game.FrameTime; i++)
			{
				Host.Game.Frame();
				System.Threading.Thread.Sleep(1);
			}
		}

		public static void Until(Func<bool> condition, float seconds, string what)
		{
			Assert.True(Host.Game.RunUntil(condition, seconds), "timed out waiting for " + what);
		}

		public static T Script<T>() where T : Component { return (T)Host.Commands.Script(typeof(T).Name); }

		public static void Do(string line)
		{
			Host.Commands.Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), line);
		}
	}
}
