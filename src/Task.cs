using System;

/// <summary>
/// An entry of task.xml. Type 1 tasks are daily: those with Activeness add it when done, those
/// without are the activeness chests opening at Completion. Reward is "itemId_amount|...".
/// StartTime and EndTime stay DateTime.MinValue when the task has no time window.
/// </summary>
public class Task
{
	public int Id { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public string RewardDescription { get; set; }
	public int Type { get; set; }
	public int DetailType { get; set; }
	public int PreLevel { get; set; }
	public int PreTask { get; set; }
	public int Completion { get; set; }
	public bool IsRepeat { get; set; }
	public bool IsAdd { get; set; }
	public string Reward { get; set; }
	public int Activeness { get; set; }
	public DateTime StartTime { get; set; }
	public DateTime EndTime { get; set; }
}
