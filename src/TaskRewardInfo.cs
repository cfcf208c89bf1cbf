/*
 * Shows one daily-task row: its name, its description, its progress as "done/target" and the
 * activeness it grants. NGUI [RRGGBB] tags colour the text, and shadows are on only while the task
 * is unfinished. RewardInfoMgr sets task and playerTask before the row is shown.
 */
using System;
using UnityEngine;

public class TaskRewardInfo : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel descriptionLabel;
    public UILabel ActivityLabel;
    public UILabel progressLabel;
    public Task task;
    public PlayerTask playerTask;

    void Start()
    {
        Refresh();
    }

    /// <summary>
    /// 刷新任务奖励信息详情面板
    /// </summary>
    public void Refresh()
    {
        if (task != null)
        {
			titleLabel.text = task.Name;
            descriptionLabel.text = "说明 " + task.Description;

            if (playerTask == null)//如果玩家还没开始任务
            {
                progressLabel.gameObject.SetActive(true);
                // Example: with no record and Completion 5, the row shows "进度 0/5".
                progressLabel.text = "[FFC125]进度 0/" + task.Completion;
                ActivityLabel.text = "[00EE00]+" + task.Activeness;
                ActivityLabel.effectStyle = UILabel.Effect.Shadow;
                progressLabel.effectStyle = UILabel.Effect.Shadow;
            }
            else if (playerTask.Progress / task.Completion >= 1)//任务进度已完成
            {
                // A finished task shows "已完成", with the label and the activeness in one colour and
                // no shadow.
                progressLabel.text = "[4169E1]已完成";
                progressLabel.gameObject.SetActive(true);
                ActivityLabel.text = "[4169E1]+" + task.Activeness;
                ActivityLabel.effectStyle = UILabel.Effect.None;
                progressLabel.effectStyle = UILabel.Effect.None;
            }
            else//任务进度未完成
            {
                // Example: Progress 2 of Completion 5 shows "进度 2/5".
                progressLabel.text = "[FFC125]进度 " + playerTask.Progress.ToString() + "/" + task.Completion.ToString();
                progressLabel.gameObject.SetActive(true);
                ActivityLabel.text = "[00EE00]+" + task.Activeness;
                ActivityLabel.effectStyle = UILabel.Effect.Shadow;
                progressLabel.effectStyle = UILabel.Effect.Shadow;
            }
        }

    }

}
