// Stand-in for the Unity player loop: object registry, message calls by name, the life cycle
// (Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy), Invoke, coroutines, frames in
// fixed time steps, scene loading through a builder the host registers, and the scene-file rule
// that fills a built scene's null serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		/// <summary>
		/// Each frame counts as exactly a sixtieth of a second here, however long it took to run,
		/// whereas Unity's frame time follows the real time between frames.
		/// </summary>
		internal const float FrameTime = 1f / 60f;
		internal static bool building;
		internal static string currentScene = string.Empty;
		internal static Action<string> SceneBuilder;
		internal static int frameCount;
		internal static float time;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Queue<Action> posted = new Queue<Action>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static AsyncOperation pendingOperation;

		// As in Unity's player, an exception that ends a script's own thread is logged and the game
		// goes on.
		static Engine()
		{
			System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(delegate (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in thread " + System.Threading.Thread.CurrentThread.Name);
				return true;
			});
		}

		class Invocation { public MonoBehaviour owner; public string method; public float at; public float repeat; }
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public float resumeAt;
			public Coroutine handle;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static List<GameObject> Live()
		{
			return objects.FindAll(o => !o.destroyed);
		}

		// Runs a on the main thread at the start of the next frame; callable from any thread.
		internal static void Post(Action a) { lock (posted) posted.Enqueue(a); }

		internal static void SendToType(string typeName, string method, object arg)
		{
			Post(delegate ()
			{
				foreach (GameObject go in Live())
					if (go.activeInHierarchy)
						foreach (Component c in go.components.ToArray())
							if (c.GetType().Name == typeName) Send(c, method, arg);
			});
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			lock (methods)
			{
				if (methods.TryGetValue(key, out m)) return m;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) { m = mi; break; }
				methods[key] = m;
			}
			return m;
		}

		// Calls a message method by name (on each component when target is a GameObject), as
		// Unity's SendMessage does; an exception is logged and the frame goes on.
		internal static object Send(Object target, string method, params object[] args)
		{
			GameObject go = target as GameObject;
			if (go != null)
			{
				foreach (Component c in go.components.ToArray()) if (!c.destroyed) Send(c, method, args);
				return null;
			}
			MethodInfo m = Method(target.GetType(), method);
			if (m == null) return null;
			object[] pass = m.GetParameters().Length == 0 ? null : new object[] { args != null && args.Length > 0 ? args[0] : null };
			try
			{
				object result = m.Invoke(target, pass);
				if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + method + "\n" + e.InnerException.StackTrace);
			}
			return null;
		}

		internal static void Awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Send(mb, "Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (go.activeInHierarchy != active || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || go.activeInHierarchy != active) continue;
				if (active)
				{
					if (!mb.awoken) Awaken(mb);
					else if (mb.enabled) Send(mb, "OnEnable");
				}
				else
				{
					if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
					StopCoroutines(mb);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.selfActive) ActivationChanged(child.gameObject, active);
		}

		// ---- frames ----

		internal static void Step()
		{
			List<Action> run;
			lock (posted) { run = new List<Action>(posted); posted.Clear(); }
			foreach (Action a in run)
			{
				try { a(); }
				catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
			}
			frameCount++;
			time += FrameTime * Time.timeScale;
			objects.RemoveAll(o => o.destroyed);

			List<MonoBehaviour> behaviours = ActiveBehaviours();
			// Objects made later (a scene's children) start first, as a loaded scene does.
			for (int i = behaviours.Count - 1; i >= 0; i--)
				if (!behaviours[i].started && Runs(behaviours[i])) { behaviours[i].started = true; Send(behaviours[i], "Start"); }
			foreach (MonoBehaviour mb in behaviours)
				if (mb.started && Runs(mb)) Send(mb, "Update");
			RunInvokes();
			RunRoutines(false);
			foreach (MonoBehaviour mb in behaviours)
				if (mb.started && Runs(mb)) Send(mb, "LateUpdate");
			RunRoutines(true);
			DestroyPending();
			keysDown.Clear();
			if (pendingScene != null) LoadPending();
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> ActiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				if (!go.inactiveAsset && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > time || !invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat >= 0) i.at += Math.Max(i.repeat, FrameTime); else invokes.Remove(i);
				Send(i.owner, i.method);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body, handle = new Coroutine() };
			Advance(r);
			if (!r.handle.done) routines.Add(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines) if (r.owner == (object)owner) r.handle.done = true;
			routines.RemoveAll(r => r.owner == (object)owner);
		}

		static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) { r.handle.done = true; return; }
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine of " + r.owner.GetType().Name + "\n" + e.StackTrace);
				r.handle.done = true;
				return;
			}
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds) r.resumeAt = time + ((WaitForSeconds)r.wait).seconds;
			else if (r.wait is IEnumerator) r.wait = StartCoroutine(r.owner, (IEnumerator)r.wait);
		}

		static bool Ready(Routine r, bool endOfFrame)
		{
			object w = r.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return time >= r.resumeAt;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed) r.handle.done = true;
				if (r.handle.done || !Ready(r, endOfFrame)) continue;
				Advance(r);
			}
			routines.RemoveAll(r => r.handle.done);
		}

		// ---- destruction ----

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !obj.destroyed && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void DestroyPending()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c != null) { EndComponent(c); c.gameObject.components.Remove(c); }
				obj.destroyed = true;
				return;
			}
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && ((MonoBehaviour)c).enabled && active) Send(c, "OnDisable");
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Send(c, "OnDestroy");
				StopCoroutines(c as MonoBehaviour);
				CancelInvoke(c as MonoBehaviour, null);
				c.destroyed = true;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.destroyed = true;
		}

		static void EndComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
			if (mb.awoken) Send(mb, "OnDestroy");
			StopCoroutines(mb);
			CancelInvoke(mb, null);
		}

		// ---- scenes ----

		// A new start of the player: every object goes, kept ones too.
		internal static void Reset()
		{
			foreach (GameObject go in Live())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			toDestroy.Clear();
			lock (posted) posted.Clear();
			keysDown.Clear();
			pendingScene = null;
			time = 0;
			frameCount = 0;
			Time.timeScale = 1;
		}

		internal static AsyncOperation LoadLevel(string name)
		{
			pendingScene = name;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		static void LoadPending()
		{
			string name = pendingScene;
			AsyncOperation op = pendingOperation;
			pendingScene = null;
			foreach (GameObject go in Live())
				if (go.transform.parent == null && !go.keep && !go.inactiveAsset) DestroyNow(go);
			invokes.RemoveAll(i => i.owner.destroyed);
			Debug.Log("[scene] " + name);
			BuildScene(name);
			// The scene is built at the end of the same Step that follows LoadLevel, so the
			// operation is done by the next frame, while Unity's asynchronous loads can take
			// several frames.
			op.isDone = true;
		}

		internal static void BuildScene(string name)
		{
			currentScene = name;
			Application.loadedLevelName = name;
			int first = objects.Count;
			building = true;
			try
			{
				if (SceneBuilder != null) SceneBuilder(name);
				for (int i = first; i < objects.Count; i++)
					foreach (Component c in objects[i].components.ToArray()) Fill(c);
			}
			finally { building = false; }
			List<GameObject> built = objects.GetRange(first, objects.Count - first);
			foreach (GameObject go in built)
				if (go.activeInHierarchy && !go.destroyed)
					foreach (Component c in go.components.ToArray())
						if (go.activeInHierarchy) Awaken(c);
		}

		static bool IsGameScript(Type t) { return t.Assembly != typeof(Engine).Assembly; }

		// The scene file's part: every null public or [SerializeField] field of a game script, as
		// Unity's serializer leaves it.
		static void Fill(Component c)
		{
			if (!IsGameScript(c.GetType())) return;
			for (Type t = c.GetType(); t != null && IsGameScript(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f) || f.GetValue(c) != null) continue;
					object value = Default(f.FieldType, f.Name, c.gameObject);
					if (value != null) f.SetValue(c, value);
				}
		}

		internal static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (f.IsPublic) return !f.IsDefined(typeof(HideInInspector), true);
			return f.IsDefined(typeof(SerializeField), true);
		}

		static object Default(Type type, string fieldName, GameObject owner)
		{
			if (type == typeof(string)) return string.Empty;
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			// An unassigned GameObject, Transform or component reference gets a child object named
			// after the field, or for a game script type the first such component already in the
			// scene; Unity's serializer leaves such references null.
			if (type == typeof(GameObject)) return Child(fieldName, owner);
			if (type == typeof(Transform)) return Child(fieldName, owner).transform;
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (IsGameScript(type))
					foreach (GameObject go in objects)
						if (go.scene == currentScene && !go.destroyed && go.GetComponent(type) != null) return go.GetComponent(type);
				GameObject child = Child(fieldName, owner);
				Component made = child.GetComponent(type) ?? child.AddComponent(type);
				Fill(made);
				return made;
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
			{
				// A missing asset such as a texture or clip becomes a new blank one named after
				// the field, where Unity would leave the field null.
				Object asset = (Object)Activator.CreateInstance(type);
				asset.name = fieldName;
				return asset;
			}
			// Other types, plain serializable classes among them, stay null here, whereas Unity's
			// serializer makes an instance for a [Serializable] class field.
			return null;
		}

		// The host may have made the child already, to put a game script on it.
		static GameObject Child(string name, GameObject owner)
		{
			Transform made = owner.transform.Find(name);
			if (made != null) return made.gameObject;
			GameObject go = new GameObject(name);
			go.transform.parent = owner.transform;
			return go;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null)
			{
				// Cloning an asset gives a fresh instance with default state and only the name
				// copied, while Unity's Instantiate copies the asset's data.
				Object copy = (Object)Activator.CreateInstance(original.GetType());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			if (clone.activeInHierarchy)
				foreach (Transform t in clone.GetComponentsInChildren<Transform>(true))
					foreach (Component c in t.gameObject.components.ToArray())
						if (t.gameObject.activeInHierarchy) Awaken(c);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.selfActive = source.selfActive;
			go.tag = source.tag;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToArray())
				if (!child.destroyed) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Game scripts keep their serialized fields; the stand-in's own components keep all state.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool game = IsGameScript(from.GetType());
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(MonoBehaviour)) continue;
					if (game && IsGameScript(t) && !Serialized(f)) continue;
					if (f.IsInitOnly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in list) copy.Add(Remap(e, map));
				return copy;
			}
			return value;
		}

		// ---- lookups ----

		internal static GameObject Find(string name)
		{
			List<GameObject> live = Live();
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				foreach (GameObject go in live)
					if (go.transform.parent == null && go.activeInHierarchy && go.name == path.Substring(0, slash))
					{
						Transform t = go.transform.Find(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in live)
				if (go.name == name && go.activeInHierarchy && !go.inactiveAsset) return go;
			return null;
		}
	}
}
