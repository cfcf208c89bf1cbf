/*
 * Shows one row of the reward list: the task's name, description, reward text and icon, plus
 * either a progress label or a claim button. RewardInfoMgr creates the row, sets task and
 * playerTask, and calls Refresh. Receive claims the reward on a worker thread. On success it moves
 * the row on to the task whose PreTask is the current task, or removes the row through the manager
 * when no such task exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RewardInfo : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel descriptionLabel;
    public UILabel rewardLabel;
    public UIButton button;
    public UILabel progressLabel;
    public Dialog dialog;
    public Load load;
    public Task task;
    public PlayerTask playerTask;
    public RewardInfoMgr rewardInfoMgr;
    public FeedbackDialog feedbackDialog;
    public BonusDialog bonusDialog;
    public UITexture texture;
    private NetThreadProcessor processor = new NetThreadProcessor();
    void Start()
    {

        Refresh();
        
    }

    void Update()
    {
        processor.Process();
    }

    public void Refresh()
    {
        if (task != null)
        {
            titleLabel.text = task.Name;
            descriptionLabel.text = "说明 " + task.Description;
            rewardLabel.text = task.RewardDescription;

            String rewardType = " ";

            // The icon depends on the first character of Reward: "1" gives the gold image, "2" the
            // diamond image, and anything else, or any activeness task, the generic image.
            if (task.Activeness > 0)//究竟是活跃度还是奖励
            {
                LoadImgs.LoadPersistentDataPathImg("Bonus_Other", Application.persistentDataPath + "/Bonus_Other.png", texture);

            }
            else
            {
                rewardType = task.Reward.Substring(0, 1);
                if (rewardType == "1")
                {
                    LoadImgs.LoadPersistentDataPathImg("Bonus_Gold", Application.persistentDataPath + "/Bonus_Gold.png", texture);
                }
                else if (rewardType == "2")
                {
                    LoadImgs.LoadPersistentDataPathImg("Bonus_Diamond", Application.persistentDataPath + "/Bonus_Diamond.png", texture);
                }
                else
                {
                    LoadImgs.LoadPersistentDataPathImg("Bonus_Other", Application.persistentDataPath + "/Bonus_Other.png", texture);
                }
            }
            

            if (playerTask == null)//如果玩家还没开始任务
            {
                progressLabel.gameObject.SetActive(true);
                progressLabel.text = "进度 0%";
                button.gameObject.SetActive(false);
            }
            else if (playerTask.Progress/task.Completion >= 1)//任务进度已完成
            {
                if (task.Type == 1)//每日任务一完成便不可再领取
                {
                    
                    progressLabel.text = "进度 100%";
                    progressLabel.gameObject.SetActive(true);
                    button.gameObject.SetActive(false);
                }
                else//其他类型的任务完成后可再领取
                {
                    progressLabel.gameObject.SetActive(false);
                    button.gameObject.SetActive(true);
                }
            }
            else//任务进度未完成
            {
                // Example: Progress 3 with Completion 4 gives 300/4 = 75, so the label reads "进度
                // 75%".
                progressLabel.text = "进度 " + playerTask.Progress * 100 / task.Completion + "%";
                progressLabel.gameObject.SetActive(true);
                button.gameObject.SetActive(false);
            }
        }
        
    }

    public void Receive()
    {
        Player player = Player.Instance;
        processor.dialog = this.dialog;
        processor.load = this.load;
        Dictionary<Int32, Int32> itemDict = new Dictionary<Int32, Int32>();

        processor.threadProcess = () =>
        {
            itemDict = player.GetPlayerDao().ReceiveReward(player, task.Id);
            
        };
        processor.succProcess = () =>
        {

            SoundMgr.Instance.PlaySound("getItem");
            bonusDialog.Open(itemDict);
            rewardInfoMgr.RefreshGoldAndDiamond();
            bool hasNextTask = false;
            // The row is marked claimed here before the manager rebuilds its lists, so its filters
            // leave this task out.
            playerTask.IsComplete = true;
            // Follows the chain to the first task whose PreTask is the one just claimed. If the
            // player has no record for it yet, a new PlayerTask is created and registered so the
            // row can show zero progress.
            foreach (Task t in ResourcesMgr.Instance.TaskList)
            {
                if (t.PreTask == this.task.Id)
                {
                    PlayerTask pt = null;
                    if (player.playerTaskDict.ContainsKey(t.Id))
                    {
                        pt = player.playerTaskDict[t.Id];
                    }
                    else
                    {
                        pt = new PlayerTask();
                        pt.TaskId = t.Id;
                        player.AddPlayerTask(pt);
                    }
                    this.task = t;
                    this.playerTask = pt;
                    hasNextTask = true;
                    Refresh();
                    break;
                }
            }
            // Tells the player object that task counts need updating.
            player.updateTaskCount = true;
            if (!hasNextTask)
            {
                // The last task in a chain has no successor, so its row leaves the list.
                Remove();
            }
            rewardInfoMgr.Refresh();
        };
        processor.OpenLoadAndStartThread();
    }

    public void Remove()
    {
        rewardInfoMgr.Remove(this);
    }
}
