// Stand-in for FingerGestures: the component and the gesture/finger event objects that the host fills and delivers as messages.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
}

public class Gesture
{
	public GameObject Selection { get; internal set; }
	public Vector2 Position { get; internal set; }
}

public class TapGesture : Gesture
{
}

public class SwipeGesture : Gesture
{
}

public class ContinuousGesture : Gesture
{
	public ContinuousGesturePhase Phase { get; internal set; }
}

public class DragGesture : ContinuousGesture
{
	public Vector2 DeltaMove { get; internal set; }
	public Vector2 TotalMove { get; internal set; }
}

public class FingerEvent
{
	public GameObject Selection { get; internal set; }
	public virtual Vector2 Position { get; internal set; }
}
