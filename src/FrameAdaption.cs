/*
 * Runs every frame: it matches this object's scale to the shared panel scale and, on screens
 * taller than about 1.5:1, stretches the background and bottom parts vertically. Once the linked
 * CenterScaleAdaption reports it has started, its backgroundScale is used as the y scale directly.
 * Before that, a stretch factor is worked out from where the top and bottom anchors would sit
 * inside their panel's clip rectangle, measured against a 760-unit height.
 */
using UnityEngine;

public class FrameAdaption : MonoBehaviour {

    public GameObject background;

    public GameObject bottom;

    public CenterScaleAdaption scaleAdaption;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        transform.localScale = PanelAdaptionScript.GetLocalScale();
        float ratio = (float)Screen.height / Screen.width;
        if( ratio- 1.5f >= 0.01f)
        { 
            Vector3 tempScale = background.transform.localScale;
            Vector3 tempScale2 = bottom.transform.localScale;
            if (scaleAdaption.isStarted == true)
            {
                background.transform.localScale = new Vector3(tempScale.x,scaleAdaption.backgroundScale,tempScale.z);
                bottom.transform.localScale = background.transform.localScale;
            }else
            {
                // Example: anchors at y 440 and -400 span 840, giving 840 / 760 - 1, about 0.105,
                // so the y scale is multiplied by about 1.105.
                float delta = GetDelta(scaleAdaption.topAnchor, scaleAdaption.bottomAnchor, 760);
                Debug.Log("delta: " + delta);
                background.transform.localScale = new Vector3(tempScale.x, tempScale.y*(1 + delta), tempScale.z);
                bottom.transform.localScale = background.transform.localScale;
            }
            
        }
	}

    private float GetDelta(UIAnchor topAnchor, UIAnchor bottomAnchor, int height)
    {
        Debug.Log("topAnchor: " + GetAnchorPosition(topAnchor).y);
        Debug.Log("bottomAnchor: " + GetAnchorPosition(bottomAnchor).y);
        // Fractional excess of the anchor span over the given height: zero when they match,
        // negative when the span is shorter.
        return (GetAnchorPosition(topAnchor).y - GetAnchorPosition(bottomAnchor).y )/ (float)height - 1;
    }

    /// <summary>
    /// Rebuilds an anchor's target position from its container panel's clip range, where x and y
    /// are the centre and z and w the size. Only the Top and Bottom sides move y to an edge; any
    /// other side stays at the centre.
    /// </summary>
    private Vector3 GetAnchorPosition(UIAnchor anchor)
    {
        Rect rect = new Rect();
        UIPanel container = anchor.container.GetComponent<UIPanel>();
        Vector4 clipRange = container.clipRange;
        rect.x = clipRange.x - clipRange.z * 0.5f;
        rect.y = clipRange.y - clipRange.w * 0.5f;
        rect.width = clipRange.z;
        rect.height = clipRange.w;

        float centerX = (rect.xMin + rect.xMax) * 0.5f;
        float centerY = (rect.yMin + rect.yMax) * 0.5f;

        Vector3 pos = new Vector3(centerX, centerY, 0f);
        if (anchor.side == UIAnchor.Side.Top)
        {
            pos.x = centerX;
            pos.y = rect.yMax;
        }
        else if (anchor.side == UIAnchor.Side.Bottom)
        {
            pos.x = centerX;
            pos.y = rect.yMin;
        }

        float width = rect.width;
        float height = rect.height;
        pos.x += anchor.relativeOffset.x * width;
        pos.y += anchor.relativeOffset.y * height;

        // The relative offset is rounded to whole units before the pixel offset is added.
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        pos.x += anchor.pixelOffset.x;
        pos.y += anchor.pixelOffset.y;


        // Depth is kept from the anchor's own transform.
        pos.z = anchor.transform.localPosition.z;
        return pos;
    }


}
