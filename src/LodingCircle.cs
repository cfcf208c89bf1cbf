using UnityEngine;

public class LodingCircle : MonoBehaviour {

    public UISlider prog;
    int index;
    private AsyncOperation async;
    int count = 1;

	// Use this for initialization
	void Start () {
        async = Application.LoadLevelAsync(LevelMgr.Instance.LevelToLoad);
	}
	
	// Update is called once per frame
	void Update () {
        prog.value = async.progress;
	}
}
