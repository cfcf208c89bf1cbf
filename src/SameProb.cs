/// <summary>
/// One choice of a wave's same-colour chance: Prob percent for the next ball to repeat the last
/// colour, falling by ProbReduce for each repeat; AppearProb is the weight of this choice.
/// </summary>
public class SameProb
{
	public int AppearProb { get; set; }
	public int Prob { get; set; }
	public int ProbReduce { get; set; }
}
