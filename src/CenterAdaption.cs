/*
 * On start, when the screen is more than about 1.5 times taller than wide, moves this object down
 * by half the amount the panel's clip height exceeds the design height.
 */
using UnityEngine;

public class CenterAdaption : MonoBehaviour {

    public UIPanel panel;
    public int height = 960;
    public int width = 640;
	// Use this for initialization
	void Start () {
	    float scale = (float)Screen.height/Screen.width;
        if (scale - 1.5f >= 0.01f)    //如果是水平方向压缩再计算垂直偏移
	    {

	        float deltaScale = (scale - (float)height/width)/2;
	        Vector3 tempPos = transform.localPosition;
            transform.localPosition = new Vector3(tempPos.x, tempPos.y - (panel.clipRange.w - height)/2, tempPos.z);
            Debug.Log((panel.clipRange.w - height)/2);
	    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
