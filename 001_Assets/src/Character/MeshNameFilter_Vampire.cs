/*
 * Besides the teeth, outfit 18 under Game.IsMVG (unless Game.IsMelnotra) overrides body parts 0
 * and 8 with "Hair_16" and "Hairop_16".
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

// This is used to add the vamp_teeth mesh when the VampireEnabled setting is on
[Serializable]
public class MeshNameFilter_Vampire : MeshNameFilter
{
	public MeshNameFilter_Vampire(Character owner) : base(owner)
	{
	}

	/// <summary>
	/// Adds to and returns the same Array it receives, so the caller's list changes too, and each
	/// call adds another entry.
	/// </summary>
	public override Array FilterValidMeshNames(Array validNames)
	{
		if(GirlAttributes.GetVampireEnabled())
		{
			validNames.Add("vamp_teeth");
		}
		return validNames;
	}

	public virtual bool ForceVampireHair(int outfitIndex)
	{
		return outfitIndex == 18;
	}

	public override string GetMeshOverrideName(int bodyPartIndex, int outfitIndex)
	{
		if(Game.IsMVG() && ForceVampireHair(outfitIndex) && !Game.IsMelnotra())
		{
			if(bodyPartIndex == 0)
			{
				return "Hair_16";
			}
			if(bodyPartIndex == 8)
			{
				return "Hairop_16";
			}
		}
		return null;
	}
}
