/*
 * Shows a frames-per-second figure on an optional label by averaging the instantaneous rate
 * 1/deltaTime over five frames.
 */
using UnityEngine;
using System.Collections;

public class FPS_Counter : MonoBehaviour {
	
	public int FramesPerSec { get; protected set; }
	
	private int fcount;
	
	public UILabel LabelFPS;
	
	private float[] fcounter = new float[6];
	private float frequency = 0.5f;

	
	// Use this for initialization
	void Start ()
	{		
	}
	
	private void Update()
	{
		// Slots 1 to 5 of fcounter hold the samples and slot 0 is never written. On the fifth
		// frame the samples are averaged and floored: 60, 58, 62, 60 and 61 give 60.2, shown as
		// 60. The count then restarts.
		fcount++;
		
		if(fcount < 5)
			fcounter [fcount] = 1 / Time.deltaTime;
		
		else if(fcount == 5)
		{
			fcounter[fcount] = 1 / Time.deltaTime;
			FramesPerSec = Mathf.FloorToInt((fcounter[1]+ fcounter[2]+ fcounter[3]+ fcounter[4]+ fcounter[5])/5); 
			fcount = 0;
		}
		if(LabelFPS)
			LabelFPS.text = "FPS: " + FramesPerSec;
	}
	
	/// <summary>
	/// Counts frames over each half-second of real time and rounds frames divided by seconds, so 29
	/// frames in 0.5 s gives 58.
	/// </summary>
	IEnumerator FPS()
	{
		for(;;)
		{
			// Capture frame-per-second
			int lastFrameCount = Time.frameCount;
			float lastTime = Time.realtimeSinceStartup;
			yield return new WaitForSeconds(frequency);
			float timeSpan = Time.realtimeSinceStartup - lastTime;
			int frameCount = Time.frameCount - lastFrameCount;
			FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
		}
	}
}
