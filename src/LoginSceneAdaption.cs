using UnityEngine;

public class LoginSceneAdaption : MonoBehaviour {

	public UISprite background;
	public new Camera camera;

	// Use this for initialization
	void Start () {
		Debug.Log("LoginSceneAdaption start");
		float scale = (float)Screen.height/960f;
		if(scale > 1.0f){
			background.height = (int)(background.height*scale);
			background.width = (int)(background.width*scale);
			camera.orthographicSize = Screen.height/2;
		}
		Debug.Log("LoginSceneAdaption end");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
