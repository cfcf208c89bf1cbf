/// <summary>
/// An item a stage rewards.
/// </summary>
public class StageItem
{
	public int Id { get; set; }
	public int Amount { get; set; }
}
