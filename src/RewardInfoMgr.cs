/*
 * Builds and orders the reward list for one task type. Refresh(type) destroys the old rows and
 * walks the task table. It keeps tasks of that type that are within their date window and not yet
 * claimed, and shows only one task per DetailType chain. It creates a RewardInfo row for non-daily
 * tasks and a TaskRewardInfo row for daily ones, putting rows that are ready to claim first. The
 * rows are parented under the grid. Refresh() then sorts the RewardInfo rows by swapping their
 * task data, and refreshes the labels and the tab count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RewardInfoMgr : MonoBehaviour
{
    public RewardInfo rewardInfo;
    public TaskRewardInfo taskRewardInfo;
    public List<RewardInfo> rewardInfoList = new List<RewardInfo>();
    public List<TaskRewardInfo> taskRewardInfoList = new List<TaskRewardInfo>();
    public UIGrid grid;
    public UIScrollView scrollView;
    private Vector3 panelPosition;
    private Vector4 panelCenter;
    public GoldInfosScript goldInfos;
    public DiamondInfosScript diamondInfos;
    public MainSceneScript mainScene;
    
    private List<PlayerTask> playerTaskList;
    public RewardTabMgr rewardTabMgr;
    public EverydayTask everydayTask;

    /// <summary>
    /// Opens on type 1 and loads the claim sound that rows play.
    /// </summary>
    void Start()
    {
        Refresh(1);
        SoundMgr.Instance.LoadSound("getItem");
    }

    // Update is called once per frame
    void Update()
    {
       
      
    }

    public void Refresh(int type)
    {
        Player player = Player.Instance;

        // The old rows are destroyed and the lists emptied before rebuilding, so repeated calls
        // never stack duplicate rows.
        foreach (RewardInfo rewardInfo in rewardInfoList)
        {
            UnityEngine.Object.Destroy(rewardInfo.gameObject);
        }
        rewardInfoList.Clear();

        foreach (TaskRewardInfo taskinfo in taskRewardInfoList)
        {
            UnityEngine.Object.Destroy(taskinfo.gameObject);
        }
        taskRewardInfoList.Clear();

        List<PlayerTask> playerTaskList = new List<PlayerTask>();
        foreach (KeyValuePair<Int32, PlayerTask> kvp in player.playerTaskDict)
        {
            Task t = ResourcesMgr.Instance.GetTask(kvp.Value.TaskId);
            if (t != null && t.Type == type)
            {
                playerTaskList.Add(kvp.Value);
            }
        }

        List<Task> taskList = ResourcesMgr.Instance.TaskList;
        if (taskList != null && taskList.Count > 0)
        {
            foreach (Task task in taskList)
            {
                // Daily reward tiers are drawn by EverydayTask, not as list rows.
                if (task.Type == 1 && task.Activeness == 0)
                {
                    continue;
                }
                //如果任务类型相同，且任务处于开放时间内
                else if (task.Type == type && taskInDate(task))
                {
                    PlayerTask playerTask = GetPlayerTask(playerTaskList, task);
                    // IsComplete means the reward was claimed, so claimed tasks disappear from the
                    // list.
                    if (playerTask != null && playerTask.IsComplete)//如果playerTask存在，且已领取成功
                    {
                        continue;
                    }

                    // Daily tasks show the EverydayTask panel above the list and use a shorter
                    // clip region. Other types hide that panel and use the full region.
                    if (task.Type == 1 )
                    {
                        everydayTask.gameObject.SetActive(true);
                        scrollView.panel.clipRange = new Vector4(0, -64.3f, 545, 378.5f);
                        everydayTask.Refresh();
                    }
                    else if (task.Type != 1)
                    {
                        everydayTask.gameObject.SetActive(false);
                        scrollView.panel.clipRange = new Vector4(0, 0, 545, 500);
                    }
                        
                    bool skip = false;
                    // Skips a task when a row of the same DetailType already shows one of its
                    // predecessors. Example: a row holds task 10, and task 12 has PreTask 11 whose
                    // PreTask is 10. Walking 12→11→10 reaches 10, so 12 is skipped. Only
                    // RewardInfo rows are checked, and daily tasks never go into rewardInfoList.
                    foreach (RewardInfo rewardInfo in rewardInfoList)
                    {
                        if (rewardInfo.task.DetailType == task.DetailType)
                        {
                            if (task.PreTask == rewardInfo.task.Id)
                            {
                                skip = true;
                                break;
                            }
                            Task t = task;
                            while (t.PreTask != 0)
                            {
                                t = ResourcesMgr.Instance.GetTask(t.PreTask);
                                if (t.Id == rewardInfo.task.Id)
                                {
                                    skip = true;
                                    break;
                                }
                            }
                        }
                        
                    }
                    if (skip)
                    {
                        continue;
                    }
                    
                    // A task the player has not started is also skipped when the player has a
                    // record for any task of the same DetailType, so the started task stands for
                    // the chain.
                    if (playerTask == null)
                    {
                        skip = false;
                        foreach (Task t in taskList)
                        {
                            if (t.DetailType == task.DetailType)
                            {
                                if (player.playerTaskDict.ContainsKey(t.Id))
                                {
                                    skip = true;
                                    break;
                                }
                            }
                        }
                        if (skip)
                        {
                            continue;
                        }
                    }
                    if (task.Type != 1)
                    {
                        GameObject gameObj = UnityEngine.Object.Instantiate(
                            rewardInfo.gameObject, rewardInfo.transform.localPosition, rewardInfo.transform.localRotation) as GameObject;
                        RewardInfo ri = gameObj.GetComponent<RewardInfo>();
                        ri.task = task;
                        ri.playerTask = playerTask;
                        // Tasks ready to claim go to the front, and the rest keep table order at
                        // the back.
                        if (playerTask != null && playerTask.Progress >= task.Completion)
                        {
                            rewardInfoList.Insert(0, ri);
                        }
                        else
                        {
                            rewardInfoList.Add(ri);
                        }
                    }
                    else
                    {
                        GameObject gameObj = UnityEngine.Object.Instantiate(
                            taskRewardInfo.gameObject, taskRewardInfo.transform.localPosition, taskRewardInfo.transform.localRotation) as GameObject;
                        TaskRewardInfo tri = gameObj.GetComponent<TaskRewardInfo>();
                        tri.task = task;
                        tri.playerTask = playerTask;
                        if (playerTask != null && playerTask.Progress >= task.Completion)
                        {
                            taskRewardInfoList.Insert(0, tri);
                        }
                        else
                        {
                            taskRewardInfoList.Add(tri);
                        }
                    }
                }
            }
            // Every row is reset to the template's position and scale; the grid reposition below
            // lays them out.
            foreach (RewardInfo info in rewardInfoList)
            {
                GameObject gameObj = info.gameObject;
                gameObj.transform.parent = grid.transform;
                gameObj.transform.localPosition = rewardInfo.transform.localPosition;
                gameObj.transform.localScale = rewardInfo.transform.localScale;
                gameObj.SetActive(true);
                
            }
            foreach (TaskRewardInfo taskInfo in taskRewardInfoList)
            {
                GameObject gameObj = taskInfo.gameObject;
                gameObj.transform.parent = grid.transform;
                gameObj.transform.localPosition = taskRewardInfo.transform.localPosition;
                gameObj.transform.localScale = taskRewardInfo.transform.localScale;
                gameObj.SetActive(true);
            }
            // Sorts and refreshes the rows, then asks the panel and grid to update and scrolls
            // back to the top.
            Refresh();
            scrollView.panel.Refresh();
            grid.repositionNow = true;
            scrollView.SetDragAmount(0, 0, false);
        }
        
    }

    /// <summary>
    /// Removes one row and slides the later rows up. Each one takes the previous row's position:
    /// rows at y 0, -100, -200 with the first removed end up at 0 and -100. The removed row's
    /// position can still be read after Destroy, because Unity destroys objects at the end of the
    /// frame.
    /// </summary>
    public void Remove(RewardInfo rewardInfo)
    {
        int index = 0;
        foreach (RewardInfo ri in rewardInfoList)
        {
            if (ri == rewardInfo)
            {
                break;
            }
            index++;
        }
        rewardInfoList.Remove(rewardInfo);
        UnityEngine.Object.Destroy(rewardInfo.gameObject);
        Vector3 position = rewardInfo.transform.localPosition;
        for (int i = index; i < rewardInfoList.Count; i++)
        {
            Vector3 tmpposition = rewardInfoList[i].transform.localPosition;
            rewardInfoList[i].transform.localPosition = position;
            position = tmpposition;
            rewardInfoList[i].gameObject.SetActive(false);
            rewardInfoList[i].gameObject.SetActive(true);
        }
    }

    private PlayerTask GetPlayerTask(List<PlayerTask> playerTaskList, Task task)
    {
        foreach (PlayerTask playerTask in playerTaskList)
        {
            if (playerTask.TaskId == task.Id)
            {
                return playerTask;
            }
        }
        return null;
    }

    /// <summary>
    /// All of this, including refreshing TaskRewardInfo rows and the tab count, runs only when at
    /// least one RewardInfo row exists.
    /// </summary>
    public void Refresh()
    {

        if (rewardInfoList.Count > 0)//此处类型为RewardInfo
        {
            // First pass orders rows by DetailType, smallest first. It swaps task data between
            // rows (see exchangeRewardInfo), so each row object stays at its place in the grid.
            for (int i = 0; i < rewardInfoList.Count - 1; i++)
            {
                for (int j = i + 1; j < rewardInfoList.Count; j++)
                {
                    if (rewardInfoList[i].task.DetailType > rewardInfoList[j].task.DetailType)
                    {
                        exchangeRewardInfo(rewardInfoList[i], rewardInfoList[j]);
                    }
                }
            }
            //此处类型为RewardInfo
            for (int i = 0; i < rewardInfoList.Count - 1; i++)
            {
                for (int j = i + 1; j < rewardInfoList.Count; j++)
                {
                    float progress = 0F;
                    float progressA = 0F;
                    if (rewardInfoList[i].playerTask != null)
                    {
                        progress = (float)rewardInfoList[i].playerTask.Progress / (float)rewardInfoList[i].task.Completion;
                        if (progress > 1F)
                        {
                            progress = 1F;
                        }
                    }
                    if (rewardInfoList[j].playerTask != null)
                    {
                        progressA = (float)rewardInfoList[j].playerTask.Progress / (float)rewardInfoList[j].task.Completion;
                        if (progressA > 1F)
                        {
                            progressA = 1F;
                        }
                    }
                    if (progress < progressA)
                    {
                        exchangeRewardInfo(rewardInfoList[i], rewardInfoList[j]);
                    }

                }
            }
            foreach (RewardInfo r in rewardInfoList)
            {
                r.Refresh();
            }
            foreach (TaskRewardInfo tr in taskRewardInfoList)
            {
                tr.Refresh();
            }
            // Updates the ready-count badge on the tab for the current type.
            RewardTabScript rewardTab = rewardTabMgr.GetRewardTab(rewardTabMgr.type);
            if (rewardTab != null)
            {
                rewardTab.amount.Refresh();
            }
        }
    }

    /// <summary>
    /// Swaps only the task and PlayerTask references, so the GameObjects and their grid positions
    /// stay where they are.
    /// </summary>
    private void exchangeRewardInfo(RewardInfo rewardInfo1, RewardInfo rewardInfo2)
    {
        Task task = rewardInfo1.task;
        rewardInfo1.task = rewardInfo2.task;
        rewardInfo2.task = task;
        PlayerTask playerTask = rewardInfo1.playerTask;
        rewardInfo1.playerTask = rewardInfo2.playerTask;
        rewardInfo2.playerTask = playerTask;
    }

    /// <summary>
    /// 判断任务是否在开放时间内
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    private bool taskInDate(Task task)
    {
        // Both times left at DateTime.MinValue mean the task has no window and is always open.
        if(task.StartTime == DateTime.MinValue && task.EndTime == DateTime.MinValue)
        {
            return true;
        }

        // Both ends of the window are inclusive.
        if (DateTime.Compare(DateTime.Now, task.StartTime) >= 0 && DateTime.Compare(DateTime.Now, task.EndTime) <= 0)
        {
            return true;
        }
        return false;
    }

    public void RefreshGoldAndDiamond()
    {
        goldInfos.Refresh();
        diamondInfos.Refresh();
    }
}
