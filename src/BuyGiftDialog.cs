/*
 * Shows one of two gift-pack panels and sells the matching goods entry. Open must run before Buy,
 * because Buy uses the type that Open stores to pick the goods. In test mode the goods are granted
 * at once and the resulting state changes are shown in the bonus dialog. Otherwise a cash purchase
 * is started.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyGiftDialog : MonoBehaviour {

    public UILabel title;
    public GameObject newGift;
    public GameObject overflowGift;
    public BonusDialog bonus;

    public UISprite newGiftPriceSprite;

    private int type = 1;   //1:新手礼包 2:超值礼包

    void Start()
    {
        // Lets other code close the dialog by broadcasting the BuyGiftDialogClose message.
        Messenger.AddListener("BuyGiftDialogClose", Close);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("BuyGiftDialogClose", Close);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Open(int type)
    {
        gameObject.SetActive(true);
        this.type = type;
        if(type == 1)
        {
            newGift.gameObject.SetActive(true);
            overflowGift.gameObject.SetActive(false);
            newGiftPriceSprite.spriteName = "gift_￥_1.0";
            title.text = "新手礼包";
        }
        else
        {
            newGift.gameObject.SetActive(false);
            overflowGift.gameObject.SetActive(true);
            title.text = "超值礼包";
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Buy()
    {
        int num = 45;
        // Any type other than 2 buys goods 45, including values that were never passed to Open.
        if(type == 2)
        {
            num = 46;
        }

        Goods goods = ResourcesMgr.Instance.GetGoods(num);
        Player player = Player.Instance;
        Debug.Log(player.testMode);
        if (player.testMode)
        {
            Dictionary<int, int> stateChange = player.GetPlayerDao().BuyGoods(player, goods);
            bonus.Open(stateChange);
        }
        else
        {
            AndroidPurchaseController.Instance.PurchaseUseCash(goods, null);
        }
    }
}
