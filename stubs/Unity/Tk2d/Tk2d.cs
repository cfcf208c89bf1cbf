// Stand-in for 2D Toolkit (tk2d sprites, text mesh and sprite animator): clips are blank, so a played clip ends on the next frame.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public bool FlipX;
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour
{
}

public class tk2dSpriteAnimationClip
{
	public string name = string.Empty;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip mClip;
	bool mPlaying, mPaused;
	int mPlayFrame;
	internal int frame;

	public tk2dSpriteAnimationClip CurrentClip { get { return mClip; } }

	public tk2dBaseSprite Sprite
	{
		get
		{
			tk2dBaseSprite s = GetComponent<tk2dBaseSprite>();
			return s != null ? s : gameObject.AddComponent<tk2dSprite>();
		}
	}

	public tk2dSpriteAnimationClip GetClipByName(string name) { return new tk2dSpriteAnimationClip { name = name }; }

	public bool IsPlaying(string name) { return mPlaying && mClip != null && mClip.name == name; }

	public void Play() { Play(mClip != null ? mClip : GetClipByName(string.Empty), 0f, 0f); }

	public void Play(string name) { Play(GetClipByName(name), 0f, 0f); }

	// A clip that is already playing goes on; another one starts now and ends on the next frame.
	public void Play(tk2dSpriteAnimationClip clip, float clipStartTime, float overrideFps)
	{
		if (clip == null || IsPlaying(clip.name)) return;
		mClip = clip;
		mPlaying = true;
		mPaused = false;
		mPlayFrame = Engine.frameCount;
		frame = 0;
	}

	public void Pause() { mPaused = true; }

	public void Resume() { mPaused = false; }

	public void Stop() { mPlaying = false; }

	public void SetFrame(int currFrame) { frame = currFrame; }

	void Update()
	{
		if (!mPlaying || mPaused || Engine.frameCount <= mPlayFrame) return;
		mPlaying = false;
		if (AnimationCompleted != null) AnimationCompleted(this, mClip);
	}
}
