using UnityEngine;

public class BaseCenterDialog : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        LevelChooseController.isButtonPressed = true;
    }

    void OnDisable()
    {
        LevelChooseController.isButtonPressed = false;
    }
}
