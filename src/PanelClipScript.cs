using UnityEngine;

public class PanelClipScript : MonoBehaviour {
	//高宽适配方案之将宽度捏都空间固定下来
	//步骤如下
	// 1.设置UIRoot中最基本的最小高度为960，将UIRoot下尺寸属性关闭，即关闭掉Automatic Height或者让Automatic Height等于960
	// 2.调整UIRoot相机的Orthographic size为 显示区域的高度的一半，即480
	// 3.将Scene下所有的UIPanel分类，对于底下的一些需要对齐的panel，如需左对齐，则将其pos为（-320，40，0）即可，如需上对齐则将其pos设置为（0，480，0）即可
	// 4.对于需要裁剪的panel，我们将其根据当前屏幕所显示的具体高宽/640(这是本人所做游戏默认的宽度,以后也可以进行调整)得到的高宽比，来设置其Clip Range中z和w,得到相同的比例。
	public UIPanel panel;
	public int width = 640;
	public int height = 960;
	void Awake () {
		if (panel != null)
        {
            Vector4 temp = panel.clipRange;
            Vector3 localScale = PanelAdaptionScript.GetLocalScale();
            panel.clipRange = new Vector4(temp.x, temp.y, (int)(width / localScale.x), (int)(height / localScale.y));
            width = (int)panel.clipRange.z;
            height = (int)panel.clipRange.w;
        }
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
