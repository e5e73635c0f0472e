// Stand-in for Uni2D, the sprite and sprite-animation library. Not Uni2D: art is a blank placeholder;
// an animation is a list of clips (frame counts, frames that raise an event, looping or not) that the
// builder sets, advanced one frame per update while time runs.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Uni2DAnimationClip
{
	public int frameCount = 1;
	public int[] eventFrames = new int[0];
	public bool loop;
}

public class Uni2DAnimationEvent
{
	public int clipIndex;
}

public class Uni2DAnimationFrameEvent
{
	public int clipIndex;
}

public class Uni2DSprite : MonoBehaviour
{
	public Color32 VertexColor = new Color32(255, 255, 255, 255);
	public List<Uni2DAnimationClip> clips = new List<Uni2DAnimationClip>();
	[NonSerialized] Uni2DSpriteAnimation animation;

	public Uni2DSpriteAnimation spriteAnimation { get { return animation ?? (animation = new Uni2DSpriteAnimation(this)); } }

	/// <summary>Adds a clip: its frame count, the frames that raise an event, and whether it loops.</summary>
	public Uni2DSprite AddClip(int frameCount, bool loop, params int[] eventFrames)
	{
		clips.Add(new Uni2DAnimationClip { frameCount = frameCount, loop = loop, eventFrames = eventFrames });
		return this;
	}

	void Start()
	{
		if (clips.Count > 0 && spriteAnimation.CurrentClipIndex < 0) spriteAnimation.Play(0);
	}

	void Update()
	{
		if (Time.timeScale > 0) spriteAnimation.Advance();
	}
}

public class Uni2DSpriteAnimation
{
	readonly Uni2DSprite sprite;
	int clip = -1;
	int frame;
	bool playing;

	public Action<Uni2DAnimationFrameEvent> onAnimationFrameEvent;
	public Action<Uni2DAnimationEvent> onAnimationEndEvent;

	internal Uni2DSpriteAnimation(Uni2DSprite sprite) { this.sprite = sprite; }

	public int ClipCount { get { return sprite.clips.Count; } }
	public int CurrentClipIndex { get { return clip; } }

	public void Play(int clipIndex)
	{
		if (clipIndex < 0 || clipIndex >= ClipCount) return;
		clip = clipIndex;
		frame = 0;
		playing = true;
	}

	internal void Advance()
	{
		if (!playing) return;
		Uni2DAnimationClip c = sprite.clips[clip];
		frame++;
		if (Array.IndexOf(c.eventFrames, frame) >= 0 && onAnimationFrameEvent != null)
			onAnimationFrameEvent(new Uni2DAnimationFrameEvent { clipIndex = clip });
		if (frame < c.frameCount) return;
		if (c.loop) { frame = 0; return; }
		playing = false;
		if (onAnimationEndEvent != null) onAnimationEndEvent(new Uni2DAnimationEvent { clipIndex = clip });
	}
}
