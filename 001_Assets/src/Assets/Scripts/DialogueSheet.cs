/*
 * Holds dialogue lines loaded from spreadsheet rows and picks a random one that matches a mood,
 * type and level. AddLine keeps a row only if it has type bits, mood bits, five numeric feedback
 * values and a non-empty statement, and numbers it by position. GetEntryWithParameters counts
 * matches with CountEntriesWithParameters, then picks one uniformly through
 * GetNthEntryWithParameters. Both of those methods apply the same four tests, which the pick
 * depends on. UpdateRenewTurns counts each RenewTurns value down toward zero, and a nonzero value
 * hides a line unless the caller ignores it.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class DialogueEntry
{
	public int EntryNumber;
	
	public int RenewTurns;
	
	public string Statement;
	
	public int MoodMask;
	public int TypeMask;
	
	public int StartLevel;
	public int EndLevel;
	
	public string Anim;
	
	public bool Used;
	
	public Array EmoteFeedbacks;
	
	public string ReactAnim_Positive;
	public string ReactAnim_Neutral;
	public string ReactAnim_Negative;
	
	public DialogueEntry()
	{
		// -1 marks an entry that has not been kept yet; AddLine replaces it with the entry's
		// position in the sheet.
		EntryNumber = -1;
	}
	
	public virtual string DebugText()
	{
		string s = string.Empty;
		s = s + Statement + " ";
		s = s + "MoodMask(" + MoodMask + ") ";
		s = s + "TypeMask(" + TypeMask + ") ";
		s = s + "StartLevel(" + StartLevel + ") ";
		s = s + "EndLevel(" + EndLevel + ") ";
		
		s = s + "Emotes(";
		// Reads exactly five feedback values, which AddLine guarantees for every entry it keeps
		// because columns 17 to 21 must all parse.
		for(int i=0; i<5; i++)
			s = s + EmoteFeedbacks[i];
		s = s + ") ";
		
		s = s + "Used(" + Used + ") ";
		s = s + "ReactAnim_Positive(" + ReactAnim_Positive + ") ";
		s = s + "ReactAnim_Neutral(" + ReactAnim_Neutral + ") ";
		s = s + "ReactAnim_Negative(" + ReactAnim_Negative + ") ";
		
		return s;
	}
}

[Serializable]
public class DialogueSheet : Spreadsheet
{
	static DialogueSheet s_Instance;
	private DialogueSheet() : base()
	{
	}
	
	public static DialogueSheet Instance()
	{
  	  if( s_Instance == null )
      	s_Instance = new DialogueSheet();
  	  return s_Instance;
	}
	
	public virtual int CountEntries()
	{
		return m_Entries.length;
	}
	
	public virtual DialogueEntry GetEntryByIndex( int idx )
	{
		// An index at or past the end gives null instead of reading outside the list.
		return idx < m_Entries.length ? (DialogueEntry)m_Entries[idx] : null;
	}
	
  	public override bool AddLine( Array a )
	{
		DialogueEntry diag = new DialogueEntry();
		
		// Columns 1 to 6 give six type bits, and columns 9 to 15 below give seven mood bits.
		diag.TypeMask = ReadMaskFromColumns( 1, 6, a );
		diag.StartLevel = ReadIntFromColumn(7,a);
		diag.EndLevel = ReadIntFromColumn(8,a);
		diag.MoodMask = ReadMaskFromColumns( 9, 15, a );
		diag.Statement = ReadStringFromColumn( 16, a );
		diag.EmoteFeedbacks = ReadIntArrayFromColumns( 17, 21, a );
		diag.Anim = ReadStringFromColumn(22,a);
		diag.ReactAnim_Positive = ReadStringFromColumn(23,a);
		diag.ReactAnim_Neutral = ReadStringFromColumn(24,a);
		diag.ReactAnim_Negative = ReadStringFromColumn(25,a);
		
		// EntryNumber is assigned only to kept rows, so numbers stay consecutive even when rows
		// are rejected.
		if( diag.TypeMask != 0 && diag.MoodMask != 0 && diag.EmoteFeedbacks != null && diag.Statement != null && diag.Statement.Length > 0)
		{
			diag.EntryNumber = m_Entries.length;
			m_Entries.Add( diag );
			
			return true;
		}
		return false;
	}
	
	public virtual DialogueEntry GetEntryWithParameters( int MoodMask, int TypeMask
		                                     , int Level 
		                                     , bool IgnoreRenewTurns )
	{
		// Only logs and continues; with a zero mask no entry can match, so the count below is 0
		// and null is returned.
		if( TypeMask == 0 )
		{
			Debug.LogError("TypeMask is null" );
		}
		
		int entryCount = CountEntriesWithParameters(MoodMask, TypeMask, Level, IgnoreRenewTurns);
		if( entryCount == 0 )
		{
			Debug.LogError("Could not find dialogue entries for the current girl state. MoodMask=" + MoodMask
				+ "  Level=" + Level + " TypeMask=" + TypeMask);
				return null;
		}
		// The integer Range excludes its upper bound, so this yields 1 to entryCount, matching the
		// 1-based counting in GetNthEntryWithParameters: with 3 matches it picks 1, 2 or 3.
		return GetNthEntryWithParameters(UnityEngine.Random.Range(1, entryCount + 1), MoodMask, TypeMask, Level, IgnoreRenewTurns);
	}
	
	public virtual void UpdateRenewTurns()
	{
		DialogueEntry d = null;
        	int count =  m_Entries.length;
		for(int i = 0; i < count; i++)
    	{
        		d = (DialogueEntry)m_Entries[i];
        		// Each call lowers a positive count by one and stops at zero.
        		if( d.RenewTurns > 0 )
        			d.RenewTurns -= 1;
  		}
	}	
	
	public virtual int CountEntriesWithParameters( int MoodMask, int TypeMask
		                                     , int Level 
		                                     , bool IgnoreRenewTurns )
	{
		int matches = 0;
            int count =  m_Entries.length;
  		DialogueEntry d = null;
		for(int i = 0; i < count; i++)
    	{
        		d = (DialogueEntry)m_Entries[i];
        		
        		if( ((d.MoodMask & MoodMask) != 0) && (d.TypeMask & TypeMask) != 0 )
				{
					if( d.RenewTurns == 0 || IgnoreRenewTurns )
					{
						// A StartLevel or EndLevel of 0 leaves that side open: Start 5 with End 0
						// matches level 5 and above.
						if( d.StartLevel == 0 || Level >= d.StartLevel )
						{
							if( d.EndLevel == 0 || Level <= d.EndLevel )
							{
								matches++;
							}
						}
					}
				}
			}
		return matches;
	}
	
	public virtual DialogueEntry GetNthEntryWithParameters( int entry, int MoodMask, int TypeMask
		                                     , int Level 
		                                     , bool IgnoreRenewTurns )
	{
		int matches = 0;
            int count =  m_Entries.length;
  		DialogueEntry d = null;
		for(int i = 0; i < count; i++)
    	{
        		d = (DialogueEntry)m_Entries[i];
        		
        		if( ((d.MoodMask & MoodMask) != 0) && (d.TypeMask & TypeMask) != 0 )
				{
					if( d.RenewTurns == 0 || IgnoreRenewTurns )
					{
						if( d.StartLevel == 0 || Level >= d.StartLevel )
						{
							if( d.EndLevel == 0 || Level <= d.EndLevel )
							{
								matches++;
								// The entry number is 1-based; null is returned if there are fewer
								// matches than requested.
								if( matches == entry )
								{
									return d;
								}
							}
						}
					}
				}
			}
		return null;
	}
}
