/*
 * Each frame, draws a small green cross through each position stored in the FacialMappingUVFixUp
 * that GetComponent finds, with depth testing off.
 */
using System;
using UnityEngine;

[Serializable]
public class SkinningResultDebug : MonoBehaviour
{
	// Update is called once per frame
	public new virtual void Update()
	{
		FacialMappingUVFixUp fixup = (FacialMappingUVFixUp)(object)GetComponent(typeof(FacialMappingUVFixUp));
		for(int v = 0; fixup != null && (fixup.vertices != null && v < fixup.vertices.Length); v++)
		{
			Vector3 pos = fixup.vertices[v];
			// Each arm is 0.002 units long and lasts a single frame.
			Debug.DrawLine(pos - Vector3.right*0.001f, pos + Vector3.right*0.001f, Color.green, 0, false);
			Debug.DrawLine(pos - Vector3.up*0.001f, pos + Vector3.up*0.001f, Color.green, 0, false);
		}
	}
}
