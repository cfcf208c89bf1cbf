/*
 * Shows a dialog that lists item rewards. Open expands gift-type items into their contents, merges
 * repeated item ids by summing their amounts, and spawns one EverydayBonus entry per id under a
 * grid. If nothing is left after expansion, the dialog closes at once through ConfirmButton.
 * OpenCannonBonus and cannonButton show and hide a separate cannon view instead of the background
 * view. CloseTime records when ConfirmButton last ran.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BonusDialog : MonoBehaviour
{
    public EverydayBonus bonusPre;

    public UIGrid grid;

    public GameObject bgObj;
    public GameObject cannonObj;

    private Dictionary<int, int> bonusDic = new Dictionary<int, int>();

    private List<EverydayBonus> bonusList = new List<EverydayBonus>();
    
    private DateTime closeTime;

    public void OpenCannonBonus()
    {
        gameObject.SetActive(true);
        bgObj.SetActive(false);
        cannonObj.SetActive(true);
    }

    /// <summary>
    /// Wraps a single item in a one-entry dictionary so both overloads share the same expansion
    /// path.
    /// </summary>
    public void Open(int itemId, int amount)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        dic.Add(itemId, amount);
        Open(dic);
    }

    /// <summary>
    /// 打开对话框，并显示每日登录获得的道具
    /// </summary>
    /// <param name="itemDic"></param>
    public void Open(Dictionary<int, int> itemDic)
    {
        gameObject.SetActive(true);
        bgObj.SetActive(true);
        cannonObj.SetActive(false);

        Clear();

        //处理礼包类
        Dictionary<int, int> newItemDic = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> item in itemDic)
        {
            Item tempItem = ResourcesMgr.Instance.GetItem(item.Key);
            if (tempItem.ItemType == (int)ItemGiftType.Gift)    //礼包类
            {
                ItemGift tempGift = ResourcesMgr.Instance.GetItemGiftByItemId(tempItem.Id);
                // A gift's contents are added once per unit of the gift: two of a gift holding 3
                // of item A add 3 + 3, so the entry for A ends at 6.
                for (int i = 0; i < item.Value; i++)
                {
                    foreach (KeyValuePair<Item, int> kv in tempGift.ItemDic)
                    {
                        AddDic(newItemDic, kv.Key.Id, kv.Value);
                    }
                }

            }
            else if (tempItem.ItemType == (int)ItemGiftType.ItemBox)    //宝箱
            {

            }
            else
            {
                AddDic(newItemDic, item.Key, item.Value);
            }
        }

        if (newItemDic.Count == 0)  //没有任何东西，直接关闭
        {
            // ConfirmButton also stamps CloseTime, so an empty reward counts as a close.
            ConfirmButton();
            return;
        }

        //生成UI
        foreach (KeyValuePair<int, int> item in newItemDic)
        {
            GameObject tempObj = Instantiate(bonusPre.gameObject) as GameObject;
            tempObj.transform.parent = grid.gameObject.transform;
            // Reparenting keeps the world scale, so the prefab's local scale is copied back after
            // the object is moved under the grid.
            tempObj.transform.localScale = bonusPre.gameObject.transform.localScale;
            EverydayBonus tempEB = tempObj.GetComponent<EverydayBonus>();
            tempEB.ItemId = item.Key;
            tempEB.Amount = item.Value;
            bonusList.Add(tempEB);
        }

        // Makes the grid lay out the new children.
        grid.repositionNow = true;
    }

    private void AddDic(Dictionary<int, int> dic, int itemId, int amount)
    {
        if (dic.ContainsKey(itemId))
        {
            dic[itemId] += amount;
        }
        else
        {
            dic.Add(itemId, amount);
        }
    }

    /// <summary>
    /// Destroys the entries made by earlier opens; the null check skips entries whose objects were
    /// already destroyed, because Unity treats those as null.
    /// </summary>
    private void Clear()
    {
        foreach (EverydayBonus item in bonusList)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
    }

    // Use this for initialization
    void Start () {
	
	}
	
	public void ConfirmButton()
    {
        gameObject.SetActive(false);
        bgObj.SetActive(false);
        closeTime = DateTime.Now;
    }
    public void cannonButton()
    {
        gameObject.SetActive(false);
        cannonObj.SetActive(false);
    }

    /// <summary>
    /// Time of the most recent ConfirmButton call; it stays the default DateTime until the first
    /// one.
    /// </summary>
    public DateTime CloseTime
    {
        get { return closeTime; }
    }
}
