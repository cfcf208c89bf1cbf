/*
 * Drives the cannon selection screen, keeping the selected cannon in choiceCannon. Arrow buttons,
 * finished drags and the "RefreshCannonModule" message all route through RefreshCannonModule. That
 * method pushes the selection to the info panel, skill panel, indicator dots and buy button.
 * ConfirmButton buys or upgrades the selection, then refreshes the currency displays and
 * broadcasts the same message. Close saves the player and syncs the main cannon button sprite.
 * Voice sounds named "t" plus a number are stopped before another plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class CannonModuleScript : BaseModuleScript {

	//上手转
	public GameObject leftButton;
	//下手转
	public GameObject rightButton;
	//炮台切换标识
	public CannonChoicePoints cannonChoicePoints;
	//炮台列表
	public CannonInfoMgr cannonInfoMgr;
	public CannonSkillInfo cannonSkillInfo;
	//购买升级按钮
	public CannonBuyButton buyButton;
	//炮台简介
	public CannonInfo cannonInfo;
	
	public UIScrollView draggablePanel;
	//钻石模块
	public DiamondInfosScript diamondInfo;
	//金币模块
	public GoldInfosScript goldInfo;
	
	//炮台模块的初始位置
	private Vector3 initPosition;
	//界面选中炮台
	private Cannon choiceCannon;
    public Dialog dialog;
	public MainSceneScript mainSceneScript;
	public GameObject LevelUpAnim;
	public UIDragScrollView dragScroll;
	public UIPanel animPanel;
	public UIPanel cannonSpritePanel;
	public UIPanel uiPanel;
	public GoldItemMgr goldItemMgr;
	public UISprite cannonBtnSprite;
	private bool isAnimation;
	private bool isLevelUp;

	public NetThreadProcessor processor = new NetThreadProcessor();



	void Awake(){
		dragScroll.enabled = true;
		base.Awake();
	}

	// Use this for initialization
	void Start () {
		SoundMgr.Instance.LoadSound("t1");
		SoundMgr.Instance.LoadSound("t2");
		SoundMgr.Instance.LoadSound("t3");
		SoundMgr.Instance.LoadSound("t4");
		// Remembers the module's starting position, whereas Open always moves the module to zero.
		initPosition = gameObject.transform.localPosition;

		List<Cannon> cannons = ResourcesMgr.Instance.CannonList;
		Player player = Player.Instance;
		// choiceCannon is set first so that each RightButton call steps the scroll from that
		// cannon until the player's current cannon is reached. If no cannon matches, choiceCannon
		// ends on the last cannon in the list.
		foreach(Cannon cannon in cannons){
			choiceCannon = cannon;
			if(player.CurCannonId == cannon.Id){
				PlayerCannon playerCannon = player.GetCurPlayerCannon();
				cannonInfo.Refresh(cannon);
				buyButton.Refresh(cannon,playerCannon);
				cannonSkillInfo.Refresh(cannon,playerCannon);
				cannonChoicePoints.ChoicePoint(choiceCannon.Order);
				break;
			}else{
				RightButton();
			}
		}
		
		// After a drag ends, the view is re-centered first so that GetCurrentCannon reads the
		// snapped child, and then the panels are refreshed for it.
		draggablePanel.onDragFinished = ()=>{
			cannonInfoMgr.Recenter();
			choiceCannon = cannonInfoMgr.GetCurrentCannon();
			RefreshCannonModule();
			CloseAllRoleSound();
		};
		SoundMgr.Instance.LoadSound("levelup");
		// Any code, including ConfirmButton, can redraw this screen by broadcasting this message
		// name.
		Messenger.AddListener("RefreshCannonModule",RefreshCannonModule);
	}

	void OnDestroy(){
	}
	// Update is called once per frame
	void Update () {
		processor.Process();
	}

	private void PlayRoleSound(){
		RefreshCannonModule();
		// The sound name is "t" plus the cannon Id, so Id 3 plays "t3".
		SoundMgr.Instance.PlaySound("t"+choiceCannon.Id,false);
	}


	//打开
	public override void Open(){
		gameObject.SetActive(true);
		gameObject.transform.localPosition = Vector3.zero;
		dragScroll.enabled = true;
		animPanel.Refresh();
		uiPanel.Refresh();
		cannonSpritePanel.Refresh();
		// The refresh and voice play run shortly after opening, through Invoke rather than a
		// direct call.
		Invoke("PlayRoleSound",0.01f);
	}
	//关闭
	public override void Close(){
		// Syncs the main cannon button with CurCannonId, which RefreshCannonModule updates
		// whenever an owned cannon is selected.
		if(!("btn_cannon_"+Player.Instance.CurCannonId).Equals(cannonBtnSprite.name)){
			cannonBtnSprite.spriteName = "btn_cannon_"+Player.Instance.CurCannonId;
		}
		gameObject.SetActive(false);
		CloseAllRoleSound();
		Player player = Player.Instance;
		// Closing persists the player, including the CurCannonId set while browsing.
		player.GetPlayerDao().SaveData(player);
	}

	//按下左手转
	public void LeftButton(){
		List<Cannon> cannons = ResourcesMgr.Instance.CannonList;
		if(choiceCannon.Order > cannons[0].Order){
			int index = 0;
			// Counts the cannons whose Order is below the selection, then subtracts one at the
			// first that is not. With a selection at index 2, this counts 2, breaks at index 2 and
			// yields 1.
			for(int i=0;i<cannons.Count;i++){
				Cannon item = cannons[i];
				if( (item.Order) < choiceCannon.Order){
					index++;
				}else{
					index--;
					break;
				}
			}
			// The scroll amount is index / (count - 1), so with 4 cannons, index 1 scrolls to one
			// third.
			draggablePanel.SetDragAmount((index)/(cannons.Count-1f),1,false);
			cannonInfoMgr.Recenter();
			choiceCannon = cannons[index];
			CloseAllRoleSound();
			// The voice name here uses the list index plus one, while PlayRoleSound uses the
			// cannon Id.
			SoundMgr.Instance.PlaySound("t"+(index+1),false);

			RefreshCannonModule();
			CancelAnim();
		}
	}
	//按下右手转
	public void RightButton(){
		List<Cannon> cannons = ResourcesMgr.Instance.CannonList;
		if(choiceCannon.Order < cannons[cannons.Count-1].Order){
			int index = cannons.Count-1;
			// Mirrors LeftButton by counting down from the last index past every cannon with a
			// higher Order, then adding one. With 4 cannons and the selection at index 1, indices
			// 3 and 2 bring index down to 1, index 1 breaks, and the result is 2.
			for(int i = cannons.Count-1;i>=0;i--){
				Cannon item = cannons[i];
				if( (item.Order) > choiceCannon.Order){
					index--;
				}else{
					index++;
					break;
				}
			}
			draggablePanel.SetDragAmount(index/(cannons.Count-1f),1,false);
			cannonInfoMgr.Recenter();
			choiceCannon = cannons[index];
			CloseAllRoleSound();
			SoundMgr.Instance.PlaySound("t"+(index+1),false);

			RefreshCannonModule();
			CancelAnim();
		}
	}

	//关闭所有角色的声音
	private void CloseAllRoleSound(){
		SoundMgr.Instance.StopSound("t1");
		SoundMgr.Instance.StopSound("t2");
		SoundMgr.Instance.StopSound("t3");
		SoundMgr.Instance.StopSound("t4");
	}

	//按下选中按钮
	public void ConfirmButton(){
		try{
			Player player = Player.Instance;
			PlayerDAO playerDAO = player.GetPlayerDao();
			// A null result means the player does not own the selected cannon, so it is bought
			// instead of upgraded.
			PlayerCannon playerCannon = player.GetPlayerCannon(choiceCannon.Id);
			if(playerCannon == null){
				Goods tmpGoods = null;
				foreach(Goods goods in ResourcesMgr.Instance.GoodsList){
					Debug.Log(goods.ItemType);
					if(goods.ItemType == ItemType.Cannon){
						Item item = ResourcesMgr.Instance.GetItem(goods.ItemId);
						if(item.CannonId == choiceCannon.Id){
							tmpGoods = goods;
							break;
						}
					}
				}
				Debug.Log(tmpGoods.PaymentType);
				if(tmpGoods.PaymentType == PaymentType.Cash){
					if(player.testMode){
						playerDAO.BuyGoods(player,tmpGoods);
					}else{
						// In non-test mode, cash goods go to the Android purchase controller with
						// no load indicator.
						AndroidPurchaseController.Instance.PurchaseUseCash(tmpGoods,null);
					}
				}else{
					playerDAO.BuyGoods(player,tmpGoods);
				}
				// isLevelUp only decides whether the level-up animation plays; the sound and the
				// broadcast run on both paths.
				isLevelUp = false;
			}else{
				isLevelUp = true;
				// The returned level is copied onto the player's existing cannon object and then
				// clamped to the cannon's MaxLevel.
				PlayerCannon newPlayerCannon = playerDAO.UpgradeCannon(player,playerCannon);
				playerCannon.Level = newPlayerCannon.Level;
				//如果等级大于炮台的最大等级则设置为炮台的最大等级
				if(choiceCannon.MaxLevel < playerCannon.Level){
					playerCannon.Level = choiceCannon.MaxLevel;
				}
			}
			if(isLevelUp){
				LevelUpAnimPlay();
			}
			goldInfo.Refresh();
			diamondInfo.Refresh();
			SoundMgr.Instance.PlaySound("levelup",false);
			Messenger.Broadcast("RefreshCannonModule");
		}catch(ResponseException e){
			dialog.Open(e,()=>{
				goldItemMgr.Open();
			});
		}
	}

	/// <summary>
	/// Both branches set up the animation the same way, but the second first tears down a running
	/// one so that a repeated confirm restarts it. CancelInvoke drops pending invokes on this
	/// object before CancelAnim is scheduled one second later.
	/// </summary>
	private void LevelUpAnimPlay(){
		if(!isAnimation){
			LevelUpAnim.gameObject.SetActive(true);
			isAnimation = true;
			UISpriteAnimation animation = LevelUpAnim.AddComponent<UISpriteAnimation>();
			animation.framesPerSecond = 20;
			animation.loop = false;
			CancelInvoke();
			Invoke("CancelAnim",1);
		}else{
			CancelAnim();
			LevelUpAnim.gameObject.SetActive(true);
			isAnimation = true;
			UISpriteAnimation animation = LevelUpAnim.AddComponent<UISpriteAnimation>();
			animation.framesPerSecond = 20;
			animation.loop = false;
			CancelInvoke();
			Invoke("CancelAnim",1);
		}
	}
	private void CancelAnim(){
		isAnimation = false;
		// Removes the added animation component and resets the sprite to the atlas's first sprite,
		// so the next run starts from that frame.
		Destroy(LevelUpAnim.GetComponent<UISpriteAnimation>());
		UISprite sprite = LevelUpAnim.GetComponent<UISprite>();
		sprite.spriteName = sprite.atlas.spriteList[0].name;
		LevelUpAnim.SetActive(false);
	}

	/// <summary>
	/// Selecting an owned cannon also makes it the player's current cannon, while an unowned one
	/// only updates the display.
	/// </summary>
	private void RefreshCannonModule(){
		PlayerCannon playerCannon = Player.Instance.GetPlayerCannon(choiceCannon.Id);
		cannonInfo.Refresh(choiceCannon);
		cannonSkillInfo.Refresh(choiceCannon,playerCannon);
		cannonChoicePoints.ChoicePoint(choiceCannon.Order);
		buyButton.Refresh(choiceCannon,playerCannon);
		if(playerCannon != null){
			Player.Instance.CurCannonId = choiceCannon.Id;
		}
		// Scans for the lowest and highest Order, starting from 9999 and 0. The first cannon hides
		// the left arrow and the last hides the right arrow, and with a single cannon only the
		// minimum branch applies.
		int maxOrder = 0;
		int minOrder = 9999;
		foreach(Cannon cannon in ResourcesMgr.Instance.CannonList){
			if(cannon.Order < minOrder){
				minOrder = cannon.Order;
			}
			if(cannon.Order > maxOrder){
				maxOrder = cannon.Order;
			}
		}
		if(choiceCannon.Order == minOrder){
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(true);
		}else if(choiceCannon.Order == maxOrder){
			rightButton.gameObject.SetActive(false);
			leftButton.gameObject.SetActive(true);
		}else{
			leftButton.gameObject.SetActive(true);
			rightButton.gameObject.SetActive(true);
		}
	}
	private void OnSwipe(SwipeGesture gesture){
	}
}
