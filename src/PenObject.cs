/*
 * MonoBehaviour whose only member is an empty virtual init.
 */
using UnityEngine;
using System;

[Serializable]
public class PenObject : MonoBehaviour
{
	
	
	public virtual void init(){
	
	}
}
