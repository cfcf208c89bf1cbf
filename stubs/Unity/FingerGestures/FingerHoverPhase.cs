/// <summary>
/// Describes the phase of a hover finger motion
/// </summary>
public enum FingerHoverPhase
{
	/// <summary>
	/// There's no finger hovering (not moving)
	/// </summary>
	None,

	/// <summary>
	/// A finger just started hovering
	/// </summary>
	Enter,

	/// <summary>
	/// The current hover has ended
	/// </summary>
	Exit
}
