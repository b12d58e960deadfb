/*
 * Holds one lazily created, shared list of names, each tagged with a bitmask, and picks one at
 * random from those whose mask shares a bit with the caller's. The constructor loads the names
 * text asset. Initialise creates the list and fills it through ProcessText, and PickName calls
 * Initialise on first use.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GirlName
{
	public string m_GirlName;
	public int m_Bitmask;

	public GirlName(string girlName, int bitmask)
	{
		m_GirlName = girlName;
		m_Bitmask = bitmask;
	}
	
	/// <summary>
	/// True when the two masks share at least one set bit, so a mask of 0 matches nothing.
	/// </summary>
	public virtual bool CompareMask(int mask)
	{
		return (m_Bitmask & mask) > 0;
	}
}

[Serializable]
public partial class NameSelector
{

	public TextAsset m_Txt;
	
	UnityScript.Lang.Array m_Names;
	
	
	private NameSelector()
	{
		m_Txt = (TextAsset) Resources.Load("specific/config/Names");
	}
	
	[System.NonSerialized]
	private static NameSelector sInstance;

	public static NameSelector GetInstance() { 
		if(sInstance == null)
		{
			sInstance = new NameSelector();
		}
		
		return sInstance;
	}

	public virtual bool IsInitialised()
	{
		return m_Names != null;
	}

	public virtual bool Initialise()
	{
		if(!IsInitialised())
		{
			m_Names = new UnityScript.Lang.Array();
			
			return (ProcessText());
		}
		return false;
	}

	public virtual int CountNames(int bitmask)
	{
		var numNames = 0;
		for(var i = 0; i < m_Names.length; i++)
		{
			var girlName = (GirlName)m_Names[i];

			if(girlName.CompareMask(bitmask))
				numNames += 1;
		}

		return numNames;
	}

	public virtual string GetNthNameWithMask(int n, int mask)
	{
		var count = 0;
		
		for(var i = 0; i < m_Names.length; i++)
		{
			var girlName = (GirlName)m_Names[i];
			if(girlName.CompareMask(mask))
			{
				count += 1;
				if(count == n)
					return girlName.m_GirlName;
			}
		}

		return ""; // should not be reached
	}
	
	public virtual string PickName(int mask)
	{
		if(m_Names == null)
			Initialise();
		
		var numValid = CountNames(mask);
		
		if(numValid > 0)
		{
			// The int overload of Random.Range excludes its upper bound, so with 3 matching names
			// index is 0 to 2. The +1 turns it into the 1-based count that GetNthNameWithMask
			// compares against.
			var index = UnityEngine.Random.Range(0, numValid);
				
			return (GetNthNameWithMask(index + 1, mask));
		}
		else
		{
			return "";
		}
	}
}
