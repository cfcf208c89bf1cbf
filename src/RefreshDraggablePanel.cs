/*
 * Keeps culling on the container panel off except briefly after a drag: onDragFinished turns it
 * on, and Update turns it off again on the next even frame count.
 */
using UnityEngine;

public class RefreshDraggablePanel : MonoBehaviour {
    public UIScrollView draggablePanel;
    public UIPanel containerPanel;
    private int count;
	// Use this for initialization
	void Start () {
        draggablePanel.onDragFinished = delegate()
        {
            containerPanel.cullWhileDragging = true;
        };
	}
	
	// Update is called once per frame
	void Update () {
        count++;
        if (containerPanel.cullWhileDragging && count % 2 == 0)
        {
            containerPanel.cullWhileDragging = false;
        }
	}
}
