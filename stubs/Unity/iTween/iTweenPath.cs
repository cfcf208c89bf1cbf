// Stand-in for iTweenPath (iTween's path component, in the game's copy with ClearPath): named node lists kept in a registry.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	static readonly List<iTweenPath> paths = new List<iTweenPath>();

	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable()
	{
		if (!paths.Contains(this)) paths.Add(this);
	}

	// The nodes of the last registered path of that name, or null.
	public static Vector3[] GetPath(string requestedName)
	{
		for (int i = paths.Count - 1; i >= 0; i--)
			if (paths[i] != null && paths[i].pathName == requestedName) return paths[i].nodes.ToArray();
		return null;
	}

	public static void ClearPath() { paths.Clear(); }
}
