/*
 * Checks a condition and logs an error when it is false, without throwing; a null or empty message
 * is replaced by a generic text.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CHK
{
	public static void DO(bool b, string msg) {
		if (!b) {
			if (msg != null && msg.Length > 0) {
				Debug.LogError( msg );
			}
			else {
				Debug.LogError("ConditionCheck error - check call stack");
			}
		}
	}
	
	public static void DO(bool b) {
		CHK.DO(b, null);
	}
}
