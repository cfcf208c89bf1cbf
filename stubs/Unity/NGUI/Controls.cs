// Stand-in for NGUI's controls and helpers (UIProgressBar, UISlider, UIScrollBar, UIButton, UIInput, UITextList, NGUITools).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
	// The share of the content that the view shows: 1 while everything fits.
	public float barSize { get; internal set; } = 1f;
}

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
}

public class UIButton : UIButtonColor
{
}

public class UIInput : MonoBehaviour
{
	UILabel mLabel;

	// The label that shows (and holds) the typed text; the child label, or a new one.
	public UILabel label
	{
		get
		{
			UILabel[] found = gameObject.GetComponentsInChildren<UILabel>(true);
			if (mLabel == null && found.Length > 0) mLabel = found[0];
			if (mLabel == null)
			{
				GameObject child = new GameObject("Label");
				child.transform.parent = transform;
				mLabel = child.AddComponent<UILabel>();
			}
			return mLabel;
		}
	}
}

public class UITextList : MonoBehaviour
{
	internal readonly List<string> lines = new List<string>();

	public void Add(string text) { lines.Add(text); }

	public void Clear() { lines.Clear(); }
}

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go != null) go.SetActive(state);
	}
}
