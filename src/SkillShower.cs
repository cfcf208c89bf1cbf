/*
 * Shows a skill's charge as three stars filled one after another, and lights an indicator once at
 * least one star is full. The first time that happens for a player name in an endless level
 * outside the RINGRUN state, it sets the static isSkillTutorial flag and shows a pointing hand and
 * a hint bubble. It also stores a PlayerPrefs key so the hint does not repeat. OnTutorialUse ends
 * the hint when the skill is pressed.
 */
using UnityEngine;

public class SkillShower : MonoBehaviour
{
    public UISprite[] stars;

    public GameObject lightObj;

    public UISprite skillSpr;

    public GameObject hand;

    public static bool isSkillTutorial = false;
    
    // Use this for initialization
    void Start()
    {
        isSkillTutorial = false;
        lightObj.SetActive(false);
        hand.SetActive(false);
    }

    public void SetSkill(Skill _skill)
    {
        skillSpr.spriteName = "" + _skill;
        // 换色的Sprite较特殊
        if (_skill == Skill.REPLACEBALL)
        {
            skillSpr.spriteName = "COLORCHANGE";
        }
    }

    public void OnTutorialUse()
    {
        // Acts only while the hand is shown, so a press outside the tutorial does nothing here.
        if(hand.activeSelf)
        {
            MonsterListMgr.Instance.DisFrozen();
            hand.SetActive(false);
            isSkillTutorial = false;
        }
    }

    /// <summary>
    /// prog counts filled stars. For example, 1.4 gives fills of 1, 0.4 and 0, and 3 (the most that
    /// AddSkillProg gives) fills all three.
    /// </summary>
    public void SetShow(float prog)
    {
        if (prog <= 1)
        {
            stars[0].fillAmount = prog;
            stars[1].fillAmount = 0;
            stars[2].fillAmount = 0;
        }
        else if (prog <= 2)
        {
            stars[0].fillAmount = 1;
            stars[1].fillAmount = prog - 1;
            stars[2].fillAmount = 0;
        }
        else if (prog <= 3)
        {
            stars[0].fillAmount = 1;
            stars[1].fillAmount = 1;
            stars[2].fillAmount = prog - 2;
        }

        if (prog >= 1)
        {
            if (!lightObj.activeSelf)
            {
                lightObj.SetActive(true);
            }
            // The key includes the player name, so a different name on the same device sees the
            // hint again.
            if (!PlayerPrefs.HasKey(Player.Instance.Name + "SkillTutorial") &&
                GameStateController.Instance.GetGameState() != GameState.RINGRUN &&
                LevelMgr.Instance.IsEndlessLevel())
            {                    
                isSkillTutorial = true;
                hand.SetActive(true);

                InGameUI.Instance.ShowTalkAt(Vector3.up * Screen.height * 0.25f, "每个角色都有一个专属技能哦!能量积满后就可以使用了呢!", true);
                PlayerPrefs.SetString(Player.Instance.Name + "SkillTutorial", "1");
            }
        }
        else
        {
            if (lightObj.activeSelf)
            {
                lightObj.SetActive(false);
            }
        }
    }
    
    private void SetLightShow(bool isShow)
    {
        lightObj.SetActive(isShow);
    }
}
