/*
 * Runs a swipeable carousel of the player's cannons. Refresh(PlayerInfo) picks the cannon matching
 * CurCannonId, or else the first one, moves it to the front of the player's list and builds one
 * sprite per cannon under the grid. After a drag, the panel recenters, and the cannon under the
 * center is shown in roleCannonInfo. The left and right buttons step through the same list and set
 * the drag amount to match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleCannonInfoMgr : MonoBehaviour
{
    public UIGrid grid;
    public CannonSprite tmpCannonSprite;
    public UICenterOnChild uicenter;
    public UIScrollView draggablePanel;
	
    public RoleCannonInfo roleCannonInfo;
    private List<PlayerCannon> playerCannonList;
    /// <summary>
    /// The cannon shown in roleCannonInfo; the drag handler and both buttons update it.
    /// </summary>
    private PlayerCannon curPlayerCannon;
    private PlayerInfo playerInfo;
    private List<CannonSprite> cannonSpriteList = new List<CannonSprite>();
    void Start()
    {
        Refresh();

        grid.Reposition();
		// Recentering first makes centeredObject the sprite nearest the middle, whose cannon Id
		// then picks the PlayerCannon to display.
		draggablePanel.onDragFinished = () =>
		{
			uicenter.Recenter();
			foreach (PlayerCannon p in playerCannonList)
			{
				if (p.CannonId == uicenter.centeredObject.GetComponent<CannonSprite>().Cannon.Id)
                {
                    curPlayerCannon = p;
                    roleCannonInfo.Refresh(curPlayerCannon);
					break;
				}
            }
		};
    }

    void Update()
    {    



    }

    public void Refresh()
    {
        Refresh(playerInfo);
    }

    public void Refresh(PlayerInfo playerInfo)
    {
        if (playerInfo == null)
        {
            return;
        }
        // Old sprites are destroyed before rebuilding, so calling Refresh again does not duplicate
        // entries.
        Clear();
        
        playerCannonList = playerInfo.PlayerCannonList;
        int curCannonId = playerInfo.CurCannonId;
        foreach (PlayerCannon pc in playerInfo.PlayerCannonList)
        {
            if (pc.CannonId == curCannonId)
            {
                curPlayerCannon = pc;
            }
        }
        if (curPlayerCannon == null)
        {
            curPlayerCannon = playerCannonList[0];
        }
        else
        {
            // The current cannon is moved to index 0, so it appears first in the grid.
            playerInfo.PlayerCannonList.Remove(curPlayerCannon);
            playerInfo.PlayerCannonList.Insert(0, curPlayerCannon);
        }
        roleCannonInfo.Refresh(curPlayerCannon);

        foreach (PlayerCannon pc in playerCannonList)
        {
            GameObject gameObj = Instantiate(tmpCannonSprite.gameObject) as GameObject;

            gameObj.transform.parent = grid.transform;
            
            gameObj.transform.localScale = tmpCannonSprite.gameObject.transform.localScale;
            gameObj.SetActive(true);

            Cannon c = ResourcesMgr.Instance.GetCannon(pc.CannonId);
            CannonSprite cannonSprite = gameObj.GetComponent<CannonSprite>();

            cannonSprite.Cannon = c;
            
            cannonSpriteList.Add(cannonSprite);
        }
        grid.Reposition();
    }

    public void Clear ()
    {
        foreach (CannonSprite cannonSprite in cannonSpriteList)
        {
            // Skips entries whose GameObject has already been destroyed.
            if (cannonSprite.gameObject != null)
            {
                UnityEngine.Object.Destroy(cannonSprite.gameObject);
            }
        }
        cannonSpriteList.Clear();
    }

    public List<PlayerCannon> PlayerCannonList
    {
        get
        {
            return playerCannonList;
        }
        set
        {
            playerCannonList = value;
        }
    }

    public void LeftButton()
    {
        for (int i = playerCannonList.Count - 1; i >= 0; i--)
		{
			if (playerCannonList[i].CannonId == curPlayerCannon.Id && i > 0)
			{
                curPlayerCannon = playerCannonList[i - 1];
                // The drag amount is the target index over the last index: with 4 cannons, moving
                // to index 1 gives 1/3 ≈ 0.33.
                draggablePanel.SetDragAmount((float)(i-1) / (float)(playerCannonList.Count - 1), 1f, false);
                uicenter.Recenter();
                roleCannonInfo.Refresh(curPlayerCannon);                
                break;
            }
		}
    }

    public void RightButton()
    {
        for (int i = 0; i < PlayerCannonList.Count; i++)
		{
			// Stops at the last cannon, so Right has no effect there.
			if (playerCannonList[i].CannonId == curPlayerCannon.Id && i < playerCannonList.Count - 1)
			{
                curPlayerCannon = playerCannonList[i + 1];
                draggablePanel.SetDragAmount((float)(i + 1) / (float)(playerCannonList.Count - 1), 1f, false);
                uicenter.Recenter();
                roleCannonInfo.Refresh(curPlayerCannon);
                break;
            }
		}
    }
}
