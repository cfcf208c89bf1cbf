using UnityEngine;

public class LoginButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayWithQQFriend () {
		LevelMgr.Instance.LoadLevelByLoading("MainScene");
	}

	public void PlayWithWXFriend(){
		LevelMgr.Instance.LoadLevelByLoading("MainScene");
	}

}
