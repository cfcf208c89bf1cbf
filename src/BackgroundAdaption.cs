using UnityEngine;

public class BackgroundAdaption : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        Vector3 tempSacle = PanelAdaptionScript.GetLocalScale();
        widget.width = (int)(widget.width / tempSacle.x);
        widget.height = (int)(widget.height / tempSacle.y);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
