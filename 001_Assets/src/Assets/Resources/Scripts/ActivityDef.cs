/*
 * Holds one entry of an activity table and scores it. The entry counts as an activity, action or
 * gift only by the exact value of TypeMask. ComputeScoreChange weights the ten Points against
 * GirlAttributes values and adds a DialoguePoints entry picked by dialogue type. It then reshapes
 * the sign using the special field or the renewal counter. The renewal counter lives in
 * PlayerPrefs under a key built from Index, so it persists between sessions. RestartCounter arms
 * it and UpdateCounter counts it down by one per call.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class ActivityDef
{
	public int Index;
	
	public int TypeMask;
	
	public int Level;
	
	public int MoodMask;
	
	public string Title;
	
	public int RenewTurns;
	
	public UnityScript.Lang.Array Points;
	
	public UnityScript.Lang.Array DialoguePoints;
	
	public string AnimPositive;
	
	public bool AnimPositive_DoSpeech;
	
	public string AnimNegative;
	
	public bool AnimNegative_DoSpeech;
	
	public int MoneyChange;
	
	public string PositiveText;
	
	public string NegativeText;
	
	public string CutsceneImage;
	
	public string CutscenePosText;
	
	public string CutsceneNegText;
	
	public string StatsId;
	
	public string Special;
	
	public virtual bool IsGift()
	{
		return TypeMask == 4;
	}

	public virtual bool IsAction()
	{
		return TypeMask == 2;
	}
	
	public virtual bool IsActivity()
	{
		return TypeMask == 1;
	}
	
	/// <summary>
	/// Checks gift, then action, then activity; a TypeMask other than exactly 4, 2 or 1 (for
	/// example a combination of bits) falls through to the unknown text.
	/// </summary>
	public virtual string GetTypeString()
	{
		return !IsGift() ? !IsAction() ? !IsActivity() ? "<unknown" : "Activity" : "Action" : "Gift";
	}
	
	/// <summary>
	/// PlayerPrefs.GetInt yields 0 for a missing key, so an entry whose counter was never restarted
	/// reads as available.
	/// </summary>
	public virtual int GetTurnsToGo()
	{
		return UnityEngine.PlayerPrefs.GetInt("ActivityDBEntry_" + Index);
	}

	private void SetTurnsToGo(int turns)
	{
		UnityEngine.PlayerPrefs.SetInt("ActivityDBEntry_" + Index, turns);
	}

	public virtual void ResetCounter()
	{
		SetTurnsToGo(0);
	}
	
	public virtual void RestartCounter()
	{
		SetTurnsToGo(RenewTurns);
	}
	
	/// <summary>
	/// Moves the stored count one step toward zero and logs only on the call that reaches zero; a
	/// count already at zero stays there.
	/// </summary>
	public virtual void UpdateCounter()
	{
		int turns = GetTurnsToGo();
		if (turns > 0)
		{
			turns--;
			SetTurnsToGo(turns);
			if (turns == 0)
			{
				string output = "You can now " + Title;
				UnityEngine.Debug.Log(output);
			}
		}
	}
	
	/// <summary>
	/// Walks Points and DialoguePoints by length, so both arrays must be non-null.
	/// </summary>
	public virtual string DebugText()
	{
		string output = string.Empty;
		output += "TypeMask(" + TypeMask + ") ";
		output += "Level(" + Level + ") ";
		output += "MoodMask(" + MoodMask + ") ";
		output += "Title(" + Title + ") ";
		output += "RenewTurns(" + RenewTurns + ") ";
		output += "Points(";
		for (int i = 0; i < Points.length; i++)
		{
			output += Points[i] + " ";
		}
		output += ") ";
		output += "DialoguePoints(";
		for (int i = 0; i < DialoguePoints.length; i++)
		{
			output += DialoguePoints[i] + " ";
		}
		output += ") ";
		output += "AnimPositive(" + AnimPositive + ") ";
		output += "AnimPositive_DoSpeech(" + AnimPositive_DoSpeech + ") ";
		output += "AnimNegative(" + AnimNegative + ") ";
		output += "AnimNegative_DoSpeech(" + AnimNegative_DoSpeech + ") ";
		output += "MoneyChange(" + MoneyChange + ") ";
		output += "PositiveText(" + PositiveText + ") ";
		output += "NegativeText(" + NegativeText + ") ";
		output += "CutsceneImage(" + CutsceneImage + ") ";
		output += "CutscenePosText(" + CutscenePosText + ") ";
		output += "CutsceneNegText(" + CutsceneNegText + ") ";
		output += "StatsId(" + StatsId + ") ";
		output += "Special(" + Special + ") ";
		return output;
	}

	/// <summary>
	/// Scales points by the attribute value divided by 4 and truncates toward zero before adding:
	/// points 3 with attribute 2 gives 1.5, so 1, and points -3 gives -1.
	/// </summary>
	private int MultiplyAdd(int currentPoints, int points, string attributeName)
	{
		int total = (int)(points * (GirlAttributes.GetInt(attributeName) / 4.0f));
		total += currentPoints;
		return total;
	}

	/// <summary>
	/// The average dialogue type earns nothing; the other five types read DialoguePoints slots 0 to
	/// 4, so that array needs at least five entries. An unmatched type logs an error and scores 0.
	/// </summary>
	private int ComputeDialogueTypePoints(int type)
	{
		int value;
		if (type == DialogueType.Index_Average)
		{
			value = 0;
		}
		else
		{
			int pointsIndex = 0;
			if (type == DialogueType.Index_Hippie)
			{
				pointsIndex = 0;
			}
			else if (type == DialogueType.Index_Diva)
			{
				pointsIndex = 1;
			}
			else if (type == DialogueType.Index_Ghetto)
			{
				pointsIndex = 2;
			}
			else if (type == DialogueType.Index_PrudeGeek)
			{
				pointsIndex = 3;
			}
			else if (type == DialogueType.Index_Alpha)
			{
				pointsIndex = 4;
			}
			else
			{
				UnityEngine.Debug.LogError("Invalid dialogue type.");
				value = 0;
				return value;
			}
			value = (int)DialoguePoints[pointsIndex];
		}
		return value;
	}
	
	/// <summary>
	/// Points needs at least ten entries, read in the fixed attribute order below.
	/// </summary>
	public virtual int ComputeScoreChange(int CharacterDialogType, string specialField)
	{
		int score = 0;
		score = MultiplyAdd(score, (int)Points[0], "Naughty");
		score = MultiplyAdd(score, (int)Points[1], "Funny");
		score = MultiplyAdd(score, (int)Points[2], "HealthConscious");
		score = MultiplyAdd(score, (int)Points[3], "Affectionate");
		score = MultiplyAdd(score, (int)Points[4], "Responsible");
		score = MultiplyAdd(score, (int)Points[5], "Smart");
		score = MultiplyAdd(score, (int)Points[6], "Caring");
		score = MultiplyAdd(score, (int)Points[7], "Affluent");
		score = MultiplyAdd(score, (int)Points[8], "Feminine");
		score = MultiplyAdd(score, (int)Points[9], "Sexy");
		score += ComputeDialogueTypePoints(CharacterDialogType);
		// A special field containing "positive" in any letter case replaces the renewal check. If
		// ActivitySheet.ArePositiveFlagsSet accepts it, a negative score flips to positive plus
		// one (-5 becomes 6). Otherwise a positive score flips to negative minus one. A score of
		// zero is left as is.
		if (specialField != null && specialField.ToLower().Contains("positive"))
		{
			if (ActivitySheet.ArePositiveFlagsSet(specialField))
			{
				if (score < 0)
					score = -score + 1;
			}
			else if (score > 0)
				score = -score - 1;
		}
		else if (GetTurnsToGo() > 0 && score >= 0)
		{
			// While the entry is still renewing, any non-negative score is forced negative: 0
			// becomes -1 and 4 becomes -5.
			score = -score - 1;
		}
		// Pushes nonzero results further from zero: -5 ends as -12 and 6 as 16, while an exact 0
		// gets no bonus.
		if (score > 0)
			score += 10;
		else if (score < 0)
			score -= 7;
		return score;
	}
}
