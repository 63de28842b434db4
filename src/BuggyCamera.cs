/*
 * Trails target each frame with damped yaw and height, is lifted clear of the ground by a downward
 * raycast, aims ahead of the target and rolls with steering, then skyCamera copies the result.
 * Speed and the airborne flag set the height, the distance and how fast yaw follows.
 */
using UnityEngine;

[System.Serializable]
public class BuggyCamera : MonoBehaviour {
	
	public Transform target;

	private float distance = 10.0f;
	private float height = 5.0f;
	
	public float minFloorHeight = 11;
	public float heightDamping = 2.0f;
	public float heightScale = 1.0f;
	public float distanceScale = 1.0f;
	
	public float lagFact = 1.0f;
	public float throwScale = 1.0f;
 
	private float rotationDamping = 3.0f;
	private float distanceFact = 1.0f;
	public Transform skyCamera;
	
	private float tilt =0.0f;
	
	private float driveDist=0.3f;
	private float minDriveDist = 0.2f;
	
	private float rotDamp=1.2f;
	private float placeCamDistance = 2.0f;
 
	public virtual void CameraLateUpdate (float vel,bool inair, float steer)
	{
		
		if(inair)
		{
			// Each x += (goal - x)*deltaTime*k line eases x toward goal. While airborne, yaw
			// damping heads to 0.1, so the camera barely turns during a jump.
			distanceFact += (-distanceFact+0.6f)*Time.deltaTime*3.0f;
			rotationDamping += (-rotationDamping+0.1f)*Time.deltaTime*4.0f;
			driveDist = 0.6f;
		}
		else
		{
			driveDist += (-driveDist+minDriveDist)*Time.deltaTime;
			distanceFact += (-distanceFact+driveDist)*Time.deltaTime*2.0f;
			rotDamp = 0.4f+vel*vel*vel*Time.deltaTime*0.003f;
			rotationDamping += (-rotationDamping + rotDamp)*Time.deltaTime*2.0f;
		}
		
		// Height shrinks with speed and is floored at 5 before scaling: vel 30 gives 8, and vel 50
		// gives 4, which is raised to 5.
		height  = 14.0f - (vel*0.2f) ;
		var maxD = 55.0f;
		if(height < 5.0f)height = 5.0f;
		height *= heightScale;
		
		float thrw = (8 + vel*lagFact);
		thrw *= throwScale;
		distance = 14 + (( vel* 0.5f)*distanceFact*lagFact);
		distance  = distance <= maxD ? distance : maxD;
		distance  *= distanceScale;
		if (!target)
			return;
		
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		var currTime = Time.deltaTime;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * currTime);
 
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * currTime);
 
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
 
	// Set the position of the camera on the x-z plane to:
	// distance meters behind the target
		var cpos = target.position;
		cpos -= currentRotation * Vector3.forward * distance;
		cpos.y = currentHeight;
		RaycastHit hit = new RaycastHit();
		// The ray starts 10 units above the planned spot, so with minFloorHeight 11 the camera
		// ends at least 1 unit above whatever the ray hits.
		if(Physics.Raycast(cpos + new Vector3(0,10,0),-Vector3.up,out hit))
		{
			float d = hit.distance;
			if(d  <  minFloorHeight)
			{
				float dif = minFloorHeight - d;
				cpos.y += dif;
			}
		}
		transform.position = cpos;
	
	// Always look at the target
		var tgt = transform.position;
		var tgtp  = target.position;
		var tg = -tgt + tgtp;
		tg.y = 0.0f;
		tg.Normalize();
		// The look point lies thrw units past the target along the flat camera-to-target
		// direction, for example 28 units at vel 20 with unit scales.
		var look = target.position + tg*thrw;
		tg = -transform.position+look;
		tg.Normalize();
		
		// Roll eases toward -20 degrees per unit of steer, and the up vector is turned about the
		// view direction by that angle.
		tilt += (-tilt-steer*20)*Time.deltaTime*5.0f;
		Vector3 totilt = Quaternion.AngleAxis(tilt,tg) * new Vector3(0,1,0);
		transform.LookAt(look,totilt);		
		skyCamera.rotation = transform.rotation;
	}
}
