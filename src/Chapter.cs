/// <summary>
/// A chapter; Star is the number of stars that opens the next one.
/// </summary>
public class Chapter
{
	public int Id { get; set; }
	public string Name { get; set; }
	public int Star { get; set; }
}
