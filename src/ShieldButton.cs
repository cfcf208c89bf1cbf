/*
 * Full-screen touch blocker that stays hidden at zero scale and is shown by scaling to the
 * screen's pixel size.
 */
using UnityEngine;

public class ShieldButton : MonoBehaviour
{
    private Vector3 realScale;
    private BoxCollider box;

    // Use this for initialization
    void Start()
    {
        // Screen size is read once here, so later resolution changes won't resize the blocker.
        realScale = new Vector3(Screen.width, Screen.height, 1);
        box = GetComponent<BoxCollider>();
        // Zero scale hides the blocker before OpenShieldButton first restores realScale.
        gameObject.transform.localScale = Vector3.zero;
    }

    public BoxCollider BoxCollider
    {
        get { return box; }
    }

    /// <summary>
    /// 打开wait遮罩
    /// </summary>
    public void OpenShieldButton()
    {
        gameObject.transform.localScale = realScale;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭wait遮罩
    /// </summary>
    public void CloseShieldButton()
    {
        // Zeroing the scale and deactivating together take the blocker out of view and out of
        // touch handling.
        gameObject.transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
