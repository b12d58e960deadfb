/*
 * Static wrapper over PlayerPrefs for player data. Integer attributes are stored under keys
 * prefixed "PA_", while the first name uses an unprefixed key. Money changes go through
 * ChangeMoneyByDelta, which also records earned or spent totals in Stats.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class PlayerAttributes
{
	public static int GetInt( string key )
	{
		return PlayerPrefs.GetInt( "PA_" + key );
	}

	public static void SetInt( string key, int value )
	{
		PlayerPrefs.SetInt( "PA_" + key, value );
	}

	public static string GetFirstName ()
	{
		return PlayerPrefs.GetString( "FirstName" );
	}

	public static void SetFirstName ( string s )
	{
		PlayerPrefs.SetString( "FirstName", s );
	}

	public static void ResetMoney()
	{
		SetInt("Money",200);
	}

	public static int GetMoney()
	{
		return GetInt("Money");
	}
	
	public static void ChangeMoneyByDelta( int deltaCash , bool allowModifiers )
	{
		// Doubling applies only to gains, only when modifiers are allowed and the 2xcurr key
		// exists: +50 becomes +100, while -30 stays -30.
		if ( allowModifiers && deltaCash > 0 && PlayerPrefs.HasKey("2xcurr") ) deltaCash *= 2;
		int m = GetMoney() + deltaCash;
		SetInt("Money",m);
		// A zero delta writes back the unchanged balance and records nothing in Stats.
		if ( deltaCash > 0 ) 
			Stats.AddMoneyEarned( deltaCash );
		else if ( deltaCash < 0 ) 
			Stats.AddMoneySpent( -deltaCash );
	}
}
