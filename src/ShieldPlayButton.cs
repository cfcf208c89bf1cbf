using UnityEngine;

public class ShieldPlayButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OpenButton() {
		gameObject.SetActive (true);
	}

	public void CloseButton() {
		gameObject.SetActive (false);
	}
}
