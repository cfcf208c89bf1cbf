// Stand-in for NGUI's layout parts (UIPanel, UIScrollView, UIDragScrollView, UIGrid, UICenterOnChild, UIAnchor, UIRoot, UICamera).
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;
	public bool cullWhileDragging = true;
	Vector4 mClipRegion = Vector4.zero;
	Vector2 mClipOffset = Vector2.zero;

	public Vector4 baseClipRegion { get { return mClipRegion; } }
	public Vector4 clipRange { get { return mClipRegion; } set { mClipRegion = value; } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset.x == value.x && mClipOffset.y == value.y) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	// A widget is visible when it is active and its position lies inside the clip region (or nothing is clipped).
	public bool IsVisible(UIWidget w)
	{
		if (w == null || !w.gameObject.activeInHierarchy) return false;
		if (mClipRegion.z <= 0f || mClipRegion.w <= 0f) return true;
		Vector3 d = w.transform.position - transform.position;
		return Mathf.Abs(d.x - mClipRegion.x - mClipOffset.x) <= mClipRegion.z * 0.5f
			&& Mathf.Abs(d.y - mClipRegion.y - mClipOffset.y) <= mClipRegion.w * 0.5f;
	}

	public void Refresh() { }
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;
	internal Vector2 dragAmount = Vector2.zero;

	public bool isDragging { get; internal set; }

	public UIPanel panel
	{
		get
		{
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p : gameObject.AddComponent<UIPanel>();
		}
	}

	public void SetDragAmount(float x, float y, bool updateScrollbars) { dragAmount = new Vector2(x, y); }

	public void ResetPosition() { SetDragAmount(0f, 0f, false); }
}

public class UIDragScrollView : MonoBehaviour
{
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	internal bool horizontal;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// Places the active children one cell apart, in a column (or a row), in their order.
	public void Reposition()
	{
		int i = 0;
		for (int c = 0; c < transform.childCount; c++)
		{
			Transform t = transform.GetChild(c);
			if (!t.gameObject.activeSelf) continue;
			Vector3 p = t.localPosition;
			t.localPosition = horizontal ? new Vector3(i * cellWidth, 0f, p.z) : new Vector3(0f, -i * cellHeight, p.z);
			i++;
		}
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; private set; }

	// Picks the active child nearest to the centre of the clip region of the panel above.
	public void Recenter()
	{
		Vector3 centre = transform.position;
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIPanel p = t.GetComponent<UIPanel>();
			if (p == null) continue;
			centre = p.transform.position + new Vector3(p.clipRange.x + p.clipOffset.x, p.clipRange.y + p.clipOffset.y, 0f);
			break;
		}
		float best = float.MaxValue;
		centeredObject = null;
		for (int c = 0; c < transform.childCount; c++)
		{
			Transform t = transform.GetChild(c);
			if (!t.gameObject.activeSelf) continue;
			Vector3 d = t.position - centre;
			float dist = d.x * d.x + d.y * d.y;
			if (dist < best) { best = dist; centeredObject = t.gameObject; }
		}
	}
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { Center, Top, Bottom }

	public GameObject container;
	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize }

	public Scaling scalingStyle = Scaling.PixelPerfect;
	// The game's scenes fix the height at 960 (see PanelAdaptionScript).
	public int manualHeight = 960;
}

public class UICamera : MonoBehaviour
{
	internal static GameObject pressed;

	public static bool IsPressed(GameObject go) { return go != null && go == pressed; }
}
