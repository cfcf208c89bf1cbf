/*
 * Builds the shop's gold list by cloning a hidden template once for each goods entry that has
 * ItemId 1 and is marked for the shop. Each Refresh first destroys the clones from the previous
 * build. Because of this, reopening through Open rebuilds the list rather than adding to it. The
 * grid and panel are then asked to lay out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldItemMgr : MonoBehaviour {

    public GameObject goldItemPar;
    public UIGrid grid;
    public UIPanel panel;

    private List<GameObject> goldItemList = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        // The template stays hidden so that only its clones show in the grid.
        goldItemPar.SetActive(false);
        Refresh();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Refresh()
    {
        Clear();
        List<Goods> goodsList = ResourcesMgr.Instance.GoodsList;
        foreach(Goods g in goodsList)
        {
            if(g.ItemId != 1 || g.ShowInShop == false)
            {
                continue;
            }

            GameObject go = Instantiate(goldItemPar, goldItemPar.transform.localPosition, goldItemPar.transform.localRotation) as GameObject;
            go.transform.parent = grid.transform;
            go.transform.localScale = goldItemPar.transform.localScale;
            go.SetActive(true);

            GoldItem goldItem = go.GetComponent<GoldItem>();
            goldItem.SetGoods(g);

            goldItemList.Add(go);
        }
        // The grid repositions on its next update, after all the clones have been parented to it.
        grid.repositionNow = true;
        panel.Refresh();
    }

    void Clear()
    {
        foreach (GameObject go in goldItemList)
        {
            Destroy(go);
        }

        goldItemList.Clear();
    }

    public void Open()
    {
        gameObject.SetActive(true);
        Refresh();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
