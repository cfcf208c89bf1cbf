// Stand-in for UnityEngine's static services: Time, Application, Debug, Input, Screen, SystemInfo,
// PlayerPrefs (kept in a file in persistentDataPath), Resources (the game's Resources folder),
// GUI and Handheld, with their enums and attributes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, A, Escape }
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }
	public enum TextureFormat { RGB24 }
	public enum FullScreenMovieControlMode { CancelOnInput }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static float scale = 1f;
		public static float time { get { return Engine.time; } }
		public static float deltaTime { get { return Engine.FrameTime * scale; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public static class Application
	{
		static string dataFolder;
		/// <summary>
		/// The platform is always Android and isPlaying is always true here, unlike Unity, which
		/// reports the platform and mode it actually runs in.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get; internal set; }
		public static string dataPath { get { return AppContext.BaseDirectory; } }

		// GAME_DATA_DIR names the device's storage, so that two players can run side by side.
		public static string persistentDataPath
		{
			get
			{
				if (dataFolder == null)
				{
					dataFolder = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(dataFolder))
						dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ballgame");
					Directory.CreateDirectory(dataFolder);
				}
				return dataFolder;
			}
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevel(name); }
		/// <summary>
		/// This only logs the address, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[platform] open url " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR " + message); }
	}

	public static class Input
	{
		/// <summary>
		/// This is always zero, unlike Unity, which reads the device's accelerometer.
		/// </summary>
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		/// <summary>
		/// An unknown key name gives false here, unlike Unity, which throws an ArgumentException.
		/// </summary>
		public static bool GetKeyDown(string name)
		{
			KeyCode key;
			return Enum.TryParse(name, true, out key) && GetKeyDown(key);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720, unlike Unity, which gives the real display
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		// GAME_DEVICE_ID names the device, so that two players can run side by side.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
				return string.IsNullOrEmpty(id) ? "device-" + Environment.MachineName : id;
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
				}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			lock (Values)
			{
				Values[key] = value;
				Save();
			}
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(FilePath, lines);
		}

		public static bool HasKey(string key) { lock (Values) return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (Values) { Values.Remove(key); Save(); } }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { lock (Values) return Values.ContainsKey(key) ? Values[key] : string.Empty; }
		public static int GetInt(string key) { int v; int.TryParse(GetString(key), NumberStyles.Any, CultureInfo.InvariantCulture, out v); return v; }
		public static float GetFloat(string key) { float v; float.TryParse(GetString(key), NumberStyles.Any, CultureInfo.InvariantCulture, out v); return v; }
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".xml", ".txt", ".bytes", ".json" };
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, null); }

		// Text files come back as TextAssets; a path naming an inactive object of the scene (the host's
		// template of a prefab) comes back as that object; a path whose last part names a game script
		// type comes back as a prefab carrying it; anything else is a blank placeholder of the asked type, or of
		// the kind its folder holds.
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type;
			lock (loaded)
			{
				Object found;
				if (loaded.TryGetValue(key, out found) && found) return found;
				found = Make(path, type);
				if ((object)found != null) loaded[key] = found;
				return found;
			}
		}

		static Object Make(string path, Type type)
		{
			string name = Path.GetFileName(path);
			foreach (string ext in textExtensions)
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file) && (type == null || type == typeof(TextAsset)))
					return new TextAsset(File.ReadAllBytes(file)) { name = name };
			}
			if (type == typeof(TextAsset)) return null;
			foreach (GameObject go in Engine.Live())
				if (type == null && !go.activeInHierarchy && go.transform.Path == path) return go;   // a prefab the scene holds
			Type script = type != null && typeof(Component).IsAssignableFrom(type) ? type : ScriptType(name);
			if (script != null)
			{
				GameObject prefab = new GameObject(name);
				prefab.inactiveAsset = true;
				Component c = prefab.AddComponent(script);
				return type != null && typeof(Component).IsAssignableFrom(type) ? (Object)c : prefab;
			}
			// Unity's Resources.Load gives null for a path with no asset, while this stub makes a
			// blank object of the chosen type instead.
			if (type == null) type = path.StartsWith("newSound/") ? typeof(AudioClip) : typeof(Texture2D);
			Object placeholder = (Object)Activator.CreateInstance(type);
			placeholder.name = name;
			return placeholder;
		}

		static Type ScriptType(string name)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> list = new List<Object>();
			lock (loaded)
				foreach (Object o in loaded.Values)
					if (type.IsInstanceOfType(o) && o) list.Add(o);
			return list.ToArray();
		}

		public static void UnloadAsset(Object asset)
		{
			lock (loaded)
				foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(loaded))
					if (kv.Value == asset) loaded.Remove(kv.Key);
		}

		/// <summary>
		/// This frees nothing and reports itself done at once.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class GUI
	{
		/// <summary>
		/// These controls draw nothing. Button never reports a click and the others return what
		/// they were given, unlike Unity, where the user's input changes the result.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static int Toolbar(Rect position, int selected, string[] texts) { return selected; }
		public static string TextField(Rect position, string text) { return text; }
		public static void Label(Rect position, string text) { }
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
		{
			// This only logs the path and reports success, unlike Unity, which plays the movie.
			Debug.Log("[platform] play movie " + path);
			return true;
		}
	}
}
