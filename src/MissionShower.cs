/*
 * Shows one entry by setting a sprite name and a label text.
 */
using UnityEngine;

public class MissionShower : MonoBehaviour {

    public UISprite mySpr;

    public UILabel myText;

    public void SetUp(string spr, string text)
    {
        mySpr.spriteName = spr;

        myText.text = text;
    }
}
