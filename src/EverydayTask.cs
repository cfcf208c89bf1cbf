/*
 * Runs the daily-task activeness panel. It adds up the activeness of finished daily (Type 1) tasks
 * and shows the total as a number and a bar that stops at 100. It also marks each reward-tier task
 * (Type 1 with zero Activeness) as locked, claimable or claimed, through a sprite name and a
 * matching state code. Tier slots are indexed by task Id minus the Id of the first tier task, so
 * sprite, taskStateList and everydayTaskList share one index. The buttons hand a slot's task and
 * state to bonusMgr. Receive claims a reward through NetThreadProcessor, which Update polls, and
 * then refreshes this panel and the linked managers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EverydayTask : MonoBehaviour
{
    public UILabel numberLabel;
    public UISprite sliderSprite;
    public UISprite[] sprite;
	public BoxCollider[] boxCollider;
    /// <summary>
    /// Sum of Activeness over finished daily tasks; it can pass 100, and TrueRefresh caps only what
    /// is shown.
    /// </summary>
    private int totalActiveness;
    public FeedbackDialog feedbackDialog;
    public BonusDialog bonusDialog;
    public Dialog dialog;
    public Load load;
    public RewardInfoMgr rewardInfoMgr;
    public BonusMgr bonusMgr;
    public RewardTypeAmountScript rewardTypeAmountScript;
    /// <summary>
    /// One PlayerDAO state code per tier slot, in the same order as everydayTaskList.
    /// </summary>
    private List<Int32> taskStateList = new List<Int32>();
    private String today;
    private NetThreadProcessor processor = new NetThreadProcessor();
	private List<Task> everydayTaskList = new List<Task>();
    void Start()
    {	
		Refresh();
    }
	
    /// <summary>
    /// Polls the processor every frame; Receive relies on this to move its threaded request
    /// forward.
    /// </summary>
    void Update()
    {
        processor.Process();
    }
	
	void TrueRefresh()
	{
        // Caps the display at 100: a total of 35 shows "35" with fill 0.35, while 140 shows "100"
        // with fill 1.
        if (totalActiveness < 100)
        {
		    numberLabel.text = totalActiveness.ToString();
            sliderSprite.fillAmount = totalActiveness / 100f;
        }
        else
        {
            numberLabel.text = "100";
            sliderSprite.fillAmount = 1f;
        }
	}

	public void Refresh()
	{
        totalActiveness = 0;
        foreach(KeyValuePair<Int32, PlayerTask> kvp in Player.Instance.playerTaskDict)
        {
            PlayerTask pt = kvp.Value;
            Task t = ResourcesMgr.Instance.GetTask(pt.TaskId);
            // A task counts as finished once Progress reaches Completion, e.g. Progress 5 of
            // Completion 5 gives 1.
            if (t != null && t.Type == 1 && (pt.Progress/t.Completion) >= 1)
            {
                totalActiveness += t.Activeness;
            }
        }

        // everydayTaskList is rebuilt only further down, so its length here is the one left by the
        // previous Refresh, which is zero on the first call.
        taskStateList.Clear();
        for (int i = 0; i < everydayTaskList.Count; i++)
        {
            taskStateList.Add(PlayerDAO.TaskUncompleted);
        }
       
        foreach (KeyValuePair<Int32, PlayerTask> kvp in Player.Instance.playerTaskDict)
        {
            PlayerTask pt = kvp.Value;
            Task t = ResourcesMgr.Instance.GetTask(pt.TaskId);

            // Tier tasks use Completion as an activeness threshold, and IsComplete marks whether
            // the player has already claimed the tier's reward.
            if (t != null && t.Type == 1 && t.Activeness == 0)
            {
                if (totalActiveness >= t.Completion)
                {
                    if (!pt.IsComplete)
                    {
                        HasReceived(false, pt.TaskId , PlayerDAO.TaskCompletedButNotReceived);
                        
                    }
                    else
                    {
                        HasReceived(true, pt.TaskId,PlayerDAO.TaskCompletedAndReceived);
                    }
                }
                else if (everydayTaskList.Count > 0 )
                {
                    // Slot index example: with tier Ids 201, 202 and 203, task 202 maps to slot 1.
                    sprite[t.Id - everydayTaskList[0].Id].spriteName = "GiftOFF";
                }
            }
        }

		// Rebuilds the tier list from the task table in table order; the buttons and the next
		// Refresh index into it.
		List<Task> taskList = ResourcesMgr.Instance.TaskList;
		everydayTaskList.Clear();
        foreach (Task t in taskList)
        {
			if (t.Type == 1 && t.Activeness == 0)
			{
				everydayTaskList.Add(t);
			}
		}
		
        // TrueRefresh runs after a short delay instead of right away.
        Invoke("TrueRefresh", 0.01f);
    }

    void OnEnable() 
    {
		Refresh();
	}

    /// <summary>
    /// Claims the reward for one task. The server call runs in threadProcess, and succProcess then
    /// plays a sound and refreshes the reward lists, this panel, the bonus button and the tab
    /// count. The bonus view closes one second later.
    /// </summary>
    public void Receive(Task task)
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
            rewardInfoMgr.RefreshGoldAndDiamond();
            rewardInfoMgr.Refresh();
            Refresh();
            bonusMgr.RefreshButton();
            rewardTypeAmountScript.Refresh();
            Invoke("CloseObj", 1f);
            player.updateTaskCount = true;
        };
        processor.OpenLoadAndStartThread();
    }

    void CloseObj()
    {
        bonusMgr.Clear();
        bonusMgr.gameObject.SetActive(false);
    }


     
     /// <summary>
     /// isReceived picks the sprite, GiftEnd for claimed or GiftON for claimable, and state is
     /// written into the same slot. Each write is skipped when the slot index falls past the end of
     /// its array or list.
     /// </summary>
     private void HasReceived(bool isReceived, Int32 taskId, Int32 state)
     {
         if (isReceived)
         {
            if (everydayTaskList.Count > 0 )
            {
                if (sprite.Length > (taskId - everydayTaskList[0].Id))
                {
                    sprite[(taskId - everydayTaskList[0].Id)].spriteName = "GiftEnd";
                }

                if (taskStateList.Count > (taskId - everydayTaskList[0].Id))
                {
                    taskStateList[(taskId - everydayTaskList[0].Id)] = state;
                }
            }
            
         }
         else
        {
            if(everydayTaskList.Count > 0 )
            {

                if (sprite.Length > (taskId - everydayTaskList[0].Id))
                {
                    sprite[(taskId - everydayTaskList[0].Id)].spriteName = "GiftON";
                }

                if (taskStateList.Count > (taskId - everydayTaskList[0].Id))
                {
                    taskStateList[(taskId-everydayTaskList[0].Id)] = state;
                }
            }  
         }
     }

	/// <summary>
	/// Each button opens bonusMgr for one fixed slot, and does nothing until both the task list and
	/// the state list reach that slot.
	/// </summary>
	public void Button1()
	{
		if (everydayTaskList.Count > 0 && taskStateList.Count > 0)
		{
			bonusMgr.Open(everydayTaskList[0], taskStateList[0]);
		}
	}
	
	public void Button2()
	{
		if (everydayTaskList.Count > 1 && taskStateList.Count > 1)
		{
			bonusMgr.Open(everydayTaskList[1], taskStateList[1]); 
		}
	}
	
	public void Button3()
	{
		if (everydayTaskList.Count > 2 && taskStateList.Count > 2)
		{
			bonusMgr.Open(everydayTaskList[2], taskStateList[2]); 
		}
	}

}
