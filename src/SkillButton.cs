/*
 * Displays one purchasable stage item with its image, price and owned amount, and buys it on
 * request. SetUp stores the item and the player record used later. buyButton purchases through the
 * player data layer, plays a sound, and refreshes the gold, diamond and amount displays. On a
 * failed response it opens a dialog whose callback opens the gold shop. Update pumps a network
 * processor every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillButton : MonoBehaviour
{

    public GameObject buttonObj;

    public Dialog dialog;

    public Load load;

    public LevelChooseModule levelChooseModule;

    public GoldInfosScript goldInfos;

    public DiamondInfosScript diamondInfos;

    public UITexture bgTexture;

    public UILabel moneyLabel;
    public UILabel amountLabel;

    public GoldItemMgr goldItemMgr;

    private Goods _goods;
    private PlayerItem _playerItem;

    private NetThreadProcessor processor = new NetThreadProcessor();

    public void SetUp(Goods goods, PlayerItem playerItem, string ImgStr, bool flag)
    {
        this._goods = goods;
        this._playerItem = playerItem;

        this.bgTexture.mainTexture = Resources.Load("DefaultImgs/" + ImgStr) as Texture2D;

        if (goods != null)
        {
            moneyLabel.text = goods.Price.ToString();
        }

        if (playerItem != null)
        {
            amountLabel.text = playerItem.Amount.ToString();
        }
        else
        {
            amountLabel.text = "0";
        }

        buttonObj.gameObject.SetActive(flag);
    }

    void Start()
    {
        SoundMgr.Instance.LoadSound("buyButton");
    }

    void Update()
    {
        processor.Process();
    }

    private void Refresh()
    {
        // Refetches the player's item after a purchase; if it is still missing, the label keeps
        // its old text.
        this._playerItem = Player.Instance.GetPlayerItem(this._goods.ItemId);

        if (this._playerItem != null)
        {
            this.amountLabel.text = this._playerItem.Amount.ToString();
        }
    }

    public void buyButton()
    {
        try
        {
            Player player = Player.Instance;
            PlayerDAO playerDAO = player.GetPlayerDao();

            // The sound and the refresh calls run only when the purchase returns without a
            // ResponseException.
            Dictionary<int, int> bundleMap = playerDAO.BuyGoods(player, this._goods);

            SoundMgr.Instance.PlaySound("buyButton", false);

            goldInfos.Refresh();
            diamondInfos.Refresh();

            Refresh();
        }
        catch (ResponseException exp)
        {
            dialog.Open(exp, delegate()
            {
                goldItemMgr.Open();

            });
        }

    }
}
