using System;
using UnityEngine;

/////////////////////////////////////////////////////////////////////
//
// HeadTracking.cs
//
// After the animation has posed the girl (LateUpdate), turns her head
// towards the camera while the motor functions ask for it this frame
// (MotorTasks.AllowHeadtracking, consumed here as Shake consumes
// AllowShake) and the playing animation allows it
// (MotorTasks.AnimAllowsHeadtracking). The turn fades in and out.
//

[Serializable]
public class HeadTracking
{
	private static float s_Weight = 0.0f;
	private static float s_FadeSpeed = 3.0f;	// weight per second
	private static float s_MaxYaw = 50.0f;
	private static float s_MaxPitch = 25.0f;
	
	public static void DoUpdate()
	{
		bool track = MotorTasks.AllowHeadtracking && MotorTasks.AnimAllowsHeadtracking;
		MotorTasks.AllowHeadtracking = false;
		
		s_Weight = Mathf.Clamp01(s_Weight + (track ? 1.0f : -1.0f) * s_FadeSpeed * Time.deltaTime);
		if(s_Weight <= 0.0f || Camera.main == null)
			return;
		
		GameObject head = GameObject.Find("B_Head");
		if(head == null)
			return;
		
		// The character's own axes (the root of the head's hierarchy)
		Transform root = head.transform;
		while(root.parent != null)
			root = root.parent;
		Vector3 forward = root.rotation * Vector3.forward;
		Vector3 right = root.rotation * Vector3.right;
		
		Vector3 toCamera = Camera.main.transform.position - head.transform.position;
		float x = Vector3.Dot(toCamera, right);
		float y = Vector3.Dot(toCamera, Vector3.up);
		float z = Vector3.Dot(toCamera, forward);
		float toDegrees = 180.0f / Mathf.PI;
		float yaw = Mathf.Clamp(Mathf.Atan2(x, z) * toDegrees, -s_MaxYaw, s_MaxYaw);
		float pitch = Mathf.Clamp(-Mathf.Atan2(y, Mathf.Sqrt(x * x + z * z)) * toDegrees, -s_MaxPitch, s_MaxPitch);
		
		head.transform.rotation = Quaternion.AngleAxis(yaw * s_Weight, Vector3.up) * Quaternion.AngleAxis(pitch * s_Weight, right) * head.transform.rotation;
	}
}
