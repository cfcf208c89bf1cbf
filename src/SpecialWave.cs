using System.Collections.Generic;

/// <summary>
/// A bonus-round ball row from special-waves.xml: ElementSeq and BuffList hold one digit per ball,
/// FireElementList the balls the cannon gets, handed out in order from the last Clear.
/// </summary>
public class SpecialWave
{
	private int fireIndex;

	public int Id { get; set; }
	public List<string> ElementList { get; set; }
	public string ElementSeq { get; set; }
	public string BuffList { get; set; }
	public string FireElementList { get; set; }

	public void Clear()
	{
		fireIndex = 0;
	}

	/// <summary>
	/// The next ball kind to fire, starting over after the last one.
	/// </summary>
	public int GetFireElement()
	{
		int kind = FireElementList[fireIndex % FireElementList.Length] - '0';
		fireIndex++;
		return kind;
	}
}
