/*
 * Shows notices from ResourcesMgr as one NoticeLabel per notice under a grid, one group at a time.
 * isHasNotice collects notices whose id is above the last one shown, continuing while the next
 * notice has the same Type. ShowNotice destroys the previous labels and clones the prefab for each
 * collected notice. ConfirmFuction moves to the next group; when none remains, the notice object
 * is hidden and the main scene's notice module closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoticeLabelMgr : MonoBehaviour {
    public NoticeLabel noticePre;
    public GameObject noticeObj;
    public MainSceneScript mainSceneScript;
    public GameObject grid;

    private int lastNoticeId;
    private List<Notice> noticeList = new List<Notice>();
    private List<NoticeLabel> noticeLabelList = new List<NoticeLabel>();
    private List<Notice> typeNoticeList = new List<Notice>();

	// Use this for initialization
	void Start () {
        // Holds ResourcesMgr's list itself rather than a copy, so changes to it show on the next
        // check.
        noticeList = ResourcesMgr.Instance.NoticeList;
        checkNotice();
	}

    private void checkNotice()
    {
        if (isHasNotice())
        {
            noticeObj.SetActive(true);
            ShowNotice();
        }
        else
        {
            noticeObj.SetActive(false);
            mainSceneScript.CloseNoticeModule();
        }
    }

    private bool isHasNotice()
    {
        // Reset on each check so only the current group is shown.
        typeNoticeList.Clear();
        for (int i = 0; i < noticeList.Count; i++)
        {
            if (noticeList[i].Id > lastNoticeId)
            {
                lastNoticeId = noticeList[i].Id;
                typeNoticeList.Add(noticeList[i]);
                if ((i + 1) < noticeList.Count && noticeList[i].Type == noticeList[i + 1].Type)
                {
                    continue;
                }
                else if ((i + 1) < noticeList.Count && noticeList[i].Type != noticeList[i + 1].Type)
                {
                    return true;
                }
                return true;
            }
        }
        return false;
    }

    private void ShowNotice()
    {
        Clear();
        foreach (Notice notice in typeNoticeList)
        {
            GameObject noticeLableObj = Instantiate(noticePre.gameObject) as GameObject;
            noticeLableObj.transform.parent = grid.transform;
            // Copies the prefab's scale because parenting keeps the world scale.
            noticeLableObj.transform.localScale = noticePre.gameObject.transform.localScale;
            noticeLableObj.SetActive(true);
            NoticeLabel noticeLableScript = noticeLableObj.GetComponent<NoticeLabel>();
            // Assigned after activation but before the label's Start, which reads it.
            noticeLableScript.notice = notice;
            noticeLabelList.Add(noticeLableScript);
        }
        noticePre.gameObject.SetActive(false);
    }

    private void Clear()
    {
        foreach (NoticeLabel noticeLable in noticeLabelList)
        {
            Destroy(noticeLable.gameObject);
        }
        noticeLabelList.Clear();
    }

    public void ConfirmFuction()
    {
        checkNotice();
    }
}
