using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LevelTests
	{
		static void InLevel(string level)
		{
			Session.InMainScene();
			Session.Do("call LevelMgr LoadLevelByLoading " + level);
			Session.Until(() => Session.Scene == level && GameStateController.Instance.GetGameState() == GameState.RUN, 10, "level " + level);
		}

		static string State()
		{
			MonsterListMgr l = MonsterListMgr.Instance;
			string s = Time.time.ToString("F1") + " " + GameStateController.Instance.GetGameState() + " n=" + l.GetMyList().Count + " score=" + ScoreMgr.Instance.GetScore() + " ts=" + Time.timeScale + " speedup=" + l.IsSpeedUp + " pause=" + l.Pause + " frozen=" + l.IsFrozen();
			if (l.GetMyList().Count > 0) s += " first=" + l.GetMyList()[0].GetStep().ToString("F0") + " last=" + l.GetMyList()[l.GetMyList().Count - 1].GetStep().ToString("F0");
			return s;
		}

		// Aims at a path step (where a ball will be soon) and shoots a ball of that kind.
		static void ShootAt(float step, int kind)
		{
			ShootPoint.Instance.SetNowKind(kind);
			Vector3 p = LevelMgr.Instance.GetPosByStep(step);
			float k = Screen.height / (2 * BackgroundHeightAdaption.CameraHeight);
			string xy = (Screen.width / 2f + p.x * k) + " " + (Screen.height / 2f + p.y * k);
			Session.Do("drag " + xy);
			Session.Do("up " + xy);
		}

		[Fact]
		public void Probe2()
		{
			InLevel("2");
			Session.Until(() => !MonsterListMgr.Instance.IsSpeedUp && MonsterListMgr.Instance.GetMyList().Count > 20, 5, "rush");
			using (StreamWriter w = new StreamWriter("/tmp/helperL-probe.txt"))
			{
				System.Collections.Generic.List<Monster> list = MonsterListMgr.Instance.GetMyList();
				int i = 5;
				while (list[i].GetKind() != list[i + 1].GetKind()) i++;
				string kinds = ""; foreach (Monster m in list) kinds += m.GetKind();
				w.WriteLine(State() + " kinds=" + kinds + " pair at " + i);
				ShootAt(list[i].GetStep() + 30, list[i].GetKind());
				for (int t = 0; t < 20; t++) { Session.Run(0.1f); kinds = ""; foreach (Monster m in list) kinds += m.GetKind(); w.WriteLine(State() + " kinds=" + kinds); }
			}
		}

		[Fact]
		public void Probe()
		{
			InLevel("1");
			using (StreamWriter w = new StreamWriter("/tmp/helperL-probe.txt"))
				for (int i = 0; i < 40; i++) { w.WriteLine(State()); Session.Run(1); }
		}
	}
}
