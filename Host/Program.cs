// The start: does Unity's part for the game's scripts. It builds the scenes from the table in
// Scenes.cs, runs frames at real-time pace and reads typed commands, one a line, that stand for a
// finger on the screen and for a look at it.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			GameServer.Server server = null;
			if (Array.IndexOf(args, "--server-running") < 0)
			{
				System.Xml.XmlElement settings = XmlUtil.LoadXmlFile("settings").DocumentElement;
				server = GameServer.Server.Start(int.Parse(settings.GetAttribute("login-port")), int.Parse(settings.GetAttribute("game-port")),
					int.Parse(settings.GetAttribute("img-port")), int.Parse(settings.GetAttribute("pay-port")));
			}
			Game.Boot();

			BlockingCollection<string> lines = new BlockingCollection<string>();
			Thread reader = new Thread(delegate ()
			{
				string line;
				while ((line = Console.In.ReadLine()) != null) lines.Add(line);
				lines.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();

			Stopwatch clock = Stopwatch.StartNew();
			double busyUntil = 0;
			while (true)
			{
				string line;
				if (clock.Elapsed.TotalSeconds >= busyUntil && lines.TryTake(out line))
				{
					Console.WriteLine("> " + line);
					string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (words.Length == 0) continue;
					if (words[0] == "quit") break;
					if (words[0] == "wait") { busyUntil = clock.Elapsed.TotalSeconds + float.Parse(words[1]); continue; }
					Commands.Run(words, line);
					continue;
				}
				if (lines.IsCompleted && clock.Elapsed.TotalSeconds >= busyUntil) break;
				Game.Frame();
				double ahead = Game.Frames * Game.FrameTime - clock.Elapsed.TotalSeconds;
				if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
			}
			Game.Quit();
			if (server != null) server.Stop();
			// When Unity quits, the application's threads (the heartbeat) end with it.
			Environment.Exit(0);
			return 0;
		}
	}
}
