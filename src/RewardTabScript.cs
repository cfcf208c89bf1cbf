/*
 * Runs one reward tab: it toggles its selected and unselected sprites and labels, registers itself
 * in the shared tab list while enabled, and asks the manager to switch to its type when clicked.
 */
using UnityEngine;

public class RewardTabScript : MonoBehaviour
{

    public UISprite choice;
    public UISprite unchoice;
    public UILabel choiceLabel;
    public UILabel unchoiceLabel;
    private bool choiceStatus;
    public int type;
    public RewardTabMgr rewardTabMgr;
    public RewardTypeAmountScript amount;
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Whatever this toggle sets, rewardTabMgr.Refresh(type) then selects this tab and deselects
    /// the others, so a click always ends with this tab selected.
    /// </summary>
    public void OnClick()
    {
        if (!choiceStatus)
        {
            SetChoiceStatus(true);
        }
        else
        {
            SetChoiceStatus(false);
        }
        rewardTabMgr.Refresh(type);
    }

    public void SetChoiceStatus(bool choiceStatus)
    {
        choice.gameObject.SetActive(choiceStatus);
        unchoice.gameObject.SetActive(!choiceStatus);
        choiceLabel.gameObject.SetActive(choiceStatus);
        unchoiceLabel.gameObject.SetActive(!choiceStatus);
        this.choiceStatus = choiceStatus;
    }

    /// <summary>
    /// The Contains check keeps a tab that is enabled more than once from being listed twice.
    /// </summary>
    void OnEnable()
    {
        if (!RewardTabMgr.rewardTabList.Contains(this))
        {
            RewardTabMgr.rewardTabList.Add(this);
        }
        amount.Refresh();
    }

    void OnDisable()
    {
        RewardTabMgr.rewardTabList.Remove(this);
    }
}
