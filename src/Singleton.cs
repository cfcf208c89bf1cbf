using UnityEngine;

/// <summary>
/// Base of a manager that lives on across scene loads. mInstance is set when the component is
/// created, so it is there before any Awake runs.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T mInstance;

	public Singleton()
	{
		mInstance = this as T;
	}

	private void OnEnable()
	{
		DontDestroyOnLoad(gameObject);
	}
}
