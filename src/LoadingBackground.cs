using UnityEngine;

public class LoadingBackground : MonoBehaviour {

	public Camera camera;
	// Use this for initialization
	void Start () {
		camera.orthographicSize=Screen.height/2;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
