/*
 * Serializable enumeration of three drive types: FOURBYFOUR, REARWHEEL and FRONTWHEEL.
 */
using System;

[Serializable()]
public enum DriveType
{
	FOURBYFOUR,
	REARWHEEL,
	FRONTWHEEL
}
