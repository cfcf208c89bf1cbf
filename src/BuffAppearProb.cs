/// <summary>
/// Holds one buff-appearance entry of a wave. ParseStageXmlElement fills AppearProb, StartScope and
/// EndScope from each child of a wave's buff-appear-probs element and passes the object to
/// Wave.AddBuffAppearProb.
/// </summary>
public class BuffAppearProb
{
    private int id;
    private int appearProb;
    private int prob;
    private int startScope;
    private int endScope;

    public BuffAppearProb()
	{
	}


    public int AppearProb
    {
        get { return appearProb; }
        set { appearProb = value; }
    }


    public int Prob
    {
        get { return prob; }
        set { prob = value; }
    }


    public int StartScope
    {
        get { return startScope; }
        set { startScope = value; }
    }


    public int EndScope
    {
        get { return endScope; }
        set { endScope = value; }
    }

}
