using System;
using System.Collections.Generic;

/// <summary>
/// A wave of a stage. Each Get... draws at random from the lists the stage file gave, an entry
/// being as likely as its weight (AppearProb, or Prob for buffs); a draw from an empty list gives 0
/// (GetSameProb: null). The same-colour choice is drawn once and kept until Clear, so the balls
/// generated for the wave share it.
/// </summary>
public class Wave
{
	private List<string> elementList = new List<string>();
	private List<AppearTime> appearTimes = new List<AppearTime>();
	private List<SameProb> sameProbs = new List<SameProb>();
	private List<BuffAppearProb> buffAppearProbs = new List<BuffAppearProb>();
	private List<BuffProb> buffProbs = new List<BuffProb>();
	private List<SkillProb> skillProbs = new List<SkillProb>();
	private SameProb sameProb;

	public int Id { get; set; }
	public float Speed { get; set; }
	public int ElementNum { get; set; }
	public float AddTime { get; set; }

	/// <summary>
	/// Ball kinds of this wave; when empty the stage's kinds are used.
	/// </summary>
	public List<string> ElementList
	{
		get { return elementList; }
	}

	public void AddAppearTime(AppearTime appearTime) { appearTimes.Add(appearTime); }
	public void AddSameProb(SameProb prob) { sameProbs.Add(prob); }
	public void AddBuffAppearProb(BuffAppearProb prob) { buffAppearProbs.Add(prob); }
	public void AddBuffProb(BuffProb prob) { buffProbs.Add(prob); }
	public void AddSkillProb(SkillProb prob) { skillProbs.Add(prob); }

	public void Clear()
	{
		sameProb = null;
	}

	public SameProb GetSameProb()
	{
		if (sameProb == null)
		{
			sameProb = Pick(sameProbs, p => p.AppearProb);
		}
		return sameProb;
	}

	/// <summary>
	/// Seconds of rest after this wave.
	/// </summary>
	public float GetAppearTime()
	{
		AppearTime t = Pick(appearTimes, a => a.AppearProb);
		return t == null ? 0 : t.Time;
	}

	/// <summary>
	/// How many balls come before the next one with a buff.
	/// </summary>
	public int GetBuffAppearNum()
	{
		BuffAppearProb p = Pick(buffAppearProbs, b => b.AppearProb);
		return p == null ? 0 : UnityEngine.Random.Range(p.StartScope, p.EndScope + 1);
	}

	public int GetBuffId()
	{
		BuffProb p = Pick(buffProbs, b => b.Prob);
		return p == null ? 0 : p.BuffId;
	}

	/// <summary>
	/// How many clears come before the next skill bonus drops.
	/// </summary>
	public int GetSkillAppearNum()
	{
		SkillProb p = Pick(skillProbs, s => s.AppearProb);
		return p == null ? 0 : UnityEngine.Random.Range(p.StartScope, p.EndScope + 1);
	}

	/// <summary>
	/// The skill chance (percent) of a skill entry drawn by its weight.
	/// </summary>
	public float GetSkillProb()
	{
		SkillProb p = Pick(skillProbs, s => s.AppearProb);
		return p == null ? 0 : p.AppearProb;
	}

	private static T Pick<T>(List<T> list, Func<T, int> weight) where T : class
	{
		int total = 0;
		foreach (T t in list)
		{
			total += weight(t);
		}
		int v = UnityEngine.Random.Range(0, total);
		foreach (T t in list)
		{
			v -= weight(t);
			if (v < 0)
			{
				return t;
			}
		}
		return null;
	}
}
