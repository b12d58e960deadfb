/*
 * Base for sheets that turn a parsed row, an array of column strings in which a null cell counts
 * as empty, into entries stored in m_Entries. It has helpers that read bit masks, integers,
 * integer lists, strings and flags from columns. Subclasses override AddLine, and the base version
 * rejects every row.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class Spreadsheet : LineProcessor
{
	protected Array m_Entries;
	
	public Spreadsheet()
	{	
		m_Entries = new Array();
	}

	public virtual int ReadMaskFromColumns( int startColumn, int endColumn, Array a )
	{
		int mask = 0;
		for( int c = startColumn; c <= endColumn; c++ )
		{
			int d = c - startColumn;
			// Each filled column sets its own bit: over columns 5 to 7 with 5 and 7 filled, the
			// mask is binary 101, which is 5.
			mask = mask | (((a[c] != null))?(1 << (d)):(0));
		}
		return mask;
	}
	
	public virtual Array ReadIntArrayFromColumns( int startColumn, int endColumn, Array a )
	{
		Array ret = new Array(); 
		for( int c = startColumn; c <= endColumn; c++ )
		{
			if( a[c] != null )
			{
				string s = (string)a[c];
				try
				{
					// Parsed as a float and truncated, so "3.7" gives 3; one empty cell, or one
					// that throws while parsing, makes the whole result null.
					int i = (int)UnityScript.Lang.UnityBuiltins.parseFloat(s);
					ret.Add( i );
				}
				catch( System.Exception )
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}
		return ret;	
	}
	
	public virtual int ReadIntFromColumn( int column, Array a )
	{
		int value = 0;
		if( a[column] != null )
		{
			string s = (string)a[column];
			try
			{
				// A cell that fails to parse is logged and gives 0, the same value as an empty
				// cell.
				value = (int)UnityScript.Lang.UnityBuiltins.parseFloat(s);
			}
			catch( System.Exception )
			{
				Debug.LogError("Not a valid number: " + s); 
			}
		}
		return value;
	}
	
	/// <summary>
	/// Returns the trimmed text, or string.Empty (never null) for an empty or whitespace-only cell.
	/// </summary>
	public virtual string ReadStringFromColumn( int c, Array a )
	{
		string s = (string)a[c];
		if( s != null && s.Length > 0 )
		{
			s = s.Trim();
			if( s.Length > 0 )
			{
				return s;
			}
		}
		return string.Empty;
	
	}
	
	
	
	/// <summary>
	/// Any non-empty text counts as true, including "0" or "false".
	/// </summary>
	public virtual bool ReadBooleanFromColumn( int column, Array a )
	{
		if (a[column] != null)
		{
		  string val = (string)a[column];
		  if (val.Length > 0)
		  {
		      return true;
		  }
		}
		return false;
	}
	
	// Returns false if failed to add taskline for some reason
  	public virtual bool AddLine( Array a )
  	{
  		return false;
  	}
  	
  	public virtual int Count()
  	{
  		return m_Entries.length;
  	}
  	
  	public virtual object GetEntry()
  	{
  		// The integer Range excludes its upper bound, so the index runs from 0 to Count() - 1.
  		return m_Entries[ UnityEngine.Random.Range(0, Count()) ];
  	}
}
