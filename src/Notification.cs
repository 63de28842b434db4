/*
 * Holds a sender GameObject, a name and optional string data; the two-argument constructor leaves
 * data null.
 */
using System;
using UnityEngine;

[Serializable()]
public class Notification
{		
	public GameObject sender;
	public String name;
	public String data;
		
	public Notification (GameObject aSender, String aName)
	{
		sender = aSender;
		name = aName;
		data = null;
	}
		
	public Notification (GameObject aSender, String aName, String aData)
	{
		sender = aSender;
		name = aName;
		data = aData;
	}
}
