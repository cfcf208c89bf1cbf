using System.Collections.Generic;

/// <summary>
/// A cannon from cannons.xml with its level table, keyed by level (1 to MaxLevel).
/// </summary>
public class Cannon
{
	private Dictionary<int, CannonLevel> cannonLevels = new Dictionary<int, CannonLevel>();

	public int Id { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public int Gold { get; set; }
	public int Diamond { get; set; }
	public int MaxLevel { get; set; }
	public string Img { get; set; }
	public int Order { get; set; }

	public Dictionary<int, CannonLevel> GetCannonLevels()
	{
		return cannonLevels;
	}
}
