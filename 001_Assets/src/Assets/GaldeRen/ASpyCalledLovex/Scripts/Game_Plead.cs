/*
 * Game mode where the girl, set to a bad mood, says a plea line from the dialogue sheet. Once
 * MotorTasks.Speak is empty it shows the plead UI and waits for UITasks.PleadNextGameMode to name
 * the next mode.
 */
using UnityEngine;

[System.Serializable]
public class GameMode_Plead : GameLogicMode
{
	public GameMode_Plead() :
		base()
	{
	}

	public virtual string SelectPleadText()
	{
		DialogueEntry entry = null;

		entry = DialogueSheet.Instance().GetEntryWithParameters(MoodTypes.Plead, 
			GirlAttributes.GetDialogueTypeMask(), 
			GirlAttributes.GetLevel(), true);

		string text;
		// Uses a fixed line when no Plead entry matches the mood mask and level.
		if(entry == null)
		{
			Debug.LogError("Error: couldn't find breakup dialog line.");
			text = "Please don't break up with me!";
		}
		else text = entry.Statement;

		return text;
	}

	public override void Begin(int PrevMode)
	{
		var text = SelectPleadText();
		UITasks.TalkBubble = text;
		MotorTasks.Speak = text;
		UITasks.PleadNextGameMode = -1;

		GirlAttributes.SetBadMood();

		base.Begin(PrevMode);
	}

	public override void Update()
	{
		if (MotorTasks.Speak.Length == 0)
		{
			UITasks.Plead = true;

			if (UITasks.PleadNextGameMode != -1)
				SetLogicMode(UITasks.PleadNextGameMode);
		}
	}


	public override void End(int NextMode)
	{
		UITasks.Plead = false;
		UITasks.PleadNextGameMode = -1;
		UITasks.TalkBubble = null;
	}
}
