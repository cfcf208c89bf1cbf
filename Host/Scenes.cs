// The scene table: per scene, only the root objects (by path) and the game scripts they carry. The
// engine stand-in fills every other serialized field as a scene file would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		// A row is "path: Script Script"; a leading '-' saves the object inactive, as a scene file can.
		static readonly Dictionary<string, string[]> table = new Dictionary<string, string[]>
		{
			{ "LogoScene", new[] {
				"LogoScene: LogoScene",
				"LevelMgr: LevelMgr",
				"SoundMgr: SoundMgr",
				"AndroidPurchaseController: AndroidPurchaseController",
				"DebugInstance: DebugInstance",
				"AndroidMMReceiver: AndroidMMReceiver" } },
			{ "LoginScene", new[] {
				"UIRoot/Camera/Panel: LoginServer",
				"UIRoot/Camera/Panel/QQButton: QQLoginButton",
				"UIRoot/Camera/Panel/DeviceButton: DeviceLoginButton",
				"UIRoot/Camera/Panel/enterButton: EnterButton",
				"TencentAndroidReceiver: TencentAndroidReceiver" } },
		};

		public static void Build(string name)
		{
			string[] rows;
			if (!table.TryGetValue(name, out rows))
			{
				Debug.Log("[host] no scene " + name);
				return;
			}
			foreach (string row in rows)
			{
				string[] parts = row.Split(':');
				string path = parts[0].Trim();
				GameObject go = Path(path.TrimStart('-'));
				foreach (string typeName in parts[1].Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
					go.AddComponent(Type(typeName));
				if (path.StartsWith("-")) go.SetActive(false);
			}
		}

		static GameObject Path(string path)
		{
			Transform at = null;
			foreach (string part in path.Split('/'))
			{
				Transform next = at != null ? at.Find(part) : null;
				if (next == null && at == null)
				{
					GameObject root = GameObject.Find(part);
					if (root != null && root.transform.parent == null && root.scene == Application.loadedLevelName) next = root.transform;
				}
				if (next == null)
				{
					next = new GameObject(part).transform;
					next.parent = at;
				}
				at = next;
			}
			return at.gameObject;
		}

		static Type Type(string name)
		{
			Type t = typeof(Player).Assembly.GetType(name, false) ?? typeof(Component).Assembly.GetType(name, false);
			if (t == null) throw new ArgumentException("no script " + name);
			return t;
		}
	}
}
