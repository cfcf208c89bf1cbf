/// <summary>
/// Holds one free-skill entry of a wave: ParseStageXmlElement fills AppearProb, StartScope and
/// EndScope from each child of a wave's free-skills element and passes it to Wave.AddSkillProb.
/// </summary>
public class SkillProb
{
    private int appearProb;
    private int startScope;
    private int endScope;

    public SkillProb()
	{
	}


    public int AppearProb
    {
        get { return appearProb; }
        set { appearProb = value; }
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
