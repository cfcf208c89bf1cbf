/*
 * Builds the shop list for one item type. Refresh destroys the previous entries and cloned grid,
 * then clones a fresh grid from the template. It fills that grid with an ItemInfo clone for every
 * shop-visible goods of the type. The scroll panel is reset to its start position with zero clip
 * offset before and after filling.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemInfoMgr : MonoBehaviour {
	public GameObject itemInfoObj;
	public UIGrid grid;
	private UIGrid tmpGrid;
	public UIPanel panel;
	private Vector3 initPosition;
	private Vector4 initClipRange;
	public UIScrollView scrollView;

	private List<GameObject> itemInfoList = new List<GameObject>();

	void Start () {
		itemInfoObj.SetActive(false);
		initPosition = panel.transform.localPosition;
	}

	void Update () {
	
	}

	public void LoadItemInfoList(ItemType itemType){
		// Without a cloned grid there is nowhere to put entries, so the call goes through Refresh,
		// which creates one and calls back here.
		if(tmpGrid == null){
			Refresh(itemType);
			return;
		}
		List<Goods> goodsList = ResourcesMgr.Instance.GoodsList;
		foreach(Goods goods in goodsList){
			// Only goods flagged ShowInShop are listed.
			if(goods.ItemType == itemType && goods.ShowInShop){
				GameObject itemGameObject = (GameObject)Instantiate(itemInfoObj,itemInfoObj.transform.localPosition,itemInfoObj.transform.localRotation);
				itemGameObject.transform.parent = tmpGrid.transform;
				itemGameObject.transform.localScale = itemInfoObj.transform.localScale;
				itemGameObject.SetActive(true);
				
				ItemInfo itemInfo = itemGameObject.GetComponent<ItemInfo>();
				// The goods are set right after cloning, before the clone's Start, so the ItemInfo
				// has them when it draws.
				itemInfo.SetGoods(goods);
				itemInfoList.Add(itemGameObject);
			}
		}
		tmpGrid.Reposition();
	}

	public void Refresh(ItemType itemType){
		DestoryItemInfoList();
		initPanel();
		GameObject objGrid = (GameObject)Instantiate(grid.gameObject);
		objGrid.transform.parent = grid.transform.parent;
		objGrid.transform.localPosition = grid.transform.localPosition;
		objGrid.transform.localScale = grid.transform.localScale;
		tmpGrid = objGrid.GetComponent<UIGrid>();
		LoadItemInfoList(itemType);
		initPanel();
	}

	public void DestoryItemInfoList(){
		foreach(GameObject itemInfo in itemInfoList){
			Destroy(itemInfo);
		}
		itemInfoList.Clear();
		if(tmpGrid!=null){
			// The cloned grid that held the entries is destroyed along with them.
			Destroy(tmpGrid.gameObject);
		}
	}
	private void initPanel(){
		// initPosition is captured in Start, so a reset before Start moves the panel to the zero
		// vector.
		panel.transform.localPosition = initPosition;
		panel.clipOffset = Vector2.zero;
	}
}
