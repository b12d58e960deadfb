/*
 * Leaves the name list unchanged. Under Game.IsMVB or IsMVY with outfit 23, body part 0 gets
 * "Hair_105" and part 8 gets "Hairop_105". Otherwise it returns null.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MeshNameFilter_Fireman : MeshNameFilter
{
	public MeshNameFilter_Fireman(Character owner) : base(owner)
	{
	}

	public override Array FilterValidMeshNames(Array validNames)
	{
		return validNames;
	}

	public override string GetMeshOverrideName(int bodyPartIndex, int outfitIndex)
	{
		if(Game.IsMVB() || Game.IsMVY())
		{
			if(outfitIndex == 23)
			{
				if(bodyPartIndex == 0)
				{
					return "Hair_105";
				}
				if(bodyPartIndex == 8)
				{
					return "Hairop_105";
				}
			}
		}
		return null;
	}
}
