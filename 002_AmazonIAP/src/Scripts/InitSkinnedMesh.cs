/*
 * One-time setup for a skinned mesh: on Start it resolves bone names to transforms, assigns them
 * and the root bone to this object's SkinnedMeshRenderer, gives it a new "Alpha Tint" material
 * with the named texture from Resources, then removes itself.
 */
using UnityEngine;

public class InitSkinnedMesh : MonoBehaviour {
	// These are used to store values until the mesh has been created
	public string[] boneList;
	public string rootBoneName;
	public string materialName;
	public string textureName;

	// Use this for initialization
	void Start () {
		Setup();
	}
	
	private void Setup() {	
		SkinnedMeshRenderer skin = GetComponent<SkinnedMeshRenderer>();
		if(skin == null) {
			Debug.LogError("Unable to locate skin in " + gameObject.name);
			return;
		}
	
		// Bones keep boneList order, which must match the mesh's bone indices; a missing bone
		// stays null after its error is logged.
		Transform[] boneTransforms = new Transform[boneList.Length];
		for(int i=0; i<boneTransforms.Length; i++) {
			GameObject boneObject = GameObject.Find(boneList[i]);
			boneTransforms[i] = boneObject != null ? boneObject.transform : null;
			if(boneTransforms[i] == null) {
				Debug.LogError("Unable to find bone: " + boneList[i]);
			}
		}		
		
		skin.bones = boneTransforms;
		GameObject rootBoneObject = GameObject.Find(rootBoneName);
		skin.rootBone = rootBoneObject != null ? rootBoneObject.transform : null;
		
		SetupMaterial();
		
		Destroy(this);
	}
	
	private void SetupMaterial() {
		SkinnedMeshRenderer skin = GetComponent<SkinnedMeshRenderer>();
		
		Material mat = new Material(Shader.Find("Alpha Tint"));
		mat.mainTexture = Resources.Load("specific/textures/character_textures/" + textureName) as Texture2D;
		skin.material = mat;
	}
}
