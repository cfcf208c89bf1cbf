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
        int number = 0;
        int number1 = 0;
        foreach (KeyValuePair<Int32, PlayerTask> kvp in player.playerTaskDict)
        {
            PlayerTask pt = kvp.Value;
            Task t = ResourcesMgr.Instance.GetTask(pt.TaskId);
            if (!pt.IsComplete && t != null && t.Type == type)
            {
                if (pt.Progress >= t.Completion && t.Type != 1)
                {
                    number++;
                }
                if (pt.Progress >= t.Completion && t.Type == 1)
                {
                    number1 += t.Activeness;
                }
            }
        }

        foreach (KeyValuePair<Int32, PlayerTask> kvp in player.playerTaskDict)
        {
            PlayerTask pt = kvp.Value;
            Task t = ResourcesMgr.Instance.GetTask(pt.TaskId);

            if (!pt.IsComplete && t != null && number1 >= t.Completion && t.Activeness == 0 && t.Type == 1)
            {
                number++;
            }
        }

        if (number == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            amountLabel.text = number + "";
            gameObject.SetActive(true);
        }
    }
}
