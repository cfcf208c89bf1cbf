/*
 * Shows one cannon's three skill values at the player's level and at the next level, as
 * percentages, plus a level label. The sliders scale each value against the max-level value.
 * Refresh() reuses the cannon and player cannon stored by the last Refresh(cannon, playerCannon)
 * call or set through the properties. Start calls it, so the panel stays blank until a cannon is
 * set.
 */
using UnityEngine;

public class CannonSkillInfo : MonoBehaviour {
	public UILabel levelLabel;
	public UISlider value1Slider;
	public UISlider value2Slider;
	public UISlider value3Slider;
	public UILabel value1;
	public UILabel value2;
	public UILabel value3;
	public UILabel nextValue1;
	public UILabel nextValue2;
	public UILabel nextValue3;
	
	private Cannon cannon;
	private PlayerCannon playerCannon;
	// Use this for initialization
	void Start () {
		Refresh ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Refresh()
	{
		Refresh (cannon, playerCannon);
	}
	
	public void Refresh(Cannon cannon, PlayerCannon playerCannon)
	{
		if (cannon == null) return;
		
		this.cannon = cannon;
		this.playerCannon = playerCannon;
		
		int maxLevel = cannon.MaxLevel;
		// A null player cannon means the cannon is not owned, and it is shown as level 1.
		int currentLevel = playerCannon == null ? 1 : playerCannon.Level;
		
		// The level collection is indexed by level number, so it must hold entries for every level
		// from 1 up to MaxLevel.
		CannonLevel maxCannonLevel = cannon.GetCannonLevels()[maxLevel];	
		CannonLevel currentCannonLevel = cannon.GetCannonLevels()[currentLevel];
		
		// Each slider is the current value over the max-level value, so it is full at max level.
		value1Slider.value = currentCannonLevel.GetSkillValueDic()[(int)Skill.TIMESPEEDREDUCE] / maxCannonLevel.GetSkillValueDic()[(int)Skill.TIMESPEEDREDUCE];
		value2Slider.value = currentCannonLevel.GetSkillValueDic()[(int)Skill.CONTINUETIME] / maxCannonLevel.GetSkillValueDic()[(int)Skill.CONTINUETIME];
		value3Slider.value = currentCannonLevel.GetSkillValueDic()[(int)Skill.SCOREPOWER] / maxCannonLevel.GetSkillValueDic()[(int)Skill.SCOREPOWER];
		
		// Stored values are multiplied by 100 and given a "%" suffix for display.
		value1.text = currentCannonLevel.GetSkillValueDic()[(int)Skill.TIMESPEEDREDUCE] * 100f + "%";
		value2.text = currentCannonLevel.GetSkillValueDic()[(int)Skill.CONTINUETIME] * 100f + "%";
		value3.text = currentCannonLevel.GetSkillValueDic()[(int)Skill.SCOREPOWER] * 100f + "%";
		
		
		// At max level there is no higher entry, so the "next" column repeats the max-level
		// values.
		CannonLevel nearCannonLevel = currentLevel + 1 <= maxLevel ? cannon.GetCannonLevels()[(currentLevel + 1)] : maxCannonLevel;
		
		nextValue1.text = nearCannonLevel.GetSkillValueDic()[(int)Skill.TIMESPEEDREDUCE] * 100f + "%";
		nextValue2.text = nearCannonLevel.GetSkillValueDic()[(int)Skill.CONTINUETIME] * 100f + "%";
		nextValue3.text = nearCannonLevel.GetSkillValueDic()[(int)Skill.SCOREPOWER] * 100f + "%";
		
		// Below max the label reads like "LV.3", and at max it reads "LV.MAX".
		string levelText = currentLevel < maxLevel ? currentLevel + "" : "MAX"; 
		
		levelLabel.text = "LV." + levelText;
	}

	public Cannon Cannon {
		get {
			return cannon;
		}
		set {
			cannon = value;
		}
	}

	public PlayerCannon PlayerCannon {
		get {
			return playerCannon;
		}
		set {
			playerCannon = value;
		}
	}
}
