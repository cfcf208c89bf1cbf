/*
 * A message dialog that, when hidden, blocks the player's taps through Player.Instance.isCanTap
 * and asks canTap to restore them 0.1 seconds later.
 */
using UnityEngine;

public class LevelChooseDialog : MonoBehaviour {
    public UILabel label;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Open(string message)
    {
        gameObject.SetActive(true);
        label.text = message;
    }

    void OnDisable()
    {
        Player.Instance.isCanTap = false;
        Invoke("canTap", 0.1f);
    }

    void canTap()
    {
        Player.Instance.isCanTap = true;
    }

	public void OK() {
        gameObject.SetActive(false);
    }
}
