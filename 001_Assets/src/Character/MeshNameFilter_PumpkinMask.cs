using System;
using UnityEngine;
using UnityScript.Lang;

// This is used to override the hair mesh and hide the hair overlay mesh when the pumpkin_mask flag is set
[Serializable]
public class MeshNameFilter_PumpkinMask : MeshNameFilter
{
	public MeshNameFilter_PumpkinMask(Character owner) : base(owner)
	{
	}

	public override string GetMeshOverrideName(int bodyPartIndex, int outfitIndex)
	{
		// The flag is read on every call, so the override follows it as it changes.
		// CharacterEditor clears it on Start.
		if(GirlAttributes.GetSpreadsheetFlagSet("pumpkin_mask"))
		{
			if(bodyPartIndex == 0)
			{
				if(Game.IsMVG())
				{
					return "Hair_102";
				}
				return "Hair_102";
			}
			if(bodyPartIndex == 8)
			{
				return string.Empty;
			}
		}
		return null;
	}
}
