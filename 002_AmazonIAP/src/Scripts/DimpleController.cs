/*
 * Shows and fades the object named "dimples" from the world position of the bone this sits on:
 * alpha is twice the largest coordinate, e.g. (0.1, 0.3, -0.2) gives 0.6, and its renderer is
 * enabled only while alpha is above 0. AddTo starts it hidden.
 */
using UnityEngine;

public class DimpleController : MonoBehaviour {
	
	private GameObject dimpleObject;

	public static bool AddTo(string boneName) {
		GameObject bone = GameObject.Find(boneName);
		
		if (bone != null) {
			if (bone.GetComponent<DimpleController>() == null) {
				bone.AddComponent<DimpleController>();
				bone.GetComponent<DimpleController>().SetAlpha(0f);
				return true;
			}
			return false;
		}
		
		Debug.LogError("Dimple bone " + boneName + " was not found.");
		return false;
	}
	
	public void Update() {
		SetAlpha(Mathf.Max(new float[] {transform.position.x, transform.position.y, transform.position.z})*2);
	}
	
	private void SetAlpha(float alpha) {
		if (dimpleObject == null) {
			// Kept once found; while it is missing, each call searches by name again.
			dimpleObject = GameObject.Find("dimples");
		}
		if (dimpleObject != null) {
			if (alpha > 0) {
				dimpleObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
			} else {
				dimpleObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
			}
			Color color = dimpleObject.renderer.material.color;
			color.a = alpha;
			dimpleObject.renderer.material.color = color;			
		}
	}
}
