using System.Collections.Generic;

/// <summary>
/// A player level: Exp needed to pass it, Reward (item id to amount) and the score bonus.
/// </summary>
public class Level
{
	public int Id { get; set; }
	public int Exp { get; set; }
	public Dictionary<int, int> Reward { get; set; }
	public float ScoreAddition { get; set; }
}
