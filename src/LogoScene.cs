using UnityEngine;

public class LogoScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("LoadScene",0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	}
	void LoadScene(){
		Application.LoadLevel("LoginScene") ;
	}
}
