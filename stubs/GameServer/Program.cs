// Stands in for the game's servers: runs them on their own, on the ports of settings.xml, so
// that several game hosts can share one server.
using System;
using System.Threading;
using System.Xml;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			XmlElement settings = XmlUtil.LoadXmlFile("settings").DocumentElement;
			Server server = Server.Start(int.Parse(settings.GetAttribute("login-port")), int.Parse(settings.GetAttribute("game-port")),
				int.Parse(settings.GetAttribute("img-port")), int.Parse(settings.GetAttribute("pay-port")));
			Console.WriteLine("game server stand-in on " + Server.Ip + ": login " + server.LoginPort + ", game " + server.GamePort
				+ ", img " + server.ImgPort + ", pay " + server.PayPort);
			// "stop" and "start" on standard input take the server off line and back, accounts kept; "day"
			// moves its clock a day on.
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "stop")
				{
					server.Stop();
				}
				else if (line.Trim() == "start")
				{
					server.Restart();
				}
				else if (line.Trim() == "day")
				{
					Game.ClockOffset += TimeSpan.FromDays(1);
				}
			}
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
