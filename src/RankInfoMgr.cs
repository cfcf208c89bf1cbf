/*
 * Fills the ranking list with one page of friends at a time and handles its paging, scrolling and
 * taps. Friend data is cached in the static playerFriendsInfo, which holds both friend modes.
 * LoadSyncPlayerFriends fetches on the calling thread, while LoadPlayerFriends hands the same
 * fetch to the processor and refreshes on success; in both, only the requested mode's list and
 * page fields replace the cached ones. Refresh maps the current mode's list onto the child
 * RankInfo rows, shows the up and down page buttons, resets the scroll, and can scroll so the
 * player's own row is visible. init must run first, because both loading paths use the player
 * field it sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankInfoMgr : MonoBehaviour
{
    /// <summary>
    /// Static, so the rows collected by init are shared by every instance.
    /// </summary>
    public static IList<RankInfo> rankInfoList = new List<RankInfo>();
    private Player player;
    public IList<PlayerFriend> playerFriendList = new List<PlayerFriend>();
    public IList<GameObject> gameObjectList = new List<GameObject>();
    public GameObject rankInfoObj;
    public UIGrid grid;
    public MainSceneScript mainScene;
    public Dialog dialog;
    public CenterScaleAdaption centerScaleAdaption;

    /// <summary>
    /// Page numbers are static and are overwritten from the response in Refresh; OnTap changes
    /// pageNum before a load.
    /// </summary>
    private static int playerFriendPageNum = 1;
    private static int sportFriendPageNum = 1;
    private static int pageNum = 1;
    private static int pageSize = 20;
    private bool needMyPosition = false;
    /// <summary>
    /// Zero means not yet captured; Refresh copies these from centerScaleAdaption once and then
    /// keeps them.
    /// </summary>
    private static Vector3 dragPanelInitPosition = Vector3.zero;
    private static Vector4 dragPanelInitClipRange = Vector4.zero;
    public UIScrollView draggablePanel;
    public GameObject up;
    public GameObject down;
    public DynamicRankInfoScript dynamicRankInfo;
    private bool isInited;
    private bool isFirstRefresh = true;

    private bool needAutoDrag;
    private int elementAmount;
    public static PlayerFriendsInfo playerFriendsInfo;

    private UIPanel panel;
    public Load load;
    private NetThreadProcessor processor = new NetThreadProcessor();

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Pumps the processor each frame for loads started by LoadPlayerFriends.
        processor.Process();
    }

    public void LoadSyncPlayerFriends(int type, int pageNum, int pageSize, bool needMyPosition)
    {
        var playerDAO = Player.Instance.GetPlayerDao();
        PlayerFriendsInfo resPlayerFriendsInfo = playerDAO.LoadPlayerFriends(player, type, pageNum, pageSize,
            needMyPosition);

        if (playerFriendsInfo == null)
        {
            playerFriendsInfo = resPlayerFriendsInfo;
        }
        else
        {
            // Any type other than PlayerFriend is treated as SportFriend.
            if (type == (int) FriendMode.PlayerFriend)
            {
                playerFriendsInfo.PlayerFriendList = resPlayerFriendsInfo.PlayerFriendList;
                playerFriendsInfo.PlayerFriendPageNum = resPlayerFriendsInfo.PlayerFriendPageNum;
                playerFriendsInfo.PlayerFriendTotalPage = resPlayerFriendsInfo.PlayerFriendTotalPage;
            }
            else
            {
                playerFriendsInfo.SportFriendList = resPlayerFriendsInfo.SportFriendList;
                playerFriendsInfo.SportFriendPageNum = resPlayerFriendsInfo.SportFriendPageNum;
                playerFriendsInfo.SportFriendTotalPage = resPlayerFriendsInfo.SportFriendTotalPage;
            }
        }
        this.needMyPosition = needMyPosition;
        Refresh();
    }

    public void LoadPlayerFriends(int type, int pageNum, int pageSize, bool needMyPosition)
    {
        if (!isInited)
        {
            init();
        }
        processor.load = load;
        processor.dialog = dialog;
        processor.succProcess = () =>
        {
            Refresh();
        };
        // Same fetch and merge as LoadSyncPlayerFriends, but run through the processor; Refresh
        // waits for succProcess.
        processor.threadProcess = () =>
        {
            var playerDAO = Player.Instance.GetPlayerDao();
            PlayerFriendsInfo resPlayerFriendsInfo = playerDAO.LoadPlayerFriends(player, type, pageNum, pageSize,
                needMyPosition);

            if (playerFriendsInfo == null)
            {
                playerFriendsInfo = resPlayerFriendsInfo;
            }
            else
            {
                if (type == (int) FriendMode.PlayerFriend)
                {
                    playerFriendsInfo.PlayerFriendList = resPlayerFriendsInfo.PlayerFriendList;
                    playerFriendsInfo.PlayerFriendPageNum = resPlayerFriendsInfo.PlayerFriendPageNum;
                    playerFriendsInfo.PlayerFriendTotalPage = resPlayerFriendsInfo.PlayerFriendTotalPage;
                }
                else
                {
                    playerFriendsInfo.SportFriendList = resPlayerFriendsInfo.SportFriendList;
                    playerFriendsInfo.SportFriendPageNum = resPlayerFriendsInfo.SportFriendPageNum;
                    playerFriendsInfo.SportFriendTotalPage = resPlayerFriendsInfo.SportFriendTotalPage;
                }
            }
            this.needMyPosition = needMyPosition;
        };
        processor.OpenLoadAndStartThread();
    }

    public void LoadPlayerFriends(int type, int pageNum, int pageSize)
    {
        LoadPlayerFriends(type, pageNum, pageSize, false);
    }

    public void RefreshData()
    {
        if (!isInited)
        {
            init();
        }
        // The reload flags are not cleared here. Refresh clears the current mode's flag, so after
        // a synchronous load for a flagged mode, Refresh starts a further page-1 load through the
        // processor.
        if (playerFriendsInfo == null || player.NeedLoadPlayerFriend || player.NeedLoadSportFriend)
        {
            if (playerFriendsInfo == null)
            {
                // With nothing cached, page 1 of the current mode is loaded with the player's
                // position requested.
                LoadSyncPlayerFriends((int) mainScene.mainModuleScript.friendMode, 1, pageSize, true);
            }
            else
            {
                if (player.NeedLoadPlayerFriend)
                {
                    LoadSyncPlayerFriends((int) FriendMode.PlayerFriend, 1, pageSize, true);
                }
                if (player.NeedLoadSportFriend)
                {
                    LoadSyncPlayerFriends((int) FriendMode.SportFriend, 1, pageSize, true);
                }
            }
        }
        else
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        if (playerFriendsInfo != null)
        {
            FriendMode friendMode = mainScene.mainModuleScript.friendMode;
            IList<PlayerFriend> currentPlayerFriendList = null;
            int totalPage = 0;
            if (friendMode == FriendMode.PlayerFriend)
            {
                playerFriendPageNum = playerFriendsInfo.PlayerFriendPageNum;
                pageNum = playerFriendPageNum;
                currentPlayerFriendList = playerFriendsInfo.PlayerFriendList;
                totalPage = playerFriendsInfo.PlayerFriendTotalPage;
            }
            else
            {
                sportFriendPageNum = playerFriendsInfo.SportFriendPageNum;
                pageNum = sportFriendPageNum;
                currentPlayerFriendList = playerFriendsInfo.SportFriendList;
                totalPage = playerFriendsInfo.SportFriendTotalPage;
            }
            // A mode with no list yet is loaded from page 1 and drawn once the processor succeeds.
            if (currentPlayerFriendList == null)
            {
                LoadPlayerFriends((int) friendMode, 1, pageSize, true);
                return;
            }
            if (friendMode == FriendMode.PlayerFriend && player.NeedLoadPlayerFriend ||
                friendMode == FriendMode.SportFriend && player.NeedLoadSportFriend)
            {
                LoadPlayerFriends((int) friendMode, 1, pageSize, true);
                if (friendMode == FriendMode.PlayerFriend)
                {
                    player.NeedLoadPlayerFriend = false;
                }
                if (friendMode == FriendMode.SportFriend)
                {
                    player.NeedLoadSportFriend = false;
                }
                return;
            }
            int idx = 0;
            bool upShown = false;
            up.SetActive(false);
            down.SetActive(false);

            foreach (RankInfo rankInfo in rankInfoList)
            {
                rankInfo.gameObject.SetActive(false);
            }
            // Each friend takes the next row by index, so a page must not hold more friends than
            // init found rows.
            foreach (var playerFriend in currentPlayerFriendList)
            {
                rankInfoList[idx].gameObject.SetActive(true);
                rankInfoList[idx].SetViewStatus(true);
                rankInfoList[idx].SetPlayerFriend(playerFriend);
                rankInfoList[idx].Refresh();
                rankInfoList[idx].MainScene = mainScene;
                idx++;
            }
            for (int i = idx, length = rankInfoList.Count; i < length; i++)
            {
                rankInfoList[i].gameObject.SetActive(false);
                rankInfoList[i].SetViewStatus(false);
            }
            // Counts the filled rows, plus one when the up button shows and one on the last page,
            // where the down button is hidden.
            elementAmount = idx;

            if (dragPanelInitPosition == Vector3.zero)
            {
                dragPanelInitPosition = centerScaleAdaption.DragPanelInitPosition;
            }
            if (dragPanelInitClipRange == Vector4.zero)
            {
                dragPanelInitClipRange = centerScaleAdaption.DragPanelInitClipRange;
            }

            // Example: page 2 of 3 shows both buttons; page 3 of 3 shows only up.
            if (pageNum == 1)
            {
                up.SetActive(false);
            }
            else if (pageNum > 1)
            {
                up.SetActive(true);
                upShown = true;
                elementAmount++;
            }

            if (pageNum < totalPage)
            {
                down.SetActive(true);
            }
            else
            {
                down.SetActive(false);
                elementAmount++;
            }
            // The scroll is reset before the grid is repositioned, and then the panel is put back
            // at its captured start with no clip offset.
            draggablePanel.SetDragAmount(0, 0, true);
            grid.Reposition();
            panel.transform.localPosition = dragPanelInitPosition;
            panel.clipOffset = Vector2.zero;
            // Past page 1 the view moves down one cell: shifting the panel up and the clip offset
            // down by the same amount scrolls the content without moving the visible window.
            if (pageNum > 1)
            {
                panel.clipOffset = new Vector2(0, -grid.cellHeight);
                Vector3 localPosition = draggablePanel.transform.localPosition;
                localPosition.y += grid.cellHeight;
                panel.transform.localPosition = localPosition;
            }
            if (needMyPosition)
            {
                // Stays 0 if the player is not on this page.
                int myIndex = 0;
                for (int i = 0; i < currentPlayerFriendList.Count; i++)
                {
                    if (currentPlayerFriendList[i].PlayerId.Equals(Player.Instance.Id))
                    {
                        myIndex = i;
                        break;
                    }
                }
                // Whole rows that fit in the clip height, e.g. 500 / 100 = 5.
                int visibleRows = (int) panel.baseClipRegion.w/(int) grid.cellHeight;
                if (currentPlayerFriendList.Count > visibleRows)
                {
                    // Scrolls one row per step until the player's row is the last visible one.
                    // With 5 visible rows and myIndex 7, steps i = 0, 1 and 2 scroll and i = 3
                    // stops, moving 3 rows so that rows 3 to 7 show.
                    for (int i = 0; i < currentPlayerFriendList.Count; i++)
                    {
                        if (myIndex - i < visibleRows)
                        {
                            break;
                        }
                        Vector2 clipOffset = panel.clipOffset;
                        clipOffset.y -= grid.cellHeight;
                        panel.clipOffset = clipOffset;
                        Vector3 localPosition = draggablePanel.transform.localPosition;
                        localPosition.y += grid.cellHeight;
                        panel.transform.localPosition = localPosition;
                    }
                }
            }
            isFirstRefresh = false;
            draggablePanel.panel.Refresh();
        }
    }

    public void LoadMyLocationFriends()
    {
    }

    /// <summary>
    /// Destroys every row's object and empties both lists.
    /// </summary>
    private void DestoryRankInfoListElement()
    {
        foreach (var rankInfo in rankInfoList)
        {
            Destroy(rankInfo.gameObject);
        }
        rankInfoList.Clear();
        playerFriendList.Clear();
    }

    /// <summary>
    /// Handles taps from the gesture system, acting only when the tapped object's first child
    /// widget is visible in the list panel, so rows scrolled out of the clip area are ignored.
    /// </summary>
    private void OnTap(TapGesture gesture)
    {
        GameObject selection = gesture.Selection;

        if (selection != null)
        {
            UIWidget selectionWidget = selection.GetComponentInChildren<UIWidget>();
            if (selectionWidget != null && panel.IsVisible(selectionWidget))
            {
                string name = selection.name;
                // Dispatch is by object name: rows start with "RankInfo", and "_Up" and "RDown"
                // page back and forward without asking for the player's position.
                if (name.StartsWith("RankInfo"))
                {
                    selection.GetComponent<RankInfo>().OpenPersonInfo();
                }
                else if (name.Equals("SendLiveButton"))
                {
                    selection.GetComponent<SendLiveScript>().SendLive();
                }
                else if (name.Equals("_Up"))
                {
                    pageNum--;
                    LoadPlayerFriends((int) mainScene.mainModuleScript.friendMode, pageNum, pageSize);
                }
                else if (name.Equals("RDown"))
                {
                    pageNum++;
                    LoadPlayerFriends((int) mainScene.mainModuleScript.friendMode, pageNum, pageSize);
                }
            }
        }
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive objects by default, so the rows must be active when
    /// this first runs. It then gives each row MainScene, which RankInfo.Refresh needs, and hides
    /// the rows.
    /// </summary>
    private void init()
    {
        player = Player.Instance;
        rankInfoList = gameObject.GetComponentsInChildren<RankInfo>();
        foreach (RankInfo rankInfo in rankInfoList)
        {
            rankInfo.MainScene = mainScene;
            rankInfo.gameObject.SetActive(false);
        }
        panel = draggablePanel.gameObject.GetComponent<UIPanel>();
        isInited = true;
    }

    private void OnStart()
    {
    }
}
