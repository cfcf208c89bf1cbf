using UnityEngine;

public class BonusInfoScript : MonoBehaviour {

    public GameObject BonusInfoObj;

    public void BonusInfo()
    {
        BonusInfoObj.SetActive(false);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
