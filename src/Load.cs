/*
 * A full-screen loading overlay whose mask collider covers the screen. Open shows a spinner that
 * Update turns 30 degrees every fifth frame and closes 15 seconds after the latest open. Open(int)
 * shows the mask first and switches to the spinner after the delay, unless Close ran in between;
 * Show reports that pending state.
 */
using UnityEngine;
using System;

public class Load : MonoBehaviour {
	public UISprite rollSprite;
	public BoxCollider maskCollider;
	private bool show;
    public UISprite background;
	DateTime startTime;
	bool isCalled;
	
	// Use this for initialization
	void Start () {
		maskCollider.size = new Vector3(Screen.width, Screen.height, -50);
		// Only Open() sets isCalled; if it ran before Start the overlay stays, otherwise Start
		// hides it.
		if (!isCalled) {
			gameObject.SetActive(false);
		}
	}
	int count;
	void Update () {
		count++;
		if (count % 5 == 0) {
			Quaternion q = rollSprite.transform.localRotation;
			Vector3 v = rollSprite.transform.localEulerAngles;
			rollSprite.transform.localEulerAngles = new Vector3(v.x, v.y, v.z - 30);
			count = 0;
			if ((DateTime.Now - startTime).TotalSeconds >= 15) {
				Close ();
			}
		}
	}
	public void Open() {
		isCalled = true;
		startTime = DateTime.Now;
		gameObject.SetActive (true);
		maskCollider.gameObject.SetActive(true);
		rollSprite.gameObject.SetActive(true);
        background.spriteName = "alpha"; 
	}
	public void Open(int second) {
		show = true;
		startTime = DateTime.Now;
		gameObject.SetActive(true);
		maskCollider.gameObject.SetActive(true);
		rollSprite.gameObject.SetActive(false);
        background.spriteName = "sheer";
		// A delay of zero or less shows the spinner at once.
		if (second > 0) {
			Invoke("OpenShow", second);
		} else {
			OpenShow();
		}
	}
	public void Close () {
		gameObject.SetActive(false);
		maskCollider.gameObject.SetActive(false);
		rollSprite.gameObject.SetActive(false);
		show = false;
	}
	public void OpenShow () {
		if (show) {
			Open();
		}
	}
	public bool Show {
		get {
			return show;
		}
	}
}
