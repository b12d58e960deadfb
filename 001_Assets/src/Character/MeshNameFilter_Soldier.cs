/*
 * Leaves the name list unchanged. Under Game.IsMVB or IsMVY with outfit 16, body part 0 gets
 * "Hair_100" and part 8 gets "Hairop_100". Otherwise it returns null.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MeshNameFilter_Soldier : MeshNameFilter
{
	public MeshNameFilter_Soldier(Character owner) : base(owner)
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
			if(outfitIndex == 16)
			{
				if(bodyPartIndex == 0)
				{
					return "Hair_100";
				}
				if(bodyPartIndex == 8)
				{
					return "Hairop_100";
				}
			}
		}
		return null;
	}
}
