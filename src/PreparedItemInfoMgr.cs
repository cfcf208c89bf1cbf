/*
 * Rebuilds the skill goods list on the prepare screen. Old rows are destroyed, then one
 * PreparedItemInfo clone is made for each shop-visible skill goods whose ItemId is 0 or more.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreparedItemInfoMgr : MonoBehaviour {
	public PreparedItemInfo preparedItemInfo;
	public UIGrid grid;

	public UIScrollView scrollView;
	 
	private List<PreparedItemInfo> preparedItemInfoList = new List<PreparedItemInfo>();

	// Use this for initialization
	void Start () {
		preparedItemInfo.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Refresh() {
		List<Goods> goodsList = ResourcesMgr.Instance.GoodsList;
		foreach (PreparedItemInfo pi in preparedItemInfoList) {
			Destroy(pi.gameObject);
		}
		preparedItemInfoList.Clear ();
		foreach (Goods goods in goodsList) {
			if (goods.ItemId >= 0 && goods.ItemType == ItemType.Skill && goods.ShowInShop == true) {
				GameObject go = Instantiate(preparedItemInfo.gameObject) as GameObject;
				go.SetActive(true);
				go.transform.parent = gameObject.transform;
				go.transform.localScale = Vector3.one;
				PreparedItemInfo pii = go.GetComponent<PreparedItemInfo>();
				// Goods is set before the clone's Start runs, because Start reads it.
				pii.Goods = goods;
				preparedItemInfoList.Add(pii);
			}
		}
		// The grid lays out on its next update, and the scroll view is reset to the start.
		grid.repositionNow = true;
		scrollView.SetDragAmount (0, 0, false);
		scrollView.panel.Refresh ();
	}
}
