/*
 * Builds the character information page: a background, a continue button, the name and text
 * labels, and ten attribute gauges in two columns. The gauges get their frames from GirlAttributes
 * once, in Initialise. The page then starts in its inactive mode, and the mode classes show or
 * hide it based on UITasks.ShowGirlInfo.
 */
using System;
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPage_GirlInfo : UIPage
{
	private UnityScript.Lang.Array m_Gauges;
	
	public UIPage_GirlInfo() : base()
	{
	}

	/// <summary>
	/// Gauges 0 to 4 form a column at x 110 and gauges 5 to 9 a column at x 252, with rows 17 apart
	/// from y 313. For example, gauge 7 sits at (252, 347).
	/// </summary>
	public static UnityScript.Lang.Array CreateGauges(){
		UnityScript.Lang.Array gauges = new UnityScript.Lang.Array();
		// Create gauges.
		for ( int i = 0; i < 10; i++ ) {
			UIControl_Sprite gauge = (UIControl_Sprite)UIControlFactory.Instance().CreateControl("CharacterInfo_Gauge");
			gauges.Add(gauge);
			int x = 110;
			int y = 313;
			if ( i < 5 )
				y += (i * 17);
			else {
				y += ((i - 5) * 17);
				x = (x+142);
			}
			gauge._SetPos(new Vector2(x, y));
		}
		return gauges;
	}

	private static UIControl_Sprite Gauge(UnityScript.Lang.Array Gauges, int i){
		return (UIControl_Sprite)Gauges[i];
	}

	/// <summary>
	/// Gauges Naughty to Responsible fill the left column and Smart to Sexy the right, in the order
	/// CreateGauges places them. This needs at least ten sprite gauges in the array.
	/// </summary>
	public static void UpdateGauges(UnityScript.Lang.Array Gauges){
		Gauge(Gauges, 0).SetFrame(GirlAttributes.GetInt("Naughty"));
		Gauge(Gauges, 1).SetFrame(GirlAttributes.GetInt("Funny"));
		Gauge(Gauges, 2).SetFrame(GirlAttributes.GetInt("HealthConscious"));
		Gauge(Gauges, 3).SetFrame(GirlAttributes.GetInt("Affectionate"));
		Gauge(Gauges, 4).SetFrame(GirlAttributes.GetInt("Responsible"));
		Gauge(Gauges, 5).SetFrame(GirlAttributes.GetInt("Smart"));
		Gauge(Gauges, 6).SetFrame(GirlAttributes.GetInt("Caring"));
		Gauge(Gauges, 7).SetFrame(GirlAttributes.GetInt("Affluent"));
		Gauge(Gauges, 8).SetFrame(GirlAttributes.GetInt("Feminine"));
		Gauge(Gauges, 9).SetFrame(GirlAttributes.GetInt("Sexy"));
	}

	public override bool Initialise(){
		if ( UIControlFactory.HasInstance() ) {
			RegisterControl(UIControlFactory.Instance().CreateControl("CharacterInfo_Background"));
			RegisterControl(UIControlFactory.Instance().CreateControl("CharacterInfo_ButtonContinue"));
			RegisterControl(UIControlFactory.Instance().CreateControl("CharacterInfo_NameBackground"));
			RegisterControl(UIControlFactory.Instance().CreateControl("GirlSelect_GirlName"));
			RegisterControl(UIControlFactory.Instance().CreateControl("GirlSelect_LikesDislikes_InGame"));
			RegisterControl(UIControlFactory.Instance().CreateControl("GirlSelect_Attributes_Left"));
			RegisterControl(UIControlFactory.Instance().CreateControl("GirlSelect_Attributes_Right"));
			// The gauges are registered after the seven named controls, so they come after them in
			// the page's control list.
			m_Gauges = CreateGauges();
			UpdateGauges(m_Gauges);
			for ( int i = 0; i < m_Gauges.length; i++ ) 
				RegisterControl((UIControl)m_Gauges[i]);
			this.RegisterMode(new UIPageMode_CharacterInfo_Inactive(), LogicModeID.Inactive);
			this.RegisterMode(new UIPageMode_CharacterInfo_Active(), LogicModeID.Active);
			SetLogicMode(LogicModeID.Inactive);
		}
		return true;
	}
}
