/*
 * Declares three quality levels and a lazily created singleton component that reports display
 * quality, an antialiasing level picked by iPhone generation, and an in-game-ads flag. Callers
 * reach the component through DefaultController, which builds a GameObject to hold it on the first
 * call.
 */
using System;
using UnityEngine;

[Serializable()]
public enum DisplayQuality
{
	HIGH,
	MEDIUM,
	LOW
} 
	 
[Serializable]
public class QualityController : MonoBehaviour
{
	
	// Static singleton property
	private static QualityController defaultController;
	
	private DisplayQuality displayQuality = DisplayQuality.LOW;
	
	private bool qualitySet = false;
	
	private int antialiasing = 0;
	
	
	
	public static QualityController DefaultController ()
	{
		// Unity's overloaded bool test is also false for a destroyed component, so a destroyed
		// instance is replaced by a new one.
		if (!QualityController.defaultController) {
			GameObject go = new GameObject ("Quality Controller");
			defaultController = (QualityController)go.AddComponent (typeof(QualityController));
		}	
		
		return defaultController;
	}
	
	
	public virtual DisplayQuality getQuality ()
	{
		
		// qualitySet is private and is never set true in this class, so outside the editor the
		// result is always HIGH.
		if (qualitySet == false)
			displayQuality = DisplayQuality.HIGH;
		

		if (Application.isEditor) {
			displayQuality = DisplayQuality.LOW;
		}
		
		return displayQuality;
	}
	
	public virtual int getAntialiasing ()
	{
		// A generation with no matching case leaves antialiasing at its value from the previous
		// call, which starts at 0.
		iPhoneGeneration gen = iPhoneSettings.generation;
		switch (gen)
		{
			case iPhoneGeneration.iPhone:
				antialiasing = 0;
			break;
			case iPhoneGeneration.iPhone3G:
				antialiasing = 2;
			break;
			case iPhoneGeneration.iPhone3GS:
				antialiasing = 0;
			break;
			case iPhoneGeneration.iPodTouch1Gen:
				antialiasing = 0;
			break;
			case iPhoneGeneration.iPodTouch2Gen:
				antialiasing = 0;
			break;
			case iPhoneGeneration.iPodTouch3Gen:
				antialiasing = 2;
			break;
			case iPhoneGeneration.iPodTouch4Gen:
				antialiasing = 4;
			break;
			case iPhoneGeneration.iPhone4:
				antialiasing = 4;
			break;
			case iPhoneGeneration.iPad1Gen:
				antialiasing = 2;
			break;
			
		}
		
		
		return antialiasing;
	}
	
	
	public virtual bool getInGameAds ()
	{
		bool returnValue = false;
		
		return returnValue;
	}
	
	public virtual void Main ()
	{
	}
}
