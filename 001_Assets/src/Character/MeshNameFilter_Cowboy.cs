/*
 * Leaves the name list unchanged. Under Game.IsMVB or IsMVY with outfit 22, body part 0 gets
 * "Hair_104" and part 8 gets "Hairop_104". Otherwise it returns null.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MeshNameFilter_Cowboy : MeshNameFilter
{
	public MeshNameFilter_Cowboy(Character owner) : base(owner)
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
			if(outfitIndex == 22)
			{
				if(bodyPartIndex == 0)
				{
					return "Hair_104";
				}
				if(bodyPartIndex == 8)
				{
					return "Hairop_104";
				}
			}
		}
		return null;
	}
}
