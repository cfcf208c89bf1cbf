/*
 * Opens the panel by moving it to the local origin and activating it; Close returns it to the
 * position recorded in Start and deactivates it.
 */
using UnityEngine;

public class RewardModuleScript : BaseModuleScript
{
    private Vector3 initPosition;
    public UIPanel panel;//拖拽面板
    public UIPanel everdayTaskPanel;
    public UIPanel rewardPanel;
    public UIPanel uiPanel;
    void Start()
    {
        initPosition = transform.localPosition;
    }

    void Update()
    {

    }

    public override void Open()
    {
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
    }

    public override void Close()
    {
        transform.localPosition = initPosition;
        gameObject.SetActive(false);
    }
}
