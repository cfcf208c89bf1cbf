using UnityEngine;

/// <summary>
/// Base of a manager that belongs to one scene and dies with it. mInstance is set when the
/// component is created, so it is there before any Awake runs.
/// </summary>
public class SingletonDestroyable<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T mInstance;

	public SingletonDestroyable()
	{
		mInstance = this as T;
	}
}
