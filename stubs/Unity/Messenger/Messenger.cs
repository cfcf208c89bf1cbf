// Stand-in for the Unity wiki's Messenger: listeners kept per event name; a broadcast calls them (none: nothing happens).
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);

public static class Messenger
{
	static readonly Dictionary<string, Callback> table = new Dictionary<string, Callback>();

	public static void AddListener(string eventType, Callback handler)
	{
		Callback d;
		table.TryGetValue(eventType, out d);
		table[eventType] = d + handler;
	}

	public static void RemoveListener(string eventType, Callback handler)
	{
		Callback d;
		if (table.TryGetValue(eventType, out d)) table[eventType] = d - handler;
	}

	public static void Broadcast(string eventType)
	{
		Callback d;
		if (!table.TryGetValue(eventType, out d) || d == null) return;
		foreach (Callback c in MessengerListeners.Live(d)) c();
	}
}

public static class Messenger<T>
{
	static readonly Dictionary<string, Callback<T>> table = new Dictionary<string, Callback<T>>();

	public static void AddListener(string eventType, Callback<T> handler)
	{
		Callback<T> d;
		table.TryGetValue(eventType, out d);
		table[eventType] = d + handler;
	}

	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		Callback<T> d;
		if (table.TryGetValue(eventType, out d)) table[eventType] = d - handler;
	}

	public static void Broadcast(string eventType, T arg1)
	{
		Callback<T> d;
		if (!table.TryGetValue(eventType, out d) || d == null) return;
		foreach (Callback<T> c in MessengerListeners.Live(d)) c(arg1);
	}
}

static class MessengerListeners
{
	// The Messenger forgets the listeners of a scene when it unloads: a listener on a destroyed object is skipped.
	internal static IEnumerable<D> Live<D>(D d) where D : Delegate
	{
		foreach (Delegate c in d.GetInvocationList())
		{
			UnityEngine.Object owner = c.Target as UnityEngine.Object;
			if ((object)owner == null || owner) yield return (D)c;
		}
	}
}
