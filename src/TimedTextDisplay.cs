/*
 * A text display that blanks itself viewTime seconds after DrawText through Invoke, cancelling any
 * pending clear first. reDrawText shows text with a given remaining time, so shifted messages keep
 * their countdown.
 */
using UnityEngine;

[System.Serializable]
public class TimedTextDisplay : TextDisplay {
	
	public float viewTime = 3.0f;
	public float drawTime = 0.0f;
	public bool onDisplay = false;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		drawTime = Time.time;
	}
	
	
	public override void DrawText(string text)
	{
		if(onDisplay)
			CancelInvoke("clearMe");
		base.DrawText(text);
		drawTime = Time.time;
		Invoke( "clearMe", viewTime);
		onDisplay = true;
		
	}
	public override void reDrawText (string text, float remaining)
	{
		if(onDisplay)
			CancelInvoke("clearMe");
		base.DrawText(text);
		onDisplay = true;
		Invoke( "clearMe", remaining);
	}
	public override float remainingTime()
	{
		// Returns the seconds left since the last DrawText, never negative: viewTime 3 drawn 1
		// second ago gives 2.
		float remainder = viewTime - (Time.time - drawTime);
		if(remainder < 0) remainder = 0;
		return remainder;
	}
	public override void clearMe()
	{
		onDisplay = false;
		base.DrawText(string.Empty);
	}

}
