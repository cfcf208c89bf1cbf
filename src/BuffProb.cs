/// <summary>
/// Pairs a buff id with an integer probability, filled from each child of a wave's buffs element.
/// </summary>
public class BuffProb
{
    private int buffId;
    private int prob;

    public BuffProb()
	{
	}


    public int BuffId
    {
        get { return buffId; }
        set { buffId = value; }
    }


    public int Prob
    {
        get { return prob; }
        set { prob = value; }
    }

}
