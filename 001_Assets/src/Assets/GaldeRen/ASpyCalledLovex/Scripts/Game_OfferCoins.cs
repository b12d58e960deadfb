/*
 * Game mode that offers the player coins. The girl is put in a good mood and says a random
 * configured line, with a button to the store and a Not Now button back to activity selection. The
 * mood is saved in Begin and restored in End, and also before the store scene loads.
 */
using UnityEngine;

[System.Serializable]
public class GameMode_OfferCoins : GameLogicMode
{
	public UnityScript.Lang.Array allControls;
	public UIControl_Button okButton;
	public UIControl_Button cancelButton;
	
	public int previousMood;

	public GameMode_OfferCoins() :
		base()
	{
	}



	public virtual void DestroyControls()
	{
		if (allControls != null)
		{
			for (int i = 0; i < allControls.length; i ++)
			{
				if (allControls[i] != null)
				{
					var item = allControls[i] as UIControl;
					UISystem.RemoveControl(item);
					allControls[i] = null;
				}
			}
		}
		
		allControls = null;
	}

	public virtual void RecreateControls()
	{
		DestroyControls();
		
		allControls = new UnityScript.Lang.Array();
		
		okButton = (UIControl_Button)UIControlFactory.Instance().CreateControl("OfferCoins_GetCoins");
		cancelButton = (UIControl_Button)UIControlFactory.Instance().CreateControl("OfferCoins_NotNow");
		
		UISystem.AddControl(okButton);
		UISystem.AddControl(cancelButton);
		allControls.Add(okButton);
		allControls.Add(cancelButton);
	}
	
	/// <summary>
	/// Reads offer_coins_text_0, _1 and so on from Config until the first missing or empty key, so
	/// the keys must be numbered without gaps; e.g. keys 0, 1 and 3 yield only the first two. Falls
	/// back to a built-in line when key 0 is absent.
	/// </summary>
	public virtual string SelectRandomOfferText()
	{
		var valid_strings = new UnityScript.Lang.Array();
		
		int i = 0;
		for (; ; )
		{
			var key = "offer_coins_text_" + i;
	    	string text = Config.GetString(key);
			
	    	if (text != null && text.Length > 0)
	    		valid_strings.Add(text);
	    	else
	    		break;
			
			i ++;
		}
		
		string textOut;
		if (valid_strings.length > 0)
		{
			// Random.Range with int arguments excludes the upper bound, so every picked index is
			// valid.
			var stringPicked = valid_strings[Random.Range(0, valid_strings.length)];
			textOut = stringPicked as string;
		}
		else
		{
			textOut = "<PlayerName> your wallet is empty! Why don't you pop by the ATM?";
		}
		return textOut;
	}


	public override void Begin(int previousMode)
	{
		RecreateControls();

		// Save current mood and set it to good for this activity
		previousMood = GirlAttributes.GetMoodValue();
		GirlAttributes.SetGoodMood();
		
		var text = SelectRandomOfferText();
		UITasks.TalkBubble = text;
		MotorTasks.Speak = text;
	}


	public override void Update()
	{
		if (okButton != null && okButton.ClickedOnce())
		{
			GirlAttributes.SetMoodValue(previousMood);
			
			Loader.DoLoad(Loader.SCENE_STORE);
		}
		else if (cancelButton != null && cancelButton.ClickedOnce())
		{
			SetLogicMode(GameModes.ActivitySelect);
		}
	}


	public override void End(int nextMode)
	{
		DestroyControls();
		GirlAttributes.SetMoodValue(previousMood);
		
		// Clears the shared speech fields so the offer line does not carry into the next mode.
		UITasks.TalkBubble = null;
		MotorTasks.Speak = null;
	}
}
