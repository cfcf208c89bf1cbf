/*
 * Animates the player passing a friend in the ranking. SetUp fills both OverPlayer cards and
 * starts a three-stage state machine that Update steps through. First the cards move apart
 * sideways, then vertically in opposite directions, then back to x 0, and after that the rank
 * sprite appears. Each stage ends when the player's own card crosses a threshold, and both cards
 * are then snapped to fixed local positions.
 */
using UnityEngine;

public class OverFriendPanel : MonoBehaviour
{
    
    public OverPlayer ownPlayer;
    public OverPlayer otherPlayer;

    public UISprite rankText;

    /// <summary>
    /// -1 means idle, 0 to 2 are the animation stages and 3 means done. Update does nothing for
    /// values outside 0 to 2.
    /// </summary>
    private int step;

    private float speed = 0.5f;

    // Use this for initialization
    void Start()
    {
        step = -1;
    }

    public void SetUp(string name, int score, int rank, string playerId)
    {
        rankText.gameObject.SetActive(false);
        step = 0;
        // Replaces the field default of 0.5 on every run. Translate scales it by Time.deltaTime,
        // so it is distance per second.
        speed = 1.2f;
        // The own card shows a rank number one lower than the rank given for the friend.
        ownPlayer.SetUp(Player.Instance.Name, ScoreMgr.Instance.GetScore().ToString(), (rank -1).ToString(), Player.Instance.PlayerId);
        otherPlayer.SetUp(name, score.ToString(), rank.ToString(), playerId);
    }

    public void OnMenuButton() {
        InGameUI.Instance.OnMenuButton();
    }

    // Update is called once per frame
    void Update()
    {
        switch (step)
        {
            case 0:
                // The cards move in opposite directions at the same speed. Snapping them to x 50
                // and -50 removes the frame-rate overshoot before the next stage.
                ownPlayer.transform.Translate(Time.deltaTime * speed * Vector3.right);
                otherPlayer.transform.Translate(Time.deltaTime * -speed * Vector3.right);
                if (ownPlayer.transform.localPosition.x > 50)
                {
                    Vector3 opPos = ownPlayer.transform.localPosition;
                    opPos.x = 50;
                    ownPlayer.transform.localPosition = opPos;
                    opPos = otherPlayer.transform.localPosition;
                    opPos.x = -50;
                    otherPlayer.transform.localPosition = opPos;
                    step++; 
                }
                break;
            case 1:
                ownPlayer.transform.Translate(Time.deltaTime * speed * Vector3.up);
                otherPlayer.transform.Translate(Time.deltaTime * -speed * Vector3.up);
                // The own card is snapped to y 300 and the other card to y 0 when this stage ends.
                if (ownPlayer.transform.localPosition.y > 300)
                {
                    Vector3 opPos = ownPlayer.transform.localPosition;
                    opPos.y = 300;
                    ownPlayer.transform.localPosition = opPos;
                    opPos = otherPlayer.transform.localPosition;
                    opPos.y = 0;
                    otherPlayer.transform.localPosition = opPos; 
                    step++; 
                }
                break;
            case 2:
                ownPlayer.transform.Translate(Time.deltaTime * -speed * Vector3.right);
                otherPlayer.transform.Translate(Time.deltaTime * speed * Vector3.right);
                // Last stage: both cards return to x 0, and step becomes 3 so Update stops moving
                // them.
                if (ownPlayer.transform.localPosition.x < 0)
                {
                    Vector3 opPos = ownPlayer.transform.localPosition;
                    opPos.x = 0;
                    ownPlayer.transform.localPosition = opPos;
                    opPos = otherPlayer.transform.localPosition;
                    opPos.x = 0;
                    otherPlayer.transform.localPosition = opPos;
                    step++; 
                    rankText.gameObject.SetActive(true);
                }
                break; 
        }
    }
}
