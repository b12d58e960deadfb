/*
 * Leaves the name list unchanged. For outfit 22 under Game.IsMVG, body parts 0 and 8 get
 * "Hair_101" and "Hairop_101". Under IsMVB or IsMVY, outfit 17 gets the 101 pair and outfit 21 the
 * 103 pair. Every other case returns null.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MeshNameFilter_Cop : MeshNameFilter
{
	public MeshNameFilter_Cop(Character owner) : base(owner)
	{
	}

	public override Array FilterValidMeshNames(Array validNames)
	{
		return validNames;
	}

	public override string GetMeshOverrideName(int bodyPartIndex, int outfitIndex)
	{
		if(Game.IsMVG() && outfitIndex == 22)
		{
			if(bodyPartIndex == 0)
			{
				return "Hair_101";
			}
			if(bodyPartIndex == 8)
			{
				return "Hairop_101";
			}
		}
		if(Game.IsMVB() || Game.IsMVY())
		{
			if(outfitIndex == 17)
			{
				if(bodyPartIndex == 0)
				{
					return "Hair_101";
				}
				if(bodyPartIndex == 8)
				{
					return "Hairop_101";
				}
			}
		}
		if(Game.IsMVB() || Game.IsMVY())
		{
			if(outfitIndex == 21)
			{
				if(bodyPartIndex == 0)
				{
					return "Hair_103";
				}
				if(bodyPartIndex == 8)
				{
					return "Hairop_103";
				}
			}
		}
		return null;
	}
}
