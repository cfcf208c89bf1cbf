/// <summary>
/// Goods offered on a stage's prepare panel.
/// </summary>
public class StageGoods
{
	public int Id { get; set; }
	public int Amount { get; set; }
}
