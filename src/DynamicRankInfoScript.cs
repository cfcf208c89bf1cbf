/*
 * Keeps only the ranking rows near the visible part of a clipped scroll panel active. It toggles
 * RankInfoMgr's gameObjectList each time the clip moves, through the OnMove hook set in Start.
 */
using UnityEngine;

public class DynamicRankInfoScript : MonoBehaviour {
	public UIPanel panel;
	public RankInfoMgr rankInfoMgr;
	public UIGrid grid;
	// Use this for initialization
	void Start () {
		panel.onClipMove = OnMove;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnMove(UIPanel panel)
	{
		Vector4 baseClipRegion = panel.baseClipRegion;
		int cellHeight = (int)grid.cellHeight;
		// Number of rows scrolled past. For example, a clip offset of -250 with a cell height of
		// 100 gives 2.
		int hideCount = Mathf.Abs ((int)panel.clipOffset.y / cellHeight);
		int height = (int)baseClipRegion.w;
		// Rows kept active are the visible height over the cell height, plus two spare, so 400 /
		// 100 + 2 gives 6.
		int emptyGrid = height / cellHeight + 2;
		int gridCount = rankInfoMgr.gameObjectList.Count;
		int count = 0;
		int index = 0;
		int showCount = 0;
		for (; index < gridCount; index++) {
			if (index >= hideCount && showCount < emptyGrid) {
				if (!rankInfoMgr.gameObjectList [index].activeSelf) {
					NGUITools.SetActive (rankInfoMgr.gameObjectList [index], true, false);
				}
				showCount ++;
				count ++;
			} else {
				NGUITools.SetActive (rankInfoMgr.gameObjectList [index], false, false);
			}
		}
		// Near the end of the list fewer rows remain after hideCount. The shortfall is filled by
		// re-enabling rows just above it, walking upward.
		if (count < emptyGrid) {
			int restGridCount = emptyGrid - count ;
			for(int i = hideCount - 1, j = 0; i >=0 && j < restGridCount; i --, j ++) {
				NGUITools.SetActive(rankInfoMgr.gameObjectList[i], true, false);
			}
		}
	}
}
