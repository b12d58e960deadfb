/*
 * Draws the heart meter, the level number and the money counter. Begin caches the named controls
 * and places the coin near the right edge of the screen. Each frame UpdateControls crops a red or
 * blue heart sprite from the atlas so that it fills from the bottom in proportion to the level
 * progress. The text is only rewritten when the level or the money has changed since it was last
 * drawn.
 */
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPageMode_Heart_Active : UIPageMode_Heart
{
		private UIControl_TextureRegion m_HeartFullRed;
		private UIControl_TextureRegion m_HeartFullBlue;
		private UIControl_TextureRegion m_HeartEmpty;
		private UIControl_Text m_LevelText;
		private UIControl_Text m_MoneyText;
		private UIControl_TextureRegion m_Coin;
		private int m_LastLevel;
		private int m_LastMoney;
	public UIPageMode_Heart_Active() : base()
	{
		// -10 works as a never-drawn marker, so the first update writes the text unless the real
		// value is exactly -10.
		m_LastLevel = -10;
		m_LastMoney = -10;
	}

	public override void Begin(int PreviousMode){
		GetUIPage().SetControlsVisible(true);
		GetUIPage().SetControlsEnabled(true);
		m_HeartFullRed = (UIControl_TextureRegion)(GetUIPage().GetControlByName("Heart_FullRed"));
		m_HeartFullBlue = (UIControl_TextureRegion)(GetUIPage().GetControlByName("Heart_FullBlue"));
		m_HeartEmpty = (UIControl_TextureRegion)(GetUIPage().GetControlByName("Heart_Empty"));
		m_LevelText = (UIControl_Text)(GetUIPage().GetControlByName("Heart_LevelText"));
		m_MoneyText = (UIControl_Text)(GetUIPage().GetControlByName("Heart_MoneyText"));
		m_Coin = (UIControl_TextureRegion)(GetUIPage().GetControlByName("Heart_MoneyCoin"));
		
		// The offset is measured from the right edge. On a 1024-wide normal-density screen the
		// coin lands at x 952, y 80, and is 18 pixels square.
		var pos = new Vector2(-72,80);
		var size = new Vector2(18,18);
		if(Build.IsHighDensityScreen())
        {
			pos *= 2;
            size *= 2;
        }
			
		m_Coin.SetDimensions(new Rect(Screen.width + pos.x, pos.y ,size.x ,size.y));
			
		UpdateControls();
	}

	public virtual void UpdateLevelText(){
		if ( m_LastLevel != GirlAttributes.GetLevel() ) {
			m_LastLevel = GirlAttributes.GetLevel();
			// When the 2xlvlup key exists, level 7 shows as *7*.
			string prefix = (PlayerPrefs.HasKey("2xlvlup")) ? "*":"";
			m_LevelText.SetText(prefix + m_LastLevel + prefix);
		}
	}

	public virtual void UpdateMoneyText(){
		if ( m_LastMoney != PlayerAttributes.GetMoney() ) {

			m_LastMoney = PlayerAttributes.GetMoney();
			// When the 2xcurr key exists, 150 money shows as 150+.
			string postfix = (PlayerPrefs.HasKey("2xcurr")) ? "+":"";
			m_MoneyText.SetText(m_LastMoney + postfix);
		}
	}

	private void UpdateControls(){
		float levelPercentage = GirlAttributes.LevelPercentage();
		UIControl_TextureRegion heartObj = null;
		float u;
		Vector2 uv2;
		u = 0;
		uv2 = new Vector2();
		// unit and xInc turn atlas pixel coordinates into 0 to 1 UVs.
		float unit = 1f / UIControlFactory.Instance().TexSize().y;
		float xInc = 1f / UIControlFactory.Instance().TexSize().x;
		if ( GirlAttributes.GetInt("Mood") < 0 ) {
			m_HeartFullRed.SetVisible(false);
			m_HeartFullBlue.SetVisible(true);
			heartObj = m_HeartFullBlue;
			u = 149; // in pixel so compute accordingly to scale and texture
			// The red and blue sprites are each 73 pixels wide, at x 0 to 73 and x 149 to 222, and
			// both end at pixel row 431.
			uv2 = new Vector2(222f * xInc, 431f * unit);
		}
		else {
			m_HeartFullRed.SetVisible(true);
			m_HeartFullBlue.SetVisible(false);
			heartObj = m_HeartFullRed;
			u = 0;
			uv2 = new Vector2(73f * xInc, 431f * unit);
		}

		float heart_size = 73f * (!Build.IsHighDensityScreen() ? 1 : 2);
		// The visible height scales with progress. At 0.5 on normal density the heart is 73 by
		// 36.5.
		heartObj.SetSize( new Vector2(heart_size, heart_size * levelPercentage) );

		Vector2 shift = m_HeartEmpty._GetPos();
		int shift_factor = (!Build.IsHighDensityScreen() ? 73 : 73 * 2);
		// The sprite moves down by the unfilled part, so it stays anchored to the bottom of the
		// empty heart. At 0.5 that is 36.5 pixels.
		shift.y += (shift_factor - shift_factor * levelPercentage);
		heartObj._SetPos(shift);

		// The top UV edge drops by the same share. At 0.5 the crop runs from pixel row 394.5 to
		// 431.
		Vector2 uv1 = new Vector2(u * xInc, (431f - 73f * levelPercentage) * unit);
		heartObj.SetUVs(uv1, uv2);
		UpdateLevelText();
		UpdateMoneyText();
	}

	public override void Update(){
		if ( !ShouldBeInactive() )
			UpdateControls();
		else SetLogicMode(LogicModeID.Inactive);
	}
}
