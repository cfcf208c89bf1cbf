/*
 * On start, fixes the orthographic camera's half-height at 568, publishes it in the static
 * CameraHeight for other scripts, and scales the background by screen aspect.
 */
using UnityEngine;

public class BackgroundHeightAdaption : MonoBehaviour {

    public static float CameraHeight = 480 ;

    public GameObject backgroundGameObject;
    public Camera camera;
	// Use this for initialization
	void Start () {

        //背景的放大
        float scale = 1;
        float aspect = (float)Screen.width / (float)Screen.height;


        camera.orthographicSize = 568;
        scale = 1.775f * aspect;

        CameraHeight = camera.orthographicSize;
        backgroundGameObject.transform.localScale = new Vector3(scale, scale, 1);
        
	}
}
