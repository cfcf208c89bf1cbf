/// <summary>
/// A stage's victory condition: VictoryConditionId is a CONDITIONKIND number, Value1 and Value2
/// its targets (count and ball kind, count and combo size, score or seconds).
/// </summary>
public class VictoryCondition
{
	public int Id { get; set; }
	public int VictoryConditionId { get; set; }
	public int Value1 { get; set; }
	public int Value2 { get; set; }
	public string Description { get; set; }
}
