/*
 * Plain per-wheel record holding a wheel's transform, collider, steering and torque settings,
 * friction curves, and tyre track and dust effects.
 */
using System;
using UnityEngine;

[Serializable]
public class MyWheelData {
	public MyWheelData() {
	}
	public Transform trans;
	public GameObject go;
	public WheelCollider col;
	public Vector3 startPos;
	public float rot;
	public float maxSteer;
	public float torque;
	public WheelFrictionCurve fwFriction;
	public WheelFrictionCurve sideFriction;
	public TyreTrack tyretrack;
	public DustObject dustObject;
}
