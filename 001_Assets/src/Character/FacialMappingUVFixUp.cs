/*
 * Rebuilds the face mesh's UV coordinates from its skinned bind pose. Do saves the animation
 * states and samples the "bind_pose" clip at time zero. It then skins the "Face_SP" vertices on
 * the CPU, fits a bounding box to them and projects each vertex's X and Y into a centred box of UV
 * space. The result is written into the shared mesh, and the saved states are restored and sampled
 * again.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FacialMappingUVFixUp
{
	public bool recomputeCoordinates;
	/// <summary>
	/// World-space positions from the last ComputeSkinnedPositions call in Do. This is null if
	/// skinning failed. SkinningResultDebug draws these positions.
	/// </summary>
	public Vector3[] vertices;
	/// <summary>
	/// Set by Do before any step reads it. Its Animation component is saved, posed and restored.
	/// </summary>
	public Character character;

	/// <summary>
	/// Finds the scene object named "Face_SP" by name and returns its SkinnedMeshRenderer. If
	/// either is absent, it logs and returns null.
	/// </summary>
	public virtual SkinnedMeshRenderer GetSkinnedMeshRenderer()
	{
		GameObject go = GameObject.Find("Face_SP");
		if(go == null)
		{
			Debug.Log("Face_SP couldn't be found.");
			return null;
		}
		SkinnedMeshRenderer result = (SkinnedMeshRenderer)go.GetComponent(typeof(SkinnedMeshRenderer));
		if(result == null)
		{
			Debug.LogError("Skin is null");
			return null;
		}
		return result;
	}

	/// <summary>
	/// An index outside the array yields the identity matrix instead of throwing, so that weight
	/// applies to the untransformed vertex.
	/// </summary>
	public virtual Matrix4x4 GetMatrix(Matrix4x4[] boneMatrices, int index)
	{
		if(index >= 0 && index < boneMatrices.Length)
		{
			return boneMatrices[index];
		}
		return Matrix4x4.identity;
	}

	/// <summary>
	/// Skins every face vertex on the CPU under the current bone pose. Returns null when the
	/// renderer or mesh is missing.
	/// </summary>
	public virtual Vector3[] ComputeSkinnedPositions()
	{
		SkinnedMeshRenderer skin = GetSkinnedMeshRenderer();
		if(skin == null)
		{
			return null;
		}
		Mesh mesh = skin.sharedMesh;
		if(mesh == null)
		{
			Debug.LogError("Mesh is null");
			return null;
		}
		Matrix4x4[] boneMatrices = new Matrix4x4[skin.bones.Length];
		int i = 0;
		while(i < boneMatrices.Length)
		{
			// Bone world matrix times bind pose takes a mesh-space vertex to where that bone now
			// places it in world space.
			boneMatrices[i] = skin.bones[i].localToWorldMatrix*mesh.bindposes[i];
			i++;
		}
		Vector3[] result = new Vector3[mesh.vertexCount];
		i = 0;
		while(i < mesh.vertexCount)
		{
			BoneWeight boneWeight = mesh.boneWeights[i];
			Matrix4x4 bone0 = GetMatrix(boneMatrices, boneWeight.boneIndex0);
			Matrix4x4 bone1 = GetMatrix(boneMatrices, boneWeight.boneIndex1);
			Matrix4x4 bone2 = GetMatrix(boneMatrices, boneWeight.boneIndex2);
			Matrix4x4 bone3 = GetMatrix(boneMatrices, boneWeight.boneIndex3);
			// Linear blend skinning mixes the four matrices element by element by their weights.
			// For example, with weights 0.75 and 0.25, each element is 0.75 of bone0 plus 0.25 of
			// bone1.
			Matrix4x4 m = default(Matrix4x4);
			int k;
			for(k = 0; k < 16; k++)
			{
				m[k] = bone0[k]*boneWeight.weight0 + bone1[k]*boneWeight.weight1 + bone2[k]*boneWeight.weight2 + bone3[k]*boneWeight.weight3;
			}
			result[i] = m.MultiplyPoint3x4(mesh.vertices[i]);
			i++;
		}
		return result;
	}

	/// <summary>
	/// Returns the minimum corner at index 0 and the maximum at index 1. vertices[0] seeds both
	/// corners, so an empty array throws.
	/// </summary>
	public virtual Vector3[] ComputeBounds(Vector3[] vertices)
	{
		Vector3[] bounds = new Vector3[2];
		bounds[0] = bounds[1] = vertices[0];
		int i;
		for(i = 1; i < vertices.Length; i++)
		{
			bounds[0].x = Mathf.Min(bounds[0].x, vertices[i].x);
			bounds[0].y = Mathf.Min(bounds[0].y, vertices[i].y);
			bounds[0].z = Mathf.Min(bounds[0].z, vertices[i].z);
			bounds[1].x = Mathf.Max(bounds[1].x, vertices[i].x);
			bounds[1].y = Mathf.Max(bounds[1].y, vertices[i].y);
			bounds[1].z = Mathf.Max(bounds[1].z, vertices[i].z);
		}
		return bounds;
	}

	/// <summary>
	/// Normalises X and Y against the bounds, scales them by boxDimensions, centres them in the
	/// unit square and mirrors U. Z is ignored.
	/// </summary>
	public virtual Vector2[] ComputeTCs(Vector3[] vertices, Vector3[] bounds, Vector3 boxDimensions)
	{
		float xLength = bounds[1].x - bounds[0].x;
		float yLength = bounds[1].y - bounds[0].y;
		Vector2[] tcs = new Vector2[vertices.Length];
		for(int i = 0; i < vertices.Length; i++)
		{
			Vector2 xy = new Vector2(vertices[i].x, vertices[i].y);
			Vector2 coordinates = new Vector2((xy.x - bounds[0].x)/xLength, (xy.y - bounds[0].y)/yLength);
			// With X bounds from 0 to 2, x = 0.5 normalises to 0.25. With width 0.67 this becomes
			// 0.165 + 0.1675 = 0.3325, which the next line mirrors to 0.6675.
			Vector2 transformedCoordinates = new Vector2((1.0f - boxDimensions.x)*0.5f + coordinates.x*boxDimensions.x, (1.0f - boxDimensions.y)*0.5f + coordinates.y*boxDimensions.y);
			transformedCoordinates.x = 1.0f - transformedCoordinates.x;
			tcs[i] = transformedCoordinates;
		}
		return tcs;
	}

	/// <summary>
	/// Returns null without input colours. Vertices beyond inputColors start as white.
	/// </summary>
	public virtual Color[] ComputeVertexColors(Vector3[] vertices, Vector3[] bounds, Color[] inputColors)
	{
		if(inputColors == null)
		{
			return null;
		}
		float zLength = bounds[1].z - bounds[0].z;
		Color[] colours = new Color[vertices.Length];
		for(int i = 0; i < vertices.Length; i++)
		{
			float zCoordinate = (vertices[i].z - bounds[0].z)/zLength;
			Color color = inputColors.Length <= i ? Color.white : inputColors[i];
			// The factor is 0 at normalised z = 0, 1 at z = 0.5 and 2.25 at z = 1. It scales
			// alpha, after which RGB is overwritten with one fixed colour.
			float nearnessFactor = Mathf.Pow(2*(Mathf.Min(zCoordinate + 0.25f, 1) - 0.25f), 2f);
			color.a = color.a*nearnessFactor;
			color.r = 0.88235295f;
			color.g = 0.75686276f;
			color.b = 0.6901961f;
			colours[i] = color;
		}
		return colours;
	}

	public virtual Color[] GetColorsFromMesh()
	{
		SkinnedMeshRenderer skin = GetSkinnedMeshRenderer();
		if(skin == null)
		{
			Debug.LogError("Skin is null");
			return null;
		}
		Mesh mesh = skin.sharedMesh;
		if(mesh == null)
		{
			Debug.LogError("Mesh is null");
			return null;
		}
		return mesh.colors;
	}

	/// <summary>
	/// Copies the settings of each state of the character's Animation component, skipping any state
	/// named "all", so Do can put them back after sampling the bind pose.
	/// </summary>
	public virtual AnimationStateData[] SaveAnimationStates()
	{
		UnityScript.Lang.Array dataArray = new UnityScript.Lang.Array();
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(character.GetGameObject().animation);
		while(enumerator.MoveNext())
		{
			object value = enumerator.Current;
			if(!(value is AnimationState))
			{
				value = RuntimeServices.Coerce(value, typeof(AnimationState));
			}
			AnimationState animationState = (AnimationState)value;
			AnimationStateData data = new AnimationStateData();
			data.name = animationState.name;
			UnityRuntimeServices.Update(enumerator, animationState);
			data.enabled = animationState.enabled;
			UnityRuntimeServices.Update(enumerator, animationState);
			data.weight = animationState.weight;
			UnityRuntimeServices.Update(enumerator, animationState);
			data.wrapMode = animationState.wrapMode;
			UnityRuntimeServices.Update(enumerator, animationState);
			data.time = animationState.time;
			UnityRuntimeServices.Update(enumerator, animationState);
			data.speed = animationState.speed;
			UnityRuntimeServices.Update(enumerator, animationState);
			data.layer = animationState.layer;
			UnityRuntimeServices.Update(enumerator, animationState);
			data.clip = animationState.clip;
			UnityRuntimeServices.Update(enumerator, animationState);
			data.blendMode = animationState.blendMode;
			UnityRuntimeServices.Update(enumerator, animationState);
			if(data.name != "all")
			{
				dataArray.Add(data);
			}
		}
		return dataArray.ToBuiltin(typeof(AnimationStateData)) as AnimationStateData[];
	}

	public virtual void RestoreAnimationStates(AnimationStateData[] dataArray)
	{
		for(int i = 0; i < dataArray.Length; i++)
		{
			AnimationStateData data = dataArray[i];
			// Enabled states get weight 1, and disabled states get their saved weight.
			character.GetGameObject().animation[data.name].weight = !data.enabled ? data.weight : 1;
			character.GetGameObject().animation[data.name].enabled = data.enabled;
			character.GetGameObject().animation[data.name].wrapMode = data.wrapMode;
			character.GetGameObject().animation[data.name].time = data.time;
			character.GetGameObject().animation[data.name].speed = data.speed;
			character.GetGameObject().animation[data.name].layer = data.layer;
			character.GetGameObject().animation[data.name].blendMode = data.blendMode;
		}
	}

	/// <summary>
	/// The order matters. States are saved first, and the bind pose is sampled so the bones sit
	/// there before skinning. The states are then restored and sampled again so the visible pose
	/// returns.
	/// </summary>
	public virtual void Do(Character character)
	{
		this.character = character;
		AnimationStateData[] states = SaveAnimationStates();
		if(character != null)
		{
			character.SetAnim("bind_pose", false);
			character.GetGameObject().animation["bind_pose"].time = 0;
			character.GetGameObject().animation.Sample();
		}
		vertices = ComputeSkinnedPositions();
		if(vertices != null)
		{
			Vector3[] bounds = ComputeBounds(vertices);
			// The UVs span 67% of the width and 97% of the height, centred in the unit square.
			Vector3 boxDimensions = new Vector3(0.67f, 0.97f);
			Vector2[] tcs = ComputeTCs(vertices, bounds, boxDimensions);
			Color[] colours = null;
			if(tcs != null)
			{
				SkinnedMeshRenderer skin = GetSkinnedMeshRenderer();
				Mesh mesh = skin.sharedMesh;
				// sharedMesh is the mesh asset itself, so every renderer using it sees the new
				// UVs.
				mesh.uv = tcs;
				if(colours != null)
				{
					mesh.colors = colours;
				}
				mesh.RecalculateBounds();
			}
		}
		RestoreAnimationStates(states);
		character.GetGameObject().animation.Sample();
	}

	/// <summary>
	/// Snapshot of one AnimationState, filled by SaveAnimationStates and read by
	/// RestoreAnimationStates.
	/// </summary>
	[Serializable]
	public class AnimationStateData
	{
		public string name;
		public bool enabled;
		public float weight;
		public WrapMode wrapMode;
		public float time;
		public float speed;
		public int layer = 0;
		public AnimationClip clip;
		public AnimationBlendMode blendMode;
	}
}
