/// <summary>
/// Describes the recognition state of a gesture
/// </summary>
public enum GestureRecognitionState
{
	/// <summary>
	/// Gesture hasn't started and is ready to track a new finger sequence
	/// </summary>
	Ready,

	/// <summary>
	/// The gesture has just started. This state is only guaranteed to last for a single frame.
	/// Should move to the InProgress state afterwards unless gesture was instantaneous.
	/// </summary>
	Started,

	/// <summary>
	/// The gesture recognition is in progress
	/// </summary>
	InProgress,

	/// <summary>
	/// The current gesture has failed
	/// </summary>
	Failed,

	/// <summary>
	/// The gesture recognition process has ended
	/// </summary>
	Ended,

	/// <summary>
	/// Completed (alias for Ended)
	/// </summary>
	Recognized = Ended,
}
