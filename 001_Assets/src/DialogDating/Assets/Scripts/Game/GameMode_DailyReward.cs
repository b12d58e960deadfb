/*
 * Builds a centred daily-reward panel from factory-made UI controls. The panel has a header with
 * the streak message, five day rows with check marks for the days reached, and an OK button. Every
 * control is recorded in allControls so that DestroyControls can remove them all. The panel is
 * rebuilt in Begin and whenever the screen size changes. Pressing OK pays the day's coins, plus a
 * streak bonus when it is due, marks the reward as given and moves to the girl statement.
 */
using System;
using UnityEngine;
using Priralin;


/////////////////////////////////////////////////////////////////////
//
// GameMode_DailyReward.cs
//

[Serializable]
public class GameMode_DailyReward : GameLogicMode
{
	/// <summary>
	/// Each control added to UISystem is also kept here, which is how DestroyControls finds it
	/// again.
	/// </summary>
	public UnityScript.Lang.Array allControls; 
	/// <summary>
	/// Streak length needed for the bonus. The next field holds the bonus amount in coins.
	/// </summary>
	public static int s_UninterruptedDaysReward = 29;
	public static int s_UninterruptedDaysRewardCoins = 1000;
	
	public virtual void DestroyControls()
	{
		if(allControls != null)
			for(int i = 0; i < allControls.length; i++)
				if(allControls[i] != null)
				{
					UISystem.RemoveControl((UIControl)allControls[i]);
					allControls[i] = null;
				}

		// The list itself is dropped after its entries are removed and nulled, so calling this
		// twice is harmless.
		allControls = null;
	}
	
	public UIControl_Button okButton;

	public float screenWidth;
	public float screenHeight;

	
	/// <summary>
	/// Lays the panel out from the origin, then moves every control by one offset. The width is 70%
	/// of the screen, capped at 575: a 640-wide screen gives 448, and a 1024-wide screen gives 575.
	/// </summary>
	public virtual void RecreateControls()
	{
		DestroyControls();
		allControls = new UnityScript.Lang.Array();
		
		float currentY = 0;
		float width = Screen.width * 0.7f;
		if(width > 575)
			width = 575;
		
		UIControl_TextureRegion topRegion = (UIControl_TextureRegion)UIControlFactory.Instance().CreateControl("DailyReward_Top");
		topRegion.SetPos(new Vector2(0,0));
		topRegion.SetWidthUniformly(width);
		currentY += topRegion.Height();
		UISystem.AddControl(topRegion);
		
		allControls.Add(topRegion);
		
		UIControl_Text statusText = (UIControl_Text)UIControlFactory.Instance().CreateControl("DailyReward_UninterruptedText");
		// Centred horizontally on the header, two thirds of the way down it.
		statusText.SetPos(new Vector2(topRegion.Width()/2, 2*(topRegion.Height()/3) + topRegion.GetDimensions().y));
		UISystem.AddControl(statusText);
		
		allControls.Add(statusText);
		
		// The remaining count is clamped at zero: a streak of 25 shows 4, and a streak of 31 shows
		// 0.
		statusText.SetText(
			"Collect "+Mathf.Max(0,s_UninterruptedDaysReward-DailyRewardChecker.GetUninterruptedDays()) +" more rewards\nfor "+(s_UninterruptedDaysRewardCoins)+" free coins!"
		);

		// Uses integer division. A width of 320 gives 20, 1280 gives 52, and 200 gives 20 - 4 =
		// 16, which stays above the floor of 14.
		int fontSize = Mathf.Max(14,20+(Screen.width-320)/30);
		statusText.SetFontSize(fontSize);
		
		for(int i = 0; i < 5; i++)
		{
			UIControl_TextureRegion region = (UIControl_TextureRegion)UIControlFactory.Instance().CreateControl("DailyReward_Item");
			region.SetWidthUniformly(width);
			region.SetPos(new Vector2(0,currentY));
				
			currentY += region.Height();
			
			UISystem.AddControl(region);
			allControls.Add(region);
			
			// Rows up to DayNumber get a check, so DayNumber 2 checks days 1 to 3. A negative
			// DayNumber checks none.
			if(i <= DailyRewardChecker.DayNumber())
			{
				UIControl_TextureRegion checkBox = (UIControl_TextureRegion)UIControlFactory.Instance().CreateControl("DailyReward_Check");
				checkBox.SetWidthUniformly(region.Height());
				// The check is a square the height of the row, placed against the panel's right
				// edge.
				checkBox.SetPos(new Vector2(width-region.Height(),region.GetDimensions().y));
				UISystem.AddControl(checkBox);
				
				allControls.Add(checkBox);
			}
			
			UIControl_Text text = (UIControl_Text)UIControlFactory.Instance().CreateControl("DailyReward_Text");
			text.SetPos(new Vector2(region.Width()/2, region.Height()/2+region.GetDimensions().y));
			UISystem.AddControl(text);
			
			allControls.Add(text);
			text.SetText("Day "+(i+1)+": "+GetRewardCoinsForDay(i)+" coins");
			text.SetFontSize(fontSize);
		}
		
		okButton =(UIControl_Button)UIControlFactory.Instance().CreateControl("DailyReward_Bottom");
		okButton.SetPos(new Vector2(0,currentY));
		okButton.SetWidthUniformly(width);
		currentY += okButton.Height();
		
		UISystem.AddControl(okButton);
		
		allControls.Add(okButton);
		
		// Centring offset: an 800x600 screen with a 560 width and a total height of 400 gives
		// (120, 100).
		float xpos = (Screen.width - width) / 2;
		float ypos = (Screen.height - currentY) / 2;
	
		Vector2 offset = new Vector2(xpos, ypos);
		
		for(int i = 0; i < allControls.length; i++)
		{
			UIControl control = (UIControl)allControls[i];
			control.Move(offset);
		}
		
		// The size is stored so that Update can spot a resize or rotation.
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public override void Begin(int previousMode)
	{
		RecreateControls();
		
		MotorTasks.Celebrate = true;
	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void Update()
	{
		// DayNumber is used as the index, so day 0 pays 50 coins.
		if(okButton.ClickedOnce())
		{
			PlayerAttributes.ChangeMoneyByDelta(GetRewardCoinsForDay(DailyRewardChecker.DayNumber()), true);
		
			// At 29 or more uninterrupted days, the streak goes back to 0 and 1000 coins are added
			// on top of the day's reward.
			if(DailyRewardChecker.GetUninterruptedDays() >= s_UninterruptedDaysReward)
			{
				DailyRewardChecker.SetUninterruptedDays(0);
				PlayerAttributes.ChangeMoneyByDelta(s_UninterruptedDaysRewardCoins, true);
			}
			
			DailyRewardChecker.SetAwarded();
			SetLogicMode(GameModes.GirlStatement);
		}
		
		if(Screen.width != screenWidth ||
			Screen.height != screenHeight)
			RecreateControls();
	}
	
	/// <summary>
	/// Does not call base.End. It only removes the panel's controls.
	/// </summary>
	public override void End(int nextMode)
	{
		DestroyControls();
	}
	
	public virtual int GetRewardCoinsForDay(int dayNumber)
	{
		// Rises linearly with no cap: index 0 pays 50 and 4 pays 250. A DayNumber of 5 would pay
		// 300, more than any row shows.
		return (dayNumber+1) * 50;
	}
}
