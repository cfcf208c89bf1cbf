// Boots the game as Unity would: the scene builder, the first scene, frames, quitting.
using System;
using UnityEngine;

namespace Host
{
	public static class Game
	{
		public const float FrameTime = Engine.FrameTime;
		public static int Frames { get { return Engine.frameCount; } }

		public static void Boot()
		{
			Engine.Reset();
			Engine.SceneBuilder = Scenes.Build;
			Engine.BuildScene("LogoScene");
		}

		public static void Frame() { Engine.Step(); }

		// Runs frames, as fast as the machine goes, until the condition holds or the game-time limit
		// passes (a limit kept in real time as well, for what the network does); true when it held.
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 0; i < seconds / FrameTime || clock.Elapsed.TotalSeconds < seconds; i++)
			{
				if (condition()) return true;
				Engine.Step();
				System.Threading.Thread.Sleep(1);
			}
			return condition();
		}

		public static void Quit()
		{
			foreach (GameObject go in Engine.Live()) Engine.Send(go, "OnApplicationQuit");
		}
	}
}
