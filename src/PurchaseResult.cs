/*
 * Serializable enumeration of three purchase outcomes: UNAVAILABLE, OK and NOTFOUND.
 */
using System;


[Serializable()]
public enum PurchaseResult
{
	UNAVAILABLE,
	OK,
	NOTFOUND
} 
