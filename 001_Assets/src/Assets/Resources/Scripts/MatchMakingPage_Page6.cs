/*
 * Three double-arrow sliders for GTA_HairColour, GTA_Complexion and GTA_PersonalityType, laid out
 * like Page3 with 4 choices each.
 */
using System;

[Serializable]
public class MatchMakingPage_Page6 : MatchMakingPage_Sliders
{
	public MatchMakingPage_Page6(string textureName)
	{
		Init(textureName);
		Add(new Slider("specific/textures/match_making/DoubleArrow", "GTA_HairColour", -140, 167, 4, 4));
		Add(new Slider("specific/textures/match_making/DoubleArrow", "GTA_Complexion", -140, 303, 4, 4));
		Add(new Slider("specific/textures/match_making/DoubleArrow", "GTA_PersonalityType", -140, 435, 4, 4));
	}
}
