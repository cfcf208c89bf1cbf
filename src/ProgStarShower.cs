/*
 * Shows a score bar with three star marks at the thresholds in the static scores array, which must
 * be set before Start. Stars are placed along the bar by their share of the top threshold and turn
 * on as ScoreAdded messages raise the score.
 */
using UnityEngine;

public class ProgStarShower : MonoBehaviour
{
    public UISprite[] stars;

    public UISlider mySlider;

    public static int[] scores;
	
	public void SetUp()
	{
        try
        {
            float maxScore = scores[2];
            for (int i = 0; i < 3; i++)
            {
                stars[i].spriteName = "starOff";

                // Example: thresholds 100, 200 and 400 shift the stars 62.5, 125 and 250 units
                // right. The offset is added to the current position, so every SetUp call shifts
                // the stars again.
                stars[i].transform.localPosition += Vector3.right * (scores[i] / maxScore) * 250;
            }
        }
        catch
        {
            // A null or short scores array stops the loop here, and the error is only logged.
            Debug.Log(">>>scoresNotSetted");
        }
	}

    void Start() {
        Messenger.AddListener("ScoreAdded", OnScoreAdded);
        SetUp();
    }

    void OnDestroy() {
        Messenger.RemoveListener("ScoreAdded", OnScoreAdded);
    }

    void OnScoreAdded()
    {
        // The bar fills against scores[2]. A score above it gives a value over 1.
        mySlider.value = (float)ScoreMgr.Instance.GetScore() / (float)scores[2];

        for (int i = 0; i < 3; i++)
        {
            if (ScoreMgr.Instance.GetScore() >= scores[i] && stars[i].spriteName == "starOff")
            {
                stars[i].spriteName = "starOn";
            }
        }
    }
}
