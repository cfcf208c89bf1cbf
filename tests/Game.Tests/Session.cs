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

		public static void Prepare()
		{
			if (ready) return;
			ready = true;
			string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
			Environment.SetEnvironmentVariable("GAME_DEVICE_ID", "test-device");
		}

		public static void Boot()
		{
			Prepare();
			Host.Game.Boot();
		}

		public static string Scene { get { return Application.loadedLevelName; } }

		public static void Run(float seconds) { Host.Game.RunUntil(() => false, seconds); }

		public static void Until(Func<bool> condition, float seconds, string what)
		{
			Assert.True(Host.Game.RunUntil(condition, seconds), "timed out waiting for " + what);
		}

		public static void Do(string line)
		{
			Host.Commands.Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), line);
		}
	}
}
