/*
 * Opens and closes the main ranking module together with its frame, and refreshes the rank list
 * through RankInfoMgr.RefreshData on each Open. Its friendMode starts as SportFriend, and RankInfo
 * and RankInfoMgr read it to choose which list and which scores to show.
 */
using UnityEngine;

public class MainModuleScript : BaseModuleScript
{
    public RankInfoMgr rankInfoMgr;
    public GameObject mainModuleFrame;
    public UIPanel mainFramePanel;
    public FriendModeButtonScript sportFriendModeButton;
    public FriendModeButtonScript playerFriendModeButton;
    public AddFriendScript addFriendScript;

    public FriendMode friendMode = FriendMode.SportFriend;

    private void Start()
    {
        sportFriendModeButton.Refresh(true);
        playerFriendModeButton.Refresh(false);
    }

    private void Update()
    {
    }

    public override void Open()
    {
        gameObject.SetActive(true);
        mainModuleFrame.SetActive(true);
        Refresh();
    }

    public override void Close()
    {
        gameObject.SetActive(false);
        mainModuleFrame.SetActive(false);
    }

    public void Refresh()
    {
        rankInfoMgr.RefreshData();
    }

    public void OpenAddFriend()
    {
        addFriendScript.Open();
    }
}
