/*
 * Counts the rewards of one task type that are ready to claim, and shows the count as a badge that
 * hides itself at zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RewardTypeAmountScript : MonoBehaviour
{

    public int type;
    public UILabel amountLabel;
    void Start()
    {

    }

    void Update()
    {

    }

    public void Refresh()
    {
        Player player = Player.Instance;
        int readyCount = 0;
        int activeness = 0;
        // First pass counts finished, unclaimed non-daily tasks. For daily tasks it adds the
        // activeness of finished, unclaimed ones instead.
        foreach (KeyValuePair<Int32, PlayerTask> kvp in player.playerTaskDict)
        {
            PlayerTask pt = kvp.Value;
            Task t = ResourcesMgr.Instance.GetTask(pt.TaskId);
            if (!pt.IsComplete && t != null && t.Type == type)
            {
                if (pt.Progress >= t.Completion && t.Type != 1)
                {
                    readyCount++;
                }
                if (pt.Progress >= t.Completion && t.Type == 1)
                {
                    activeness += t.Activeness;
                }
            }
        }

        // Second pass counts unclaimed daily tiers whose threshold the summed activeness meets.
        // That sum stays 0 unless this badge's type is 1.
        foreach (KeyValuePair<Int32, PlayerTask> kvp in player.playerTaskDict)
        {
            PlayerTask pt = kvp.Value;
            Task t = ResourcesMgr.Instance.GetTask(pt.TaskId);

            if (!pt.IsComplete && t != null && activeness >= t.Completion && t.Activeness == 0 && t.Type == 1)
            {
                readyCount++;
            }
        }

        if (readyCount == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            amountLabel.text = readyCount + "";
            gameObject.SetActive(true);
        }
    }
}
