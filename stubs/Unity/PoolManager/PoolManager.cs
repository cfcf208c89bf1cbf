// Stand-in for PoolManager (Path-o-logical Games): named pools, made on first use, that clone or reuse instances and send OnSpawned/OnDespawned.
using System.Collections.Generic;
using UnityEngine;

// The game's one `using PathologicalGames;` needs the namespace to hold a type to exist in the assembly.
namespace PathologicalGames { static class Namespace { } }

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	// A pool dies with its scene; asking for it again makes a new one.
	public SpawnPool this[string key]
	{
		get
		{
			SpawnPool pool;
			if (!pools.TryGetValue(key, out pool) || pool == null)
			{
				pool = new GameObject(key).AddComponent<SpawnPool>();
				pools[key] = pool;
			}
			return pool;
		}
	}
}

public class SpawnPool : MonoBehaviour
{
	readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
	readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
	readonly HashSet<Transform> spawned = new HashSet<Transform>();

	public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation); }

	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
	{
		List<Transform> free;
		if (!despawned.TryGetValue(prefab, out free)) despawned[prefab] = free = new List<Transform>();
		free.RemoveAll(t => t == null);
		Transform inst;
		if (free.Count > 0)
		{
			inst = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		}
		else
		{
			inst = ((GameObject)Instantiate(prefab.gameObject)).transform;
			inst.name = prefab.name + (prefabOf.Count + 1).ToString("000");
			prefabOf[inst] = prefab;
		}
		inst.parent = transform;
		inst.position = pos;
		inst.rotation = rot;
		spawned.Add(inst);
		inst.gameObject.SetActive(true);
		Broadcast(inst, "OnSpawned");
		return inst;
	}

	public void Despawn(Transform instance)
	{
		if (!spawned.Remove(instance)) return;
		Broadcast(instance, "OnDespawned");
		instance.gameObject.SetActive(false);
		instance.parent = transform;
		despawned[prefabOf[instance]].Add(instance);
	}

	public bool IsSpawned(Transform instance) { return spawned.Contains(instance); }

	static void Broadcast(Transform t, string message)
	{
		foreach (MonoBehaviour mb in t.gameObject.GetComponentsInChildren<MonoBehaviour>()) Engine.Send(mb, message);
	}
}
