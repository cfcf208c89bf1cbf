/*
 * Shows the name and level label of one player cannon, looked up by CannonId in the resource
 * table; nothing changes when the cannon or its table entry is missing.
 */
using UnityEngine;

public class RoleCannonInfo : MonoBehaviour
{
    public UILabel cannonNameLabel;
    public UILabel cannonLevelLabel;
    public UILabel goldValueLabel;
    public UILabel scoreValueLabel;
    public PlayerCannon playerCannon;

    void Start()
    {
        
    }

    void Update()
    {
        

    }
    public void Refresh()
    {
        Refresh(playerCannon);
    }
    public void Refresh(PlayerCannon playerCannon)
    {
        if (playerCannon != null)
        {
            Cannon c = ResourcesMgr.Instance.GetCannon(playerCannon.CannonId);
            if (c != null)
            {
                cannonNameLabel.text = c.Name;
                cannonLevelLabel.text = "LV." + playerCannon.Level;
                CannonLevel cl = c.GetCannonLevels()[playerCannon.Level];
            }

        }
        
    }

    public PlayerCannon PlayerCannon
    {
        get
        {
            return playerCannon;

        }
        set
        {
            playerCannon = value;
        }
    }
}
