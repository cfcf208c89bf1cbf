/*
 * Keeps the reward tabs in step: choosing a type selects the matching tab, deselects the others,
 * refreshes every tab's count and rebuilds the reward list for that type.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardTabMgr : MonoBehaviour {

    /// <summary>
    /// Static and shared by every manager; RewardTabScript adds a tab when it is enabled and
    /// removes it when disabled.
    /// </summary>
    public static List<RewardTabScript> rewardTabList = new List<RewardTabScript>();
    public RewardInfoMgr rewardInfoMgr;
    public int type;

    void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void Refresh(int type)
    {
        foreach (RewardTabScript r in rewardTabList)
        {
            if (r.type != type)
            {
                r.SetChoiceStatus(false);
            }
            else
            {
                r.SetChoiceStatus(true);
            }
            r.amount.Refresh();
        }
        this.type = type;
        rewardInfoMgr.Refresh(type);
    }

    public RewardTabScript GetRewardTab(int type)
    {
        foreach(RewardTabScript r in rewardTabList)
        {
            if(r.type == type)
            {
                return r;
            }
        }
        return null;
        
    }

    /// <summary>
    /// Applies the stored type again each time the object is enabled.
    /// </summary>
    void OnEnable()
    {
        Refresh(type);
    }
}
