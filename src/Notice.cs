using System;

/// <summary>
/// A notice; notices of the same Type show together, placed by StartLine and EndLine.
/// </summary>
public class Notice
{
	public int Id { get; set; }
	public string Title { get; set; }
	public string Content { get; set; }
	public int Type { get; set; }
	public DateTime StartTime { get; set; }
	public DateTime EndTime { get; set; }
	public int StartLine { get; set; }
	public int EndLine { get; set; }
}
