// The typed commands: a finger on the screen (click, call, tap, down, up, drag, type, key) and a
// look at it (screen).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Commands
	{
		public static void Run(string[] w, string line)
		{
			try
			{
				switch (w[0])
				{
					case "click": Engine.Send(Need(Rest(line, 1)), "OnClick"); break;
					case "call": Call(w); break;
					case "tap": Broadcast("OnTap", new TapGesture { Selection = Need(Rest(line, 1)) }); break;
					case "down": Broadcast("OnFingerDown", Finger(w, line)); break;
					case "up": Broadcast("OnFingerUp", Finger(w, line)); break;
					case "drag": Drag(float.Parse(w[1]), float.Parse(w[2])); break;
					case "type": Need(w[1]).GetComponent<UIInput>().label.text = Rest(line, 2); break;
					case "key": Engine.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
					case "screen": Console.Write(Screen()); break;
					default: Console.WriteLine("unknown command " + w[0]); break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("command failed: " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}

		static string Rest(string line, int words)
		{
			string[] parts = line.Trim().Split((char[])null, words + 1, StringSplitOptions.RemoveEmptyEntries);
			return parts.Length > words ? parts[words] : string.Empty;
		}

		// An active object by name or by path (the end of its path is enough); "path#2" is the second
		// of the rows that screen lists under one path, such as a list's clones.
		public static GameObject Find(string name)
		{
			int hash = name.LastIndexOf('#'), nth;
			if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out nth)) nth = 1;
			else name = name.Substring(0, hash);
			GameObject go = nth == 1 ? GameObject.Find(name) : null;
			if (go != null) return go;
			foreach (GameObject o in Engine.Live())
				if (o.activeInHierarchy && !o.inactiveAsset && ("/" + o.transform.Path).EndsWith("/" + name) && --nth == 0) return o;
			return null;
		}

		static GameObject Need(string name)
		{
			GameObject go = Find(name);
			if (go == null) throw new ArgumentException("no active object " + name);
			return go;
		}

		// The scene's script of that type, an active one first: a button's target may be a hidden
		// dialog.
		public static Component Script(string typeName)
		{
			Component hidden = null;
			foreach (GameObject go in Engine.Live())
				if (!go.inactiveAsset)
					foreach (Component c in go.components)
						if (c.GetType().Name == typeName)
						{
							if (go.activeInHierarchy) return c;
							if (hidden == null) hidden = c;
						}
			if (hidden == null) throw new ArgumentException("no " + typeName);
			return hidden;
		}

		// The method on the scripts of the active object that the first word names, else on the
		// scene's script of that type.
		static void Call(string[] w)
		{
			GameObject go = Find(w[1]);
			foreach (Component target in go != null ? go.components.ToArray() : new[] { Script(w[1]) })
				foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name != w[2] || ps.Length != w.Length - 3) continue;
					object[] args = new object[ps.Length];
					for (int i = 0; i < ps.Length; i++)
					{
						Type t = ps[i].ParameterType;
						args[i] = t.IsEnum ? Enum.Parse(t, w[3 + i]) : Convert.ChangeType(w[3 + i], t, CultureInfo.InvariantCulture);
					}
					m.Invoke(target, args);
					return;
				}
			throw new ArgumentException("no method " + w[1] + "." + w[2] + " with " + (w.Length - 3) + " arguments");
		}

		// FingerGestures hands its event to the handlers that take it (a parameterless OnFingerUp is a
		// Messenger callback), on the objects its detectors target where the scene names them.
		static void Broadcast(string message, object arg)
		{
			string targets;
			Scenes.Fingers.TryGetValue(Application.loadedLevelName, out targets);
			foreach (GameObject go in Engine.Live())
				if (go.activeInHierarchy && !go.inactiveAsset)
					foreach (Component c in go.components.ToArray())
					{
						MethodInfo m = c is MonoBehaviour ? Engine.Method(c.GetType(), message) : null;
						if (m != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)
							&& (targets == null || Array.IndexOf(targets.Split(' '), c.GetType().Name) >= 0) && go.activeInHierarchy) Engine.Send(c, message, arg);
					}
		}

		static FingerEvent Finger(string[] w, string line)
		{
			float x, y;
			if (w.Length == 3 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y))
				return new FingerEvent { Position = new Vector2(x, y) };
			GameObject go = Need(Rest(line, 1));
			return new FingerEvent { Selection = go, Position = go.transform.position };
		}

		static Vector2 lastDrag;

		static void Drag(float x, float y)
		{
			Vector2 to = new Vector2(x, y);
			Broadcast("OnDrag", new DragGesture { Phase = ContinuousGesturePhase.Updated, Position = to, DeltaMove = to - lastDrag, TotalMove = to - lastDrag });
			lastDrag = to;
		}

		// The scene's name and every active label, by path.
		public static string Screen()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.AppendLine("scene " + Application.loadedLevelName);
			foreach (GameObject go in Engine.Live())
				if (go.activeInHierarchy && !go.inactiveAsset)
				{
					UILabel label = go.GetComponent<UILabel>();
					if (label != null && !string.IsNullOrEmpty(label.text)) sb.AppendLine("  " + go.transform.Path + ": " + label.text);
					else if (go.GetComponent<UIButton>() != null || Array.Exists(go.components.ToArray(), c => Engine.Method(c.GetType(), "OnClick") != null))
						sb.AppendLine("  " + go.transform.Path + " [button]");
				}
			return sb.ToString();
		}
	}
}
