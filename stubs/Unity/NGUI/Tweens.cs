// Stand-in for NGUI's tweens (UITweener, TweenPosition): Play runs the tween forward or back over its duration, then stops.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float mFactor;
	int mDirection;

	public void Play() { Play(true); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	// Runs in unscaled time, as NGUI's tweens do by default: one frame step each frame.
	void Update()
	{
		if (mDirection == 0) return;
		mFactor = duration > 0f ? Mathf.Clamp(mFactor + mDirection * Engine.FrameTime / duration, 0f, 1f) : (mDirection > 0 ? 1f : 0f);
		OnUpdate(mFactor);
		if (mFactor == (mDirection > 0 ? 1f : 0f))
		{
			mDirection = 0;
			enabled = false;
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }
}
