/*
 * Shows notices from ResourcesMgr in a text list, one group at a time. hasNotice walks the list
 * and appends each notice whose id is above the last one shown. It keeps going while the next
 * notice has the same Type and stops after the first whose next differs. confirmFuction clears the
 * list and shows the next group; when none is left, the object is hidden and the notice module
 * closed.
 */
using UnityEngine;

public class NoticeController : MonoBehaviour {
    public UITextList testList;
    public GameObject noticeObj;
    public UIScrollBar scrollBar;
    public MainSceneScript mainSceneScript;
    private int lastNoticeId;

	void Start () {	    
		CheckNotice();
    }
    private void CheckNotice()
    {
        if (hasNotice())
        {
            noticeObj.SetActive(true);
            // A bar size of 1 means the content fits, so the scrollbar is hidden.
            if (scrollBar.barSize == 1)
            {
                scrollBar.gameObject.SetActive(false);
            }
            else
            {
                scrollBar.gameObject.SetActive(true);
            }
        }
        else
        {
            noticeObj.SetActive(false);
            mainSceneScript.CloseNoticeModule();
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
    private bool hasNotice() {
        System.Collections.Generic.List<Notice> massNoticeList = ResourcesMgr.Instance.NoticeList;
        for (int i = 0; i < ResourcesMgr.Instance.NoticeList.Count; i++)
        {
            // Relies on ids rising through the list. With types A, A, B and ids 1, 2, 3, the first
            // call shows 1 and 2, the next shows 3, and the third finds none.
            if (massNoticeList[i].Id > lastNoticeId)
            {
                lastNoticeId = massNoticeList[i].Id;
                testList.Add("[00FF7F]" + massNoticeList[i].Title);
                testList.Add(" ");
                // Start and end times are shown as month, day and hour.
                testList.Add("[00FFFF]时间： [FFFF00]" + string.Format("{0:M月d日H点}", massNoticeList[i].StartTime) +"~"+ string.Format("{0:M月d日H点}", massNoticeList[i].EndTime));
                testList.Add(" ");
                testList.Add("[00FFFF]内容： [F7F7F7]" + massNoticeList[i].Content);
                if ((i + 1) < massNoticeList.Count && massNoticeList[i].Type == massNoticeList[i + 1].Type)
                {
                    testList.Add(" ");
                    testList.Add(" ");
                    testList.Add(" ");
                    continue;
                }
                else if ((i + 1) < massNoticeList.Count && massNoticeList[i].Type != massNoticeList[i + 1].Type)
                {
                    return true;
                }
                return true;
            }
        }
        return false;
    }

    public void confirmFuction()
    {
        testList.Clear();
        CheckNotice();
    }


}
