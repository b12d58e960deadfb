/*
 * Puts the main camera at a fixed spot, angled down toward the origin.
 */
using System;
using UnityEngine;

[Serializable]
public class PositionCamera
{
	public static void DoPosition()
	{
		Camera.main.transform.position = new Vector3(0, 1.9f, 1.52f);
		Camera.main.transform.LookAt(new Vector3(0, 1.32f, 0));
	}
}
