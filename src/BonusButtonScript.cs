/*
 * Shows the assigned bonus info object when BonusButton is called.
 */
using UnityEngine;

public class BonusButtonScript : MonoBehaviour
{
    public GameObject BonusInfoObj;

    public void BonusButton()
    {
        BonusInfoObj.SetActive(true);
    }

	// Use this for initialization
	void Start () {
	}
}
