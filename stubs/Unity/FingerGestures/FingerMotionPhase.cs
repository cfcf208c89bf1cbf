/// <summary>
/// Describes the phase of a single finger motion (moves/hovers).
/// </summary>
public enum FingerMotionPhase
{
	/// <summary>
	/// Finger is not moving within the game view.
	/// </summary>
	None,

	/// <summary>
	/// A motion has just started.
	/// </summary>
	Started,

	/// <summary>
	/// Finger is moving and the motion is in progress.
	/// </summary>
	Updated,

	/// <summary>
	/// The current finger motion has just ended.
	/// </summary>
	Ended
}
