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
	
	public virtual string GetTypeString()
	{
		return !IsGift() ? !IsAction() ? !IsActivity() ? "<unknown" : "Activity" : "Action" : "Gift";
	}
	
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

	private int MultiplyAdd(int currentPoints, int points, string attributeName)
	{
		int replacement = (int)(points * (GirlAttributes.GetInt(attributeName) / 4.0f));
		replacement += currentPoints;
		return replacement;
	}

	private int ComputeDialogueTypePoints(int type)
	{
		int value;
		if (type == DialogueType.Index_Average)
		{
			value = 0;
		}
		else
		{
			int Index = 0;
			if (type == DialogueType.Index_Hippie)
			{
				Index = 0;
			}
			else if (type == DialogueType.Index_Diva)
			{
				Index = 1;
			}
			else if (type == DialogueType.Index_Ghetto)
			{
				Index = 2;
			}
			else if (type == DialogueType.Index_PrudeGeek)
			{
				Index = 3;
			}
			else if (type == DialogueType.Index_Alpha)
			{
				Index = 4;
			}
			else
			{
				UnityEngine.Debug.LogError("Invalid dialogue type.");
				value = 0;
				return value;
			}
			int points = ((int)DialoguePoints[Index]);
			value = points;
		}
		return value;
	}
	
	public virtual int ComputeScoreChange(int CharacterDialogType, string specialField)
	{
		ActivityDef activityDef = this;
		int replacement = 0;
		replacement = activityDef.MultiplyAdd(replacement, ((int)Points[0]), "Naughty");
		replacement = activityDef.MultiplyAdd(replacement, ((int)Points[1]), "Funny");
		replacement = activityDef.MultiplyAdd(replacement, ((int)Points[2]), "HealthConscious");
		replacement = activityDef.MultiplyAdd(replacement, ((int)Points[3]), "Affectionate");
		replacement = activityDef.MultiplyAdd(replacement, ((int)Points[4]), "Responsible");
		replacement = activityDef.MultiplyAdd(replacement, ((int)Points[5]), "Smart");
		replacement = activityDef.MultiplyAdd(replacement, ((int)Points[6]), "Caring");
		replacement = activityDef.MultiplyAdd(replacement, ((int)Points[7]), "Affluent");
		replacement = activityDef.MultiplyAdd(replacement, ((int)Points[8]), "Feminine");
		replacement = activityDef.MultiplyAdd(replacement, ((int)Points[9]), "Sexy");
		replacement += activityDef.ComputeDialogueTypePoints(CharacterDialogType);
		if (specialField != null && specialField.ToLower().Contains("positive"))
		{
			if (ActivitySheet.ArePositiveFlagsSet(specialField))
			{
				if (replacement < 0)
					replacement = -replacement + 1;
			}
			else if (replacement > 0)
				replacement = -replacement - 1;
		}
		else if (GetTurnsToGo() > 0 && replacement >= 0)
		{
			replacement = -replacement - 1;
		}
		if (replacement > 0)
			replacement += 10;
		else if (replacement < 0)
			replacement -= 7;
		return replacement;
	}
}
