// Stand-in for a Uni2D animation clip: its number of frames and frames per second.
public struct Uni2DAnimationClip
{
	public int frameCount;
	public float frameRate;

	public Uni2DAnimationClip(int frameCount, float frameRate)
	{
		this.frameCount = frameCount;
		this.frameRate = frameRate;
	}
}
