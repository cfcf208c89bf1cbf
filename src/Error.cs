/// <summary>
/// An error code with the text shown for it.
/// </summary>
public class Error
{
	public int Id { get; set; }
	public string Description { get; set; }
}
