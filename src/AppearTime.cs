/// <summary>
/// One choice of a wave's rest time (seconds) with its weight.
/// </summary>
public class AppearTime
{
	public int AppearProb { get; set; }
	public int Time { get; set; }
}
