/*
 * Star rating page with five rows for GA_Naughty through GA_Responsible, 75 apart from y 148, with
 * 5 choices and padding 6 each.
 */
using System;

[Serializable]
public class MatchMakingPage_Page4 : MatchMakingPage_Sliders
{
	public MatchMakingPage_Page4(string textureName)
	{
		Init(textureName);
		Add(new Slider("specific/textures/match_making/Star", "GA_Naughty", 81, 148, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "GA_Funny", 81, 223, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "GA_HealthConscious", 81, 298, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "GA_Affectionate", 81, 373, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "GA_Responsible", 81, 448, 5, 6));
	}
}
