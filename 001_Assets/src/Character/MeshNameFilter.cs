using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

// This is used to filter the valid mesh names available or to return an override name based on an input
[Serializable]
public class MeshNameFilter
{
	// The character that we control the filter for
	public Character owner;

	public MeshNameFilter(Character owner)
	{
		this.owner = owner;
	}

	/// <summary>
	/// Return a name to use as an override instead of the default mesh name for an outfit
	/// null indicates no special override
	/// </summary>
	/// <param name="bodyPartIndex">Mesh type index</param>
	/// <param name="outfitIndex">Selected normal mesh index</param>
	/// <returns></returns>
	public virtual string GetMeshOverrideName(int bodyPartIndex, int outfitIndex)
	{
		return null;
	}

	/// <summary>
	/// Override this to filter the valid mesh names. You can query things like 'vertexCount' in here for example
	/// </summary>
	/// <param name="validNames">List of potential valid names matching the outfit index being used</param>
	/// <returns>New list with possibly culled items</returns>
	public virtual Array FilterValidMeshNames(Array validNames)
	{
		return validNames;
	}

	/// <summary>
	/// Removes at most the first entry that compares equal under string.CompareTo, which is
	/// culture-sensitive. It edits the passed array itself and returns it.
	/// </summary>
	public virtual Array RemoveName(string name, Array validNames)
	{
		for(int i = 0; i < validNames.length; i++)
		{
			if((validNames[i] as string).CompareTo(name) == 0)
			{
				validNames.RemoveAt(i);
				return validNames;
			}
		}
		return validNames;
	}

	/// <summary>
	/// Removes every entry containing text; i-- re-checks the slot the next item shifted into.
	/// Every entry must be a non-null string.
	/// </summary>
	public virtual Array RemoveNamesContaining(string text, Array validNames)
	{
		for(int i = 0; i < validNames.length; i++)
		{
			if((validNames[i] as string).IndexOf(text) >= 0)
			{
				validNames.RemoveAt(i);
				i--;
			}
		}
		return validNames;
	}
}
