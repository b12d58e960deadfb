/*
 * Three double-arrow sliders for PA_HairColour, PA_Build and PA_Appearance at x -140, each
 * offering 4 choices with padding 4.
 */
using System;

[Serializable]
public class MatchMakingPage_Page3 : MatchMakingPage_Sliders
{
	public MatchMakingPage_Page3(string textureName)
	{
		Init(textureName);
		Add(new Slider("specific/textures/match_making/DoubleArrow", "PA_HairColour", -140, 167, 4, 4));
		Add(new Slider("specific/textures/match_making/DoubleArrow", "PA_Build", -140, 303, 4, 4));
		Add(new Slider("specific/textures/match_making/DoubleArrow", "PA_Appearance", -140, 435, 4, 4));
	}
}
