/*
 * Holds one stage's parsed data behind get and set methods, and HasCondition is its only logic.
 * Every list field starts as an empty list, so a getter returns null only after a setter was given
 * null. Getters hand out the stored list itself, so a caller adding to it changes the stage.
 */
using System.Collections.Generic;

/// <summary>
/// A stage file: its ball kinds, waves, skills, goods, rewards, victory conditions and star values.
/// </summary>
public class Stage
{
	private string id;
	private string star1Value;
	private string star2Value;
	private string star3Value;
	/// <summary>
	/// Elements, waves and victory conditions can be replaced whole through setters, while the
	/// skill, goods and reward lists are filled only through their getters.
	/// </summary>
	private List<string> elementList = new List<string>();
	private List<int> freeSkillList = new List<int>();
	private List<int> consumeSkillList = new List<int>();
	private List<StageGoods> goodsList = new List<StageGoods>();
	private List<StageItem> rewardList = new List<StageItem>();
	private List<Wave> waveList = new List<Wave>();
	private List<VictoryCondition> victoryConditionList = new List<VictoryCondition>();

	public string Description { get; set; }

	public void SetId(string id) { this.id = id; }
	public void SetStar1Value(string value) { star1Value = value; }
	public void SetStar2Value(string value) { star2Value = value; }
	public void SetStar3Value(string value) { star3Value = value; }

	public List<string> GetElementList() { return elementList; }
	public void SetElementList(List<string> list) { elementList = list; }
	public List<int> GetFreeSkillList() { return freeSkillList; }
	public List<int> GetConsumeSkillList() { return consumeSkillList; }
	public List<StageGoods> GetGoodsList() { return goodsList; }
	public List<StageItem> GetRewardList() { return rewardList; }
	public List<Wave> GetWaveList() { return waveList; }
	public void SetWaveList(List<Wave> list) { waveList = list; }
	public List<VictoryCondition> GetVictoryConditionList() { return victoryConditionList; }
	public void SetVictoryConditionList(List<VictoryCondition> list) { victoryConditionList = list; }

	/// <summary>
	/// Whether one of the victory conditions is of this kind.
	/// </summary>
	public bool HasCondition(CONDITIONKIND kind)
	{
		// A linear scan that stops at the first match; an empty list gives false.
		foreach (VictoryCondition vc in victoryConditionList)
		{
			// The enum is compared by its underlying number against the stored int id.
			if (vc.VictoryConditionId == (int)kind)
			{
				return true;
			}
		}
		return false;
	}
}
