// Stand-in for Uni2D's sprite animation: plays the clips the host gives it, the frame following
// UnityEngine.Time.time.
using System.Collections.Generic;
using UnityEngine;

public class Uni2DSpriteAnimation
{
	// The clips, given by the host.
	public List<Uni2DAnimationClip> Clips = new List<Uni2DAnimationClip>();
	public int StartClipIndex;
	public float Speed = 1f;

	private int clipIndex;
	private int firstFrame;
	private float startTime;
	private bool playing;

	public int CurrentClipIndex
	{
		get { return clipIndex; }
	}

	public int FrameCount
	{
		get { return clipIndex < Clips.Count ? Clips[clipIndex].frameCount : 0; }
	}

	public float FrameRate
	{
		get { return clipIndex < Clips.Count ? Clips[clipIndex].frameRate : 0f; }
	}

	// Looping: the frame reached since the clip started, wrapped over the clip's frames.
	public int FrameIndex
	{
		get
		{
			int frame = firstFrame;
			if (playing)
			{
				frame += (int)((Time.time - startTime) * FrameRate * Speed);
			}
			return FrameCount > 0 ? frame % FrameCount : frame;
		}
		set
		{
			firstFrame = value;
			startTime = Time.time;
		}
	}

	// Plays the start clip from its first frame.
	public void Start(Uni2DSprite sprite)
	{
		clipIndex = StartClipIndex;
		Play();
	}

	// Plays the current clip from its first frame.
	public void Play()
	{
		firstFrame = 0;
		startTime = Time.time;
		playing = true;
	}

	public void Stop(bool resetToFirstFrame)
	{
		firstFrame = resetToFirstFrame ? 0 : FrameIndex;
		playing = false;
	}
}
