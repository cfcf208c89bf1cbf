/*
 * Buy-module panel that is shown by moving it to the parent origin and activating it, hidden by
 * restoring its starting position and deactivating it, and that refreshes its item list and title
 * for a chosen item type.
 */
using UnityEngine;

public class BuyModuleScript : BaseModuleScript {
	private Vector3 initPosition;
	
	private ItemType itemType;
	
	public GameObject itemInfoObj;
	public ItemInfoMgr itemInfoMgr;
	private ItemInfoMgr tmpItemInfoMgr;
	public TitleMgr titleMgr;
	
	// Use this for initialization
	void Start () {
		initPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void Open()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		gameObject.SetActive(true);
	}
	
	public override void Close()
	{
		transform.localPosition = initPosition;
		gameObject.SetActive(false);		
	}
	
	public void ShowItemInfoList(ItemType itemType)
	{
		// Refreshes only when the type changes, so clicking the tab that is already shown does
		// nothing.
		if (this.itemType != itemType)
		{	
			this.itemType = itemType;
			itemInfoMgr.Refresh(itemType);      
			titleMgr.Refresh(itemType);			
		}
	}

}
