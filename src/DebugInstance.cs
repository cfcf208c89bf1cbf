/*
 * A singleton component that survives scene loads and, once started, draws a zero-size GUI button
 * at a negative position every GUI pass.
 */
using UnityEngine;

public class DebugInstance : Singleton<DebugInstance>
{
    #region Singleton Override

    /// <summary>
    /// Hides the base Instance to read and write mInstance directly.
    /// </summary>
    public new static DebugInstance Instance
    {
        get
        {
            return mInstance;
        }
        set { mInstance = value; }
    }

    #endregion

	bool isDebug = false;
	
	// Use this for initialization
    void Start()
	{
		
		DontDestroyOnLoad(this);

        isDebug = true;

		
	}
	
	void OnGUI()
	{
		if (isDebug)
		{
			GUI.Button(new Rect(-100, -10, 0, 0), string.Empty);	
		}
	}
}
