using UnityEngine;

public class EnterButton : MonoBehaviour {

	public BoxCollider boxCollider;
	public UIPanel panel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		LevelMgr.Instance.LoadLevelByLoading("MainScene");
		SoundMgr.Instance.StopSound("m3");
	}
}
