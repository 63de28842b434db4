/*
 * Declares three serializable enumerations: nine scale alignments, two display modes and four link
 * types.
 */
using System;

[Serializable()]
public enum ScaleAlignment
{
	TOPLEFT,
	TOPRIGHT,
	CENTER,
	LEFTCENTER,
	RIGHTCENTER,
	BOTTOMLEFT,
	BOTTOMRIGHT,
	TOPCENTER,
	BOTTOMCENTER
}

	
[Serializable()]
public enum ScaleDisplayMode
{
	PORTRAIT,
	LANDSCAPE
}

[Serializable()]
public enum LinkType
{
	OPENLINK,
	WEBVIEW,
	NIB,
	TAPJOY
}
