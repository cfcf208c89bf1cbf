/*
 * Handles purchase results that arrive as pay-code strings. On success it finds the goods with
 * that pay code, credits them through the player DAO, broadcasts a refresh event chosen by the
 * goods, and opens the bonus dialog with what was granted. On failure it can broadcast a resume
 * event for one skill. Only the first receiver instance is kept across scene loads.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AndroidMMReceiver : MonoBehaviour
{
	public BonusDialog dialog;
    /// <summary>
    /// Static, so the flag outlives scene changes: the first receiver to start keeps itself alive,
    /// and any later copy destroys itself.
    /// </summary>
    private static bool isStarted = false;
	
	void Start () {
		if (!isStarted)
		{
			DontDestroyOnLoad(gameObject);
			isStarted = true;
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void Update () {
	}
	
	
	//购买成功之后加工具，跳转到下一窗口
	void BuySucc (string payCode)
	{
		// Stays null unless some goods entry matches, so the dialog opens only after a credited
		// purchase; goods 51, 52 and 53 return early and never open it.
		Dictionary<int, int> dic = null;
		
		Debug.Log("zuma AndroidMMReceiver: " + payCode);
		foreach (Goods goods in ResourcesMgr.Instance.GoodsList)
		{
			if (payCode.Equals(goods.PayCode))
			{
				Player player = Player.Instance;
				dic = player.GetPlayerDao().BuyGoods(player, goods);
				
				if (goods.Id == 51 || goods.Id == 52  || goods.Id == 53)
				{
					
					Messenger.Broadcast("RefreshText");
					return;
				}
				else
				{
					if (goods.ItemType == ItemType.Cannon)
					{
						Messenger.Broadcast("RefreshCannonRole");				
					}
					else if (goods.Id == 45)
					{
						Messenger.Broadcast("BuyGiftDialogClose");				
					}
					else if(goods.ItemType == ItemType.Skill)
					{
						Item item = ResourcesMgr.Instance.GetItem(goods.ItemId);
						//吃下时光丸，时间继续向下减少
						if (item.SkillId == 17)
						{
							Messenger.Broadcast("ReLife"); 
						}
					}
				}
				// Stops at the first match, so a pay code shared by several goods credits only one
				// of them.
				break;
			}
		}
		if (dic != null)
		{
			dialog.Open(dic);
		}
	}
	
	
	void BuyFail (string payCode)
	{
		Debug.Log("zuma pay BuyFail: " + payCode);
		// Unlike BuySucc this loop does not break, so every goods entry with the pay code is
		// checked.
		foreach (Goods goods in ResourcesMgr.Instance.GoodsList)
		{
			if (payCode.Equals(goods.PayCode))
			{
				Item item = ResourcesMgr.Instance.GetItem(goods.ItemId);
				//吃下时光丸，时间继续向下减少
				if (item.SkillId == 17)
				{
					Messenger.Broadcast("TimeContinue"); 
				}
			}
		}		
	}
}
