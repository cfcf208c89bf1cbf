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

		// Runs frames until the condition holds or the game-time limit passes; true when it held.
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			for (int i = 0; i < seconds / FrameTime; i++)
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
