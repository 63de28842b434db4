/*
 * Serializable enumeration of six touch phases, including a Null value.
 */
using System;

[Serializable()]
public enum ProxyTouchPhase
{
	Stationary,
	Canceled,
	Moved,
	Ended,
	Began,
	Null
}
