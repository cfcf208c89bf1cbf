/*
 * On Start, also in edit mode, sets the renderer's material render queue; in play mode it can then
 * disable itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ChangeRenderQue : MonoBehaviour {
	
	public int renderQueue = 4000;
	public bool runOnlyOnce = true;
	
	// Use this for initialization
	void Start () {
		if (this.renderer != null && this.renderer.sharedMaterial != null)
		{
			// sharedMaterial is shared, so every renderer using this material gets the new queue.
			this.renderer.sharedMaterial.renderQueue = renderQueue;
	
		}
	
		if (this.runOnlyOnce && Application.isPlaying)
		{
			this.enabled = false;	
		}
	}
	
}
