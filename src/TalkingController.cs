/*
 * Shows left and right dialog boxes from talkList before play and moves the game to START when the
 * talk ends. Entries containing "0:" go to the left box; all others go to the right box with "1:"
 * stripped.
 */
using UnityEngine;
using System.Collections.Generic;

//剧情表
public class TalkingController : MonoBehaviour
{
    public TweenPosition leftTween;
    public TweenPosition rightTween;

    public GameObject leftBox;
    public GameObject rightBox;

    public UILabel leftLabel;
    public UILabel rightLabel;

    /// <summary>
    /// Start leaves curIndex at 10, past the two entries, and calls AllTalkDone at once, so taps
    /// return early unless curIndex is lowered.
    /// </summary>
    int curIndex = 10;
    List<string> talkList = new List<string>();

    void Start()
    {
        talkList.Add("0:Now we are in witch level?");
        talkList.Add("1:Level " + LevelMgr.Instance.GetCurLevel());
        curIndex = 10;
        leftBox.SetActive(false);
        rightBox.SetActive(false);
        AllTalkDone();
    }

    /// <summary>
    /// Each tap shows the entry at curIndex and then advances. The tap where curIndex equals the
    /// count shows nothing and ends the talk.
    /// </summary>
    void OnFingerDown(FingerEvent e)
    {
        if (curIndex > talkList.Count)
        {
            return;
        }

        JudgeTalk();
        ++curIndex;

        if (curIndex > talkList.Count)
        {
            AllTalkDone();
        }
    }

    void AllTalkDone()
    {
        // Play(false) runs both tweens in reverse.
        leftTween.Play(false);
        rightTween.Play(false);
        GameStateController.Instance.ChangeToState(GameState.START);
    }

    private void JudgeTalk()
    {
        if (curIndex >= talkList.Count)
        {
            return;
        }

        if (talkList[curIndex].Contains("0:"))
        {
            LeftBirdTalk(talkList[curIndex].Replace("0:", string.Empty));
        }
        else
        {
            RightBirdTalk(talkList[curIndex].Replace("1:", string.Empty));
        }
    }

    void LeftBirdTalk(string content)
    {
        leftBox.SetActive(true);
        rightBox.SetActive(false);
        leftLabel.text = content;
    }

    void RightBirdTalk(string content)
    {
        leftBox.SetActive(false);
        rightBox.SetActive(true);
        rightLabel.text = content;
    }
}
