/*
 * Loads activity rows from a spreadsheet into one shared list and filters them for the current
 * game state. AddLine turns each parsed row into an ActivityDef and keeps it only if it has a
 * title, a type mask equal to a single ActivityTypeMask value, at least one mood and a full set of
 * point columns. ListAvailable filters the kept entries by the girl's mood and level and a type
 * filter. It then drops entries whose Special text conflicts with the current vampire, virus,
 * vacation or haunted-house state. The static flag helpers read function-like tokens such as
 * require(x) out of Special text and check or change spreadsheet flags through GirlAttributes.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ActivitySheet : Spreadsheet
{
	static ActivitySheet s_Instance;
	/// <summary>
	/// Starts at -1 and is raised by AddLine to the highest Level read; GetMaxLevel falls back to
	/// 35 while it is not positive.
	/// </summary>
	static public int s_MaxLevel = -1;
	
	static string activityFlagPrefsPrefix = "ActivityFlag_";
	
	private ActivitySheet() : base()
	{
	}
	
	/// <summary>
	/// Creates the instance on the first call; every later call returns that same object and its
	/// loaded entries.
	/// </summary>
	public static ActivitySheet Instance()
	{
   		if( s_Instance == null )
      		s_Instance = new ActivitySheet();
  		return s_Instance;
	}
	
	public virtual void ResetCounters()
	{
  		// Forwards to every loaded entry in load order; UpdateCounters below does the same.
  		foreach( ActivityDef def in m_Entries )
  		{
  			def.ResetCounter();
  		}
	}
	public virtual void UpdateCounters()
	{
  		foreach( ActivityDef def in m_Entries )
  		{
  			def.UpdateCounter();
  		}
	}
	
	public override bool AddLine( Array a )
	{
		// Column 8 holds the title, and rows with no value there are rejected before any other
		// column is read.
		if( (string)a[8] != null )
		{
			ActivityDef def = new ActivityDef();
   			// Set to the number of entries kept so far, so it equals the entry's position in
   			// m_Entries if the row is kept; GetActivityByIndex looks entries up by this value.
   			def.Index = m_Entries.length;
			
			// Columns 1 to 3 become bits 0 to 2: a value only in column 2 gives mask 2.
			def.TypeMask = ReadMaskFromColumns( 1, 3, a );
			
			def.Level = ReadIntFromColumn(4,a);
			// The maximum is raised before the type and mood checks, so a row rejected further
			// down still counts toward it.
			if(s_MaxLevel < def.Level)
				s_MaxLevel = def.Level;
			
			def.MoodMask = ReadMaskFromColumns( 5, 7, a );
			def.Title = (string)a[8];
			
			def.RenewTurns = ReadIntFromColumn(9, a);
			// All ten columns 10 to 19 must hold numbers, otherwise the reader returns null and
			// the check below rejects the row.
			def.Points = ReadIntArrayFromColumns( 10, 19, a );
			
			def.DialoguePoints = ReadIntArrayFromColumns( 20, 24, a );
			
			def.AnimPositive = ReadStringFromColumn(25, a);
			def.AnimPositive_DoSpeech = ReadBooleanFromColumn(26, a);
			
			def.AnimNegative = ReadStringFromColumn(27, a);
			def.AnimNegative_DoSpeech = ReadBooleanFromColumn(28, a);
			
			def.MoneyChange = ReadIntFromColumn(29, a);
			
			def.PositiveText = ReadStringFromColumn(30, a);
			def.NegativeText = ReadStringFromColumn(31, a);
			
			def.CutsceneImage = ReadStringFromColumn(32, a);
			def.CutscenePosText = ReadStringFromColumn(33, a);
			def.CutsceneNegText = ReadStringFromColumn(34, a);
			
			def.StatsId = ReadStringFromColumn(35, a);
			
			def.Special = ReadStringFromColumn(36, a);
			
			// The mask must equal one type value exactly, so a row whose type columns combine into
			// any other value is dropped.
			if( def.TypeMask == (int)ActivityTypeMask.Vaginal 
				|| def.TypeMask == (int)ActivityTypeMask.Anal
				|| def.TypeMask == (int)ActivityTypeMask.Oral
			  )
			{
				if( def.MoodMask != 0 && def.Points != null )
				{
					m_Entries.Add( def );
					
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Collects ten player attribute values, read from PlayerAttributes by name, in a fixed order.
	/// </summary>
	private Array GetPlayerAttributes()
	{
		Array a = new Array();
		
		a.Add(PlayerAttributes.GetInt("Mischievous"));		
		a.Add(PlayerAttributes.GetInt("Humorous"));		
		a.Add(PlayerAttributes.GetInt("HealthConscious"));	
		a.Add(PlayerAttributes.GetInt("Sensitive"));		
		a.Add(PlayerAttributes.GetInt("Attentive"));		
		a.Add(PlayerAttributes.GetInt("Intelligence"));		
		a.Add(PlayerAttributes.GetInt("Masculine"));		
		a.Add(PlayerAttributes.GetInt("Wealth"));			
		a.Add(PlayerAttributes.GetInt("Caring"));			
		a.Add(PlayerAttributes.GetInt("Strong"));			
		
		return a;
	}
	
	public virtual Array ListAvailable( int TypeFilter )
	{
		Array a = new Array();
		
  		int Level = GirlAttributes.GetLevel();
        	int Mood = GirlAttributes.GetMood();
        	int count =  m_Entries.length;
  		ActivityDef d = null;
		
  		Array playerAttr = GetPlayerAttributes();

		// The cheats raise the level only when the filter is exactly Oral or exactly Anal, so a
		// combined filter keeps the real level.
		if( Cheats.IsCheatEnabled( "SirMike" ) && TypeFilter == (int)ActivityTypeMask.Oral )
			Level = 1000;
		else if(Cheats.IsCheatEnabled("SirWilliam") && TypeFilter == (int)ActivityTypeMask.Anal )
			Level = 1000;
	

        
		for(int i = 0; i < count; i++)
    	{

        		d = (ActivityDef)m_Entries[i];    
        		// An entry passes if it shares at least one mood bit with the current mood, its
        		// level does not exceed the current one, and it shares a type bit with the filter.
        		if((d.MoodMask & Mood) != 0)
				{
					if ( d.Level <= Level )
					{
						if ( (d.TypeMask & TypeFilter) != 0 )
						{	
							// Each state has a paired entry to turn it on and another to turn it
							// off, and only the one that changes the current state is offered.
							// Vampire and vacation tokens match as substrings (vacation ignoring
							// case), while antidote, zvirus and haunted tokens must be the whole
							// Special text.
							if(d.Special != null && d.Special.Contains("set_vampire_enabled") && GirlAttributes.GetVampireEnabled())
							{
								continue;						
							}
							else if(d.Special != null && d.Special.Contains("set_vampire_disabled") && !GirlAttributes.GetVampireEnabled())
							{
								continue;
							}
						
							if( d.Special == "antidote" && !GirlAttributes.GetUseZVirus() )
							{
								continue;
							}
							else if( d.Special == "zvirus" && GirlAttributes.GetUseZVirus() )
							{
								continue;
							}
							
							if( d.Special != null && d.Special.ToLower().IndexOf("vacationgo") != -1 && GirlAttributes.IsOnVacation() )
							{
								continue;
							}
							else if( d.Special != null && d.Special.ToLower().IndexOf("vacationleave") != -1 && !GirlAttributes.IsOnVacation() )
							{
								continue;
							}
							
							if( d.Special == "hauntedgo" && Environment.IsHauntedHouse )
							{
								continue;
							}
							else if( d.Special == "hauntedleave" && !Environment.IsHauntedHouse )
							{
								continue;
							}
							
							a.Add(d);
						}
					}
				}
			}
		
       	 // An empty result is logged as an error but still returned as an empty array.
       	 if (a.length == 0)
			Debug.LogError("Activity list length is 0!");

        	return a;
	}
	
	public virtual ActivityDef GetActivityByIndex(int idx)
	{
		 int count =  m_Entries.length;
  		 ActivityDef d = null;
  
  		 Array playerAttr = GetPlayerAttributes();
  
		// Linear search on the stored Index rather than the array position; returns null when no
		// entry has that index.
		for( int i = 0; i < count; i++ )
		{
			d = (ActivityDef)m_Entries[i];
			if( d.Index == idx )
			{
				return d;
			}
		}
		return null;  
	}
	
	/// <summary>
	/// Matches the level exactly, unlike ListAvailable, which also accepts lower levels.
	/// </summary>
	public virtual Array ListAvailableForLevel( int Level )
	{
		Array a = new Array();
		
        	int count =  m_Entries.length;
  		ActivityDef d = null;

		for(int i = 0; i < count; i++)
    	{

        		d = (ActivityDef)m_Entries[i];    
        		if( d.Level == Level )
				{
					a.Add(d);
				}
			}
		return a;
	}
	
	public static int GetMaxLevel()
	{
		return s_MaxLevel > 0 ? s_MaxLevel : 35; // default to 35 levels if no data is found
	}
	
	/// <summary>
	/// Returns the arguments of every functionName(...) token in the Special text. For example,
	/// "require(a), set(b)" becomes "require(a),set(b)", which is split on commas; for "require"
	/// the result is ["a"]. Returns null for empty input or when the function does not appear.
	/// </summary>
	private static Array GetSpecialFieldFunctionParams( string specialField, string functionName )
	{
		if( specialField == null || specialField.Length == 0 || functionName == null || functionName.Length == 0 )
		{
			return null;
		}
		
		// Spaces and tabs are removed so that "require( a )" still matches "require(".
		specialField = specialField.Replace( " ", string.Empty );
		specialField = specialField.Replace( "\t", string.Empty );
		
		string funcStr = functionName + "(";
		if( specialField == null || specialField.IndexOf( funcStr ) == -1 )
		{
			return null;
		}
		
		Array params1 = (System.Array)specialField.Split(","[0]);
		
		if( params1 == null )
		{
			return null;
		}
		
		Array args = new Array();
		
		for( int i = 0; i < params1.length; i++ )
		{
			string param = (string)params1[i];
			if( param.IndexOf( funcStr ) != -1 )
			{
				// Drops the function prefix and every closing parenthesis, leaving only the
				// argument text.
				param = param.Substring( funcStr.Length );
				param = param.Replace( ")", string.Empty );
				args.Add( param );
			}
		}
		
		return args;
	}
	
	public static bool AreRequiredFlagsSet( string specialField )
	{
		// Returns true when there are no require tokens; otherwise every listed flag must be set.
		Array requireFlags = GetSpecialFieldFunctionParams( specialField, "require" );
		
		for( int i = 0; requireFlags != null && i < requireFlags.length; i++ )
		{
			string requireFlag = (string)requireFlags[i];
			if( GirlAttributes.GetSpreadsheetFlagSet( requireFlag ) == false )
			{
				return false;
			}
		}
		
		return true;
	}
	
	public static bool ArePositiveFlagsSet( string specialField )
	{
		// Uses the same rule as AreRequiredFlagsSet, applied to positive(...) tokens.
		Array positiveFlags = GetSpecialFieldFunctionParams( specialField, "positive" );
		
		for( int i = 0; positiveFlags != null && i < positiveFlags.length; i++ )
		{
			string positiveFlag = (string)positiveFlags[i];
			if( GirlAttributes.GetSpreadsheetFlagSet( positiveFlag ) == false )
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Sets each flag named in set(...) tokens; ClearSpreadsheetFlags below clears those named in
	/// clear(...) tokens.
	/// </summary>
	public static void SetSpreadsheetFlags( string specialField )
	{
		Array setFlags = GetSpecialFieldFunctionParams( specialField, "set" );
		
		for( int i = 0; setFlags != null && i < setFlags.length; i++ )
		{
			string setFlag = (string)setFlags[i];
			GirlAttributes.SetSpreadsheetFlag( setFlag );
		}
	}
	
	public static void ClearSpreadsheetFlags( string specialField )
	{
		Array clearFlags = GetSpecialFieldFunctionParams( specialField, "clear" );
		
		for( int i = 0; clearFlags != null && i < clearFlags.length; i++ )
		{
			string clearFlag = (string)clearFlags[i];
			GirlAttributes.ClearSpreadsheetFlag( clearFlag );
		}
	}
}
