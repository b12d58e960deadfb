/*
 * Star rating page with five rows for PA_Mischievous through PA_Attentive at x 81. The rows are 75
 * apart from y 148, each with 5 choices and padding 6.
 */
using System;

[Serializable]
public class MatchMakingPage_Page1 : MatchMakingPage_Sliders
{
	public MatchMakingPage_Page1(string textureName)
	{
		Init(textureName);
		Add(new Slider("specific/textures/match_making/Star", "PA_Mischievous", 81, 148, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "PA_Humorous", 81, 223, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "PA_HealthConscious", 81, 298, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "PA_Sensitive", 81, 373, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "PA_Attentive", 81, 448, 5, 6));
	}
}
