/// <summary>
/// A cannon the player owns, at its level.
/// </summary>
public class PlayerCannon
{
	public int Id { get; set; }
	public int CannonId { get; set; }
	public int Level { get; set; }
}
