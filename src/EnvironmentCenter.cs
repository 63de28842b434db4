using System;
using UnityEngine;

[Serializable]
public class EnvironmentCenter : MonoBehaviour
{
	
	
	// Static singleton property
	private static EnvironmentCenter defaultCenter;
	
	
	
  
	public static EnvironmentCenter DefaultCenter ()
	{
		if (!EnvironmentCenter.defaultCenter) {
			GameObject go = new GameObject ("Device Center");
			defaultCenter = (EnvironmentCenter)go.AddComponent (typeof(EnvironmentCenter));
		}	
		
		return defaultCenter;

	}
	
	
	public virtual void setUpEnvironment ()
	{
		
	}
	
	public virtual void checkOrientateDevice ()
	{	
	
	orientateDeviceAndroid ();
		
	}
	
	public virtual void orientateDevice ()
	{	
		
		DeviceOrientation devOrient = Input.deviceOrientation;
		switch (devOrient) {
			
		case DeviceOrientation.LandscapeLeft:
			
			if ((Input.deviceOrientation != DeviceOrientation.LandscapeLeft) || (Screen.orientation != ScreenOrientation.LandscapeLeft)) {
				Screen.orientation = ScreenOrientation.LandscapeLeft;
#if UNITY_IPHONE
				AdBinding.rotateToOrientation (DeviceOrientation.LandscapeLeft);
#endif
			}
			
			break;
			
		case DeviceOrientation.LandscapeRight:
			
			if ((Input.deviceOrientation != DeviceOrientation.LandscapeRight) || (Screen.orientation != ScreenOrientation.LandscapeRight)) {
				Screen.orientation = ScreenOrientation.LandscapeRight;
#if UNITY_IPHONE
				AdBinding.rotateToOrientation (DeviceOrientation.LandscapeRight);
#endif
			}
			
			break;
		default:
			// do nothing;
			break;
		}

		
		
	}
	
	
	
	public virtual void orientateDeviceAndroid ()
	{	
	
	
		DeviceOrientation devOrient = Input.deviceOrientation;
		switch (devOrient) {
			
		case DeviceOrientation.LandscapeRight:
		
			if (Screen.orientation != ScreenOrientation.LandscapeRight) {
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
			break;
			
		case DeviceOrientation.LandscapeLeft:
			
			if (Screen.orientation != ScreenOrientation.LandscapeLeft) {
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			
			break;
		default:
			// do nothing;
			break;
		}
	
	
		
		
	}
	
	
	
	
	public virtual bool hasGCAccess ()
	{
		
		bool retVal = false;
		
		return retVal;
		
		
		
	}
	
	public virtual void Main ()
	{
	}
}
