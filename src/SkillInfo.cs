/// <summary>
/// A plain data record for one skill, with settable properties and no behaviour.
/// </summary>
public class SkillInfo
{
	public int Id { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public int SkillType { get; set; }
}
