/*
 * Fits a layout of width by height design pixels to the device screen once at start. It compares
 * the two aspect ratios and scales scaleObject by whichever axis makes the layout cover the
 * screen. It sets the camera to orthographic with one world unit per screen pixel and, when given,
 * switches the UI root to fixed-size scaling. It also nests two plain data classes that hold level
 * scores by chapter.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenAdaption : MonoBehaviour
{
	public GameObject cameraObject;
	public GameObject uiRootObject;
	public GameObject scaleObject;

	public int height;
	public int width;

	private float screenRatio;

	void Start ()
	{
		screenRatio = ((float)Screen.width) / ((float)Screen.height);
		Camera camera = cameraObject.GetComponent<Camera> ();
		float gameRatio = ((float)width) / ((float)height);//ui布局比例
		float gameScale = 1;
		// Screen 2000x1000 (ratio 2) with a 1000x1000 design (ratio 1) takes the first branch, so
		// the scale is 2. Height then overflows to 2000, so the layout covers the screen and crops
		// the longer axis rather than letterboxing.
		if (screenRatio > gameRatio) {

			gameScale = ((float)Screen.width) / ((float)width);

		} else {

			gameScale = ((float)Screen.height) / ((float)height);
		}
		camera.orthographic = true;
		// Half the pixel height, in integer division, makes one world unit match one screen pixel,
		// which the pixel-based scale above relies on.
		camera.orthographicSize = Screen.height / 2;
		scaleObject.transform.localScale = new Vector3 (gameScale, gameScale, 1);

		// uiRootObject is optional, but cameraObject and scaleObject must be set or Start throws.
		if (uiRootObject != null) {

			UIRoot uiRoot = uiRootObject.GetComponent<UIRoot> ();
			uiRoot.scalingStyle = UIRoot.Scaling.FixedSize;
		}


	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public class Players
	{
		/// <summary>
		/// Two levels of int keys lead to a LevelScore; this class only stores the map.
		/// </summary>
		private Dictionary<int, Dictionary<int, LevelScore>> chapters = new Dictionary<int, Dictionary<int, LevelScore>>();
		
		public Dictionary<int, Dictionary<int, LevelScore>> Chapters {
			get {return this.chapters;}
			set {chapters = value;}
		}
	}
	public class LevelScore{
		private int id;
		private int score;
		private int star;
		
		public int Id {
			get {return this.id;}
			set {id = value;}
		}
		public int Score {
			get {return this.score;}
			set {score = value;}
		}
		public int Star {
			get {return this.star;}
			set {star = value;}
		}
	}

}
