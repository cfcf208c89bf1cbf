// Stand-in for iTween: tweens are components on the target that move, scale or count over time and then send their callbacks by message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutBounce }

	enum Kind { MoveTo, MoveFrom, ScaleTo, ValueTo }

	static readonly List<iTween> running = new List<iTween>();

	Kind kind;
	Hashtable args;
	string tweenName;
	EaseType ease;
	float duration, delay, elapsed;
	bool realTime, local, begun, done;
	Vector3 from, to;
	Vector3[] path;
	float fromValue, toValue;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveFrom); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ValueTo); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in running.ToArray()) if (t.gameObject == target) t.End();
	}

	public static void StopByName(string name)
	{
		foreach (iTween t in running.ToArray()) if (t.tweenName == name) t.End();
	}

	// A new tween replaces a running one of the same kind on the same object.
	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		running.RemoveAll(t => t == null);
		foreach (iTween t in running.ToArray()) if (t.gameObject == target && t.kind == kind) t.End();
		iTween tween = target.AddComponent<iTween>();
		tween.Init(kind, new Hashtable(args, StringComparer.OrdinalIgnoreCase));
		running.Add(tween);
	}

	void Init(Kind kind, Hashtable args)
	{
		this.kind = kind;
		this.args = args;
		tweenName = args["name"] as string;
		duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		local = args.Contains("islocal") && (bool)args["islocal"];
		object e = args["easetype"];
		// With no easetype the tween is linear here, unlike iTween, whose default is easeOutExpo,
		// and only two ease types exist in this stub.
		ease = e is EaseType ? (EaseType)e : e is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)e) : EaseType.linear;
		if (kind == Kind.MoveFrom)
		{
			to = Position;
			from = (Vector3)args["position"];
			Position = from;
		}
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	// Takes the start values when the delay is over, as iTween does.
	void Begin()
	{
		begun = true;
		float distance = 0f;
		if (kind == Kind.MoveTo)
		{
			path = args["path"] as Vector3[];
			from = Position;
			to = path != null ? path[path.Length - 1] : (Vector3)args["position"];
			distance = path != null ? PathLength(path) : Mathf.Sqrt((to - from).sqrMagnitude);
		}
		else if (kind == Kind.ScaleTo)
		{
			from = transform.localScale;
			to = (Vector3)args["scale"];
		}
		else if (kind == Kind.ValueTo)
		{
			fromValue = Convert.ToSingle(args["from"]);
			toValue = Convert.ToSingle(args["to"]);
		}
		if (args.Contains("speed")) duration = distance / Convert.ToSingle(args["speed"]);
	}

	void Update()
	{
		if (done) return;
		float dt = realTime ? Engine.FrameTime : Time.deltaTime;
		if (delay > 0f) { delay -= dt; return; }
		if (!begun) Begin();
		elapsed += dt;
		float p = duration > 0f ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
		float e = Ease(p);
		if (kind == Kind.ValueTo) Send("onupdate", fromValue + (toValue - fromValue) * e);
		else if (kind == Kind.ScaleTo) transform.localScale = from + (to - from) * e;
		else Position = path != null ? PointOnPath(path, e) : from + (to - from) * e;
		if (p < 1f) return;
		End();
		// Only the onupdate and oncomplete callbacks are sent, and iTween's onstart callback is
		// ignored here.
		Send("oncomplete", null);
	}

	void End()
	{
		done = true;
		running.Remove(this);
		Destroy(this);
	}

	// Sends the named callback to the "<key>target" object, or to the tweened object.
	void Send(string key, object value)
	{
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = args[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		if (value == null) Engine.Send(target, method);
		else Engine.Send(target, method, value);
	}

	float Ease(float t)
	{
		if (ease == EaseType.linear) return t;
		return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) * 0.5f : (1f + BounceOut(2f * t - 1f)) * 0.5f;
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	// A point of the Catmull-Rom curve through the nodes (ends extended by mirroring), at a share of the way.
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		int n = path.Length;
		if (n < 2) return path[0];
		float s = percent * (n - 1);
		int i = Math.Max(0, Math.Min((int)Math.Floor(s), n - 2));
		float u = s - i;
		Vector3 a = Control(path, i), b = Control(path, i + 1), c = Control(path, i + 2), d = Control(path, i + 3);
		return 0.5f * ((b * 3f - a - c * 3f + d) * (u * u * u) + (a * 2f - b * 5f + c * 4f - d) * (u * u) + (c - a) * u + b * 2f);
	}

	static Vector3 Control(Vector3[] path, int k)
	{
		int n = path.Length;
		if (k == 0) return path[0] * 2f - path[1];
		if (k == n + 1) return path[n - 1] * 2f - path[n - 2];
		return path[k - 1];
	}

	// The length of that curve, summed over short straight steps.
	public static float PathLength(Vector3[] path)
	{
		int steps = path.Length * 20;
		float length = 0f;
		Vector3 last = PointOnPath(path, 0f);
		for (int i = 1; i <= steps; i++)
		{
			Vector3 p = PointOnPath(path, (float)i / steps);
			length += Mathf.Sqrt((p - last).sqrMagnitude);
			last = p;
		}
		return length;
	}
}
