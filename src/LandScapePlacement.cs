/*
 * Serializable enumeration of four placement values: CENTER, CORNER, FORWARD and SIDE.
 */
using System;

	
	[Serializable()]
	public enum LandScapePlacement
	{		
		CENTER,
		CORNER,
		FORWARD,
		SIDE
	}
