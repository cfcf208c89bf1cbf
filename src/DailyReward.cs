/// <summary>
/// One day of the seven-day sign-in reward: Amount of ItemId, or cannon CannonId when it is
/// above 0 and not yet owned.
/// </summary>
public class DailyReward
{
	public int Id { get; set; }
	public int ItemId { get; set; }
	public int Amount { get; set; }
	public string Img { get; set; }
	public int CannonId { get; set; }
	public string CannonImg { get; set; }
}
