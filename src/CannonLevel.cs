/*
 * Holds one upgrade step of a cannon: its cannon id, level, gold cost, a factor, and a map from
 * int keys to float skill values.
 */
using System.Collections.Generic;
public class CannonLevel
{
	private int id;
	//	炮塔ID
	private int cannonId;
	//	升级所需金币
	private int gold;
	//	炮塔等级
	private int level;
	private int factor;
	

	private Dictionary<int,float> skillValueDic=new Dictionary<int,float>();

	public CannonLevel()
	{
	}
	public int Id
	{
		get { return this.id; }
		set { this.id = value; }
	}

	public int CannonId
	{
		get { return this.cannonId; }
		set { this.cannonId = value; }
	}

	public int Level
	{
		get { return this.level; }
		set { this.level = value; }
	}

	public int Gold
	{
		get { return this.gold; }
		set { this.gold = value; }
	}
	
	public int Factor
	{
		get { return this.factor; }
		set { this.factor = value; }
	}
	/// <summary>
	/// Returns the stored dictionary itself, so callers fill and edit it in place; it starts empty
	/// and is never reassigned.
	/// </summary>
	public Dictionary<int, float> GetSkillValueDic()
	{
		return skillValueDic;
	}
}
