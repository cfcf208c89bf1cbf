/*
 * Scales the UI root to fit the screen, with an orthographic size of half the screen height so
 * that one unit equals one pixel.
 */
using UnityEngine;

public class UISelfAdaption : MonoBehaviour {
	public GameObject cameraObject;
	public GameObject scaleObject;
	public UIPanel panel;
	public int height;
	public int width;
	private float screenRatio;

	// Use this for initialization
	void Awake () {
		screenRatio = (float)Screen.height / (float)Screen.width;
		Camera camera = cameraObject.GetComponent<Camera>();  
		camera.orthographicSize = Screen.height/2f;
		float designRatio = (float)height/(float)width;
		float scale = 1f;
		// Screens taller than 3:2 are fitted by width, so a 720×1600 screen with a width of 640
		// gives a scale of 1.125; other screens are fitted by height.
		if(screenRatio > 1.5f){
			scale = (float)Screen.width/(float)width;
		}else{
			scale = (float)Screen.height/(float)height;
		}
		scaleObject.transform.localScale = new Vector3(scale,scale,scale);
	}
	
	void Start () {
	 
	}

	void Update () {

	}

}
