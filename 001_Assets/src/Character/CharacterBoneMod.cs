/*
 * Adjusts one bone's pose after animation each frame. The scale replaces the local scale, while
 * the rotation and offset are layered onto the pose the animation wrote. Rotate, Scale and Move
 * add to the stored values, and Reset returns them to identity.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterBoneMod : MonoBehaviour
{
	public Vector3 mOffset = new Vector3(0, 0, 0);
	public Vector3 mScale = new Vector3(1, 1, 1);
	public Quaternion mRotation = new Quaternion(0, 0, 0, 1);

	public new virtual void LateUpdate()
	{
		transform.localScale = mScale;
		transform.localRotation = transform.localRotation*mRotation;
		transform.localPosition = transform.localPosition + mOffset;
	}

	public virtual void Rotate(Quaternion rotation)
	{
		mRotation *= rotation;
	}

	public virtual void Scale(Vector3 scale)
	{
		mScale.x *= scale.x;
		mScale.y *= scale.y;
		mScale.z *= scale.z;
	}

	public virtual void Move(Vector3 offset)
	{
		mOffset.x += offset.x;
		mOffset.y += offset.y;
		mOffset.z += offset.z;
	}

	public virtual void Reset()
	{
		mOffset.Set(0, 0, 0);
		mScale.Set(1.0f, 1.0f, 1.0f);
		mRotation.Set(0, 0, 0, 1);
	}
}
