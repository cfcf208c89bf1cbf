/// <summary>
/// Describes the phase of a continuous gesture
/// </summary>
public enum ContinuousGesturePhase
{
	/// <summary>
	/// Gesture hasn't started
	/// </summary>
	None,

	/// <summary>
	/// Gesture just started
	/// </summary>
	Started,

	/// <summary>
	/// Gesture is in progress
	/// </summary>
	Updated,

	/// <summary>
	/// Gesture has ended
	/// </summary>
	Ended,
}
