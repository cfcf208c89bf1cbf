/*
 * On screens taller than 3:2, grows the middle of a portrait NGUI layout by the measured distance
 * between a top and a bottom anchor. Start calls AdaptToScreenHeight, which gets that distance
 * from GetAnchorPosition, turns it into a growth factor and applies it to the background, the main
 * panel clip and the scrollable panel. The scrollable panel's final position and clip are then
 * stored for the read-only properties, and isStarted marks that they are ready.
 */
using UnityEngine;

public class CenterScaleAdaption : MonoBehaviour {
    public int height = 960;
    public int width = 640;
	public UISprite background;//背景默认的图片，上下可以适配
    public UIPanel panel;//默认的
	public UIPanel dragPanel;//中间部分可能需要滚动的背景
	public UISprite foreground;//前景默认的图片，上下可以适配
    public Vector3 dragPanelInitPosition;
    public Vector3 DragPanelInitPosition{
        get{ return dragPanelInitPosition; }
    }

    public Vector4 dragPanelInitClipRange;
    public Vector4 DragPanelInitClipRange{
        get { return dragPanelInitClipRange;}
    }

	public UIScrollView draggablePanel;//滚动面板
    public UIAnchor topAnchor;
    public UIAnchor bottomAnchor;

	public float backgroundScale;//背景缩放值
	public float bottomScale;//底下缩放值
    public bool isStarted;
	void Start(){
		AdaptToScreenHeight();
        isStarted = true;
	}
    float GetDelta(){
        Debug.Log(GetAnchorPosition(topAnchor) + " " + GetAnchorPosition(bottomAnchor));
        // The growth factor is the anchor span divided by 715, minus one; a span of 960 gives 960
        // / 715 - 1, about 0.343.
        return (GetAnchorPosition(topAnchor).y - GetAnchorPosition(bottomAnchor).y) / 715 - 1;
    }
    //高宽适配方案之关于中部上下无限挤压的场景
    void AdaptToScreenHeight () {
        float ratio = (float)Screen.height/(float)Screen.width;
        float diff = ratio - 1.5f;
        float delta = 0;
        // Only ratios at least 0.01 above 1.5 are adapted, e.g. 1920/1080 ≈ 1.78; at 960/640 = 1.5
        // nothing changes.
        if (diff>=0.01f)
        {
			delta = GetDelta();
            if(background!=null){
                background.height = (int)(background.height * (1 + delta));
            }

            Vector4 panelClipRange = panel.clipRange;
            panel.clipRange = new Vector4(panelClipRange.x, panelClipRange.y,
                panelClipRange.z, panelClipRange.w*(1+delta));
            Vector4 dragPanelClipRange = dragPanel.clipRange;
            // The drag clip grows by the main panel's added height less 20. Its center moves down
            // by half that growth while the transform below moves up by the same half.
            dragPanel.clipRange = new Vector4(dragPanelClipRange.x, dragPanelClipRange.y - panelClipRange.w * delta / 2,
            dragPanelClipRange.z, dragPanelClipRange.w + panelClipRange.w * delta - 20);
			Debug.Log (dragPanel.clipRange);

            Vector3 dragPanelLoaclPosition = dragPanel.transform.localPosition;
            dragPanel.transform.localPosition = new Vector3(dragPanelLoaclPosition.x, dragPanelLoaclPosition.y + panelClipRange.w * delta/2, dragPanelLoaclPosition.z);

            backgroundScale = 1 + delta;
            // With an old drag height of 400, a main height of 960 and delta 0.343, this is (400 +
            // 329.3) / 400 ≈ 1.82.
            bottomScale = (dragPanel.clipRange.w+20)/dragPanelClipRange.w;
        }
        // These are recorded whether or not the screen was adapted, so the properties hold
        // whatever state Start left.
        dragPanelInitPosition = dragPanel.transform.localPosition;
        dragPanelInitClipRange = dragPanel.clipRange;
    }

    Vector3 GetAnchorPosition(UIAnchor anchor)
    {
        Rect rect;
        rect = new Rect();
        UIPanel myPanel = anchor.container.GetComponent<UIPanel>();
        Vector4 cr = myPanel.clipRange;
        rect.x = cr.x - cr.z * 0.5f;
        rect.y = cr.y - cr.w * 0.5f;
        rect.width = cr.z;
        rect.height = cr.w;

        float x = (rect.xMin + rect.xMax) * 0.5f;
        float y = (rect.yMin + rect.yMax) * 0.5f;
        Vector3 v = new Vector3(x, y, 0);

        // Top and Bottom use the middle of that edge and other sides use the center; a clip of (0,
        // 0, 640, 960) gives y 480 for Top.
        if (anchor.side == UIAnchor.Side.Top) {
            v.x = x;
            v.y = rect.yMax;
        } else if (anchor.side == UIAnchor.Side.Bottom) {
            v.x = x;
            v.y = rect.yMin;
        }

        float height = rect.height;
        float width = rect.width;

        v.x += anchor.relativeOffset.x * width;
        v.y += anchor.relativeOffset.y * height;
        v.x = Mathf.Round(v.x);
        v.y = Mathf.Round(v.y);
        v.x += anchor.pixelOffset.x;
        v.y += anchor.pixelOffset.y;
        v.z = anchor.transform.localPosition.z;            
  

        return v;
    }
}
