/*
 * Picks a random upsell line from numbered text keys and shows and speaks it. It moves to the
 * feedback mode once the speech queue is empty.
 */
using System;
using UnityEngine;
using Priralin;

/////////////////////////////////////////////////////////////////////
//
// GameMode_GetFullVersion.cs
//

[Serializable]
public class GameMode_GetFullVersion : GameLogicMode
{
	public GameMode_GetFullVersion()
	{
		
	}

	/// <summary>
	/// Keys are tried from lite_buyme_text_0 upward. Collection stops at the first missing key or
	/// empty result, so if 0, 1 and 3 exist, only 0 and 1 are used.
	/// </summary>
	public virtual string SelectRandomBuyMeText()
	{
		UnityScript.Lang.Array texts = new UnityScript.Lang.Array();
		for(int i = 0; ; i++)
		{
			string key = "lite_buyme_text_"+i;
			
			string playerFirstName = PlayerAttributes.GetFirstName();
			string result = UIText.Get(key, playerFirstName);
			
			if(!UIText.HasText(key))
				break;

			if(result != null && result.Length > 0)
				texts.Add(result);
			else
				break;
		}
		
		string returnString;
		if(texts.length > 0)
		{
			// Now select 1
			returnString = (string)(texts[UnityEngine.Random.Range(0, texts.length)]);
		}
		else
		{
			Debug.LogError("No upsell text defined in spreadsheet!");
			returnString = null;
		}
		
		return returnString;
	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void Begin(int PrevMode)
	{
		string speakText = SelectRandomBuyMeText();
			
		UITasks.TalkBubble = speakText;
		MotorTasks.Speak = speakText;
		
		base.Begin(PrevMode);
	}
		
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void Update()
	{
		// Moves on once the speech queue text has been used up.
		if(MotorTasks.Speak.Length == 0)
			SetLogicMode(GameModes.GetFullFeedback);
	}
}
