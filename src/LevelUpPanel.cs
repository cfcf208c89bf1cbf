/*
 * Fills the level-up reward panel: SetUp clears the labels, adds a count only for rewards above
 * zero, writes the score bonus with one decimal, and refreshes lnc.
 */
using UnityEngine;


public class LevelUpPanel : MonoBehaviour
{
    public UILabel rewardText1;
    public UILabel rewardText2;

    public UISprite rewardSpr1;
    public UISprite rewardSpr2;
    public UILabel addScoreText;
    public LevelNumberController lnc;


    void Start()
    {

    }

    /// <summary>
    /// Health is appended to rewardText2 after gold, so gold 50 and health 3 give " X 50 X 3".
    /// Sprites change only for positive counts, and an addScore of 12.34 shows as 12.3%.
    /// </summary>
    public void SetUp(int numDimand, int numGold, int numHealth, float addScore)
    {
        rewardText1.text = string.Empty;
        rewardText2.text = string.Empty;
        addScoreText.text = string.Empty;

        if (numDimand > 0)
        {
            rewardSpr1.spriteName = "zuanshi";
            rewardText1.text += " X " + numDimand;
        }
        if (numGold > 0)
        {
            rewardSpr2.spriteName = "gold";
            rewardText2.text += " X " + numGold;
        }
        if (numHealth > 0)
        {
            rewardText2.text += " X " + numHealth;
        }

        addScoreText.text = "分数加成: " + addScore.ToString("F1") + "%";

        lnc.Refresh();
    }
}
