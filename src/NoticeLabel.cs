/*
 * Fills one notice entry when it starts and places it below headTransfrom by the notice's
 * StartLine and EndLine; if no notice is assigned by then, it does nothing.
 */
using UnityEngine;

public class NoticeLabel : MonoBehaviour {
    public Notice notice;
    public UILabel titleLabel;
    public UILabel timeLabel;
    public UILabel contentLabel;
    public UISprite lineSprite;
    public Transform headTransfrom;
    public BoxCollider boxCollider;
    public GameObject RemarksLabel ;

	// Use this for initialization
	void Start () {
        if (notice != null)
        {
            boxCollider.size = new Vector3(427.8f, (notice.EndLine - notice.StartLine) * 35f, 1f);
            gameObject.transform.localPosition = headTransfrom.localPosition - new Vector3(0, 381, 0) - new Vector3(0, notice.StartLine * 20f, 0);
            titleLabel.text = notice.Title;
            timeLabel.text = string.Format("{0:M月d日H点}", notice.StartTime) + "~" + string.Format("{0:M月d日H点}", notice.EndTime);
            contentLabel.text = notice.Content;

            // The divider sits 320 plus EndLine units below the head, and the remarks label sits
            // 50 above the divider.
            lineSprite.gameObject.transform.localPosition = headTransfrom.localPosition - new Vector3(0, 320, 0) - new Vector3(0, notice.EndLine, 0);
            RemarksLabel.gameObject.transform.localPosition = lineSprite.gameObject.transform.localPosition + new Vector3(0, 50, 0);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
