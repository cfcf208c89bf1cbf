/// <summary>
/// Describes how a gesture should be reset when its requirements are not met anymore
/// </summary>
public enum GestureResetMode
{
	/// <summary>
	/// Use gesture recognizer's default reset mode
	/// </summary>
	Default,

	/// <summary>
	/// The gesture is reset to the Ready state during the next frame update
	/// </summary>
	NextFrame,
	
	/// <summary>
	/// The gesture will stay in a Completed/Failed state until all participating fingers are up. Automatically resets to Ready when all fingers are up. 
	/// </summary>
	EndOfTouchSequence,
}
