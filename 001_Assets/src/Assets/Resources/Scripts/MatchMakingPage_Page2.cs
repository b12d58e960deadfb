/*
 * Star rating page laid out like Page1, with five rows for PA_Intelligence through PA_Strong, 5
 * choices each, 75 apart from y 148.
 */
using System;

[Serializable]
public class MatchMakingPage_Page2 : MatchMakingPage_Sliders
{
	public MatchMakingPage_Page2(string textureName)
	{
		Init(textureName);
		Add(new Slider("specific/textures/match_making/Star", "PA_Intelligence", 81, 148, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "PA_Masculine", 81, 223, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "PA_Wealth", 81, 298, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "PA_Caring", 81, 373, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "PA_Strong", 81, 448, 5, 6));
	}
}
