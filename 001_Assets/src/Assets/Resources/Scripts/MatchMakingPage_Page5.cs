/*
 * Star rating page with five rows for GA_Smart through GA_Sexy, laid out the same way as Page4: x
 * 81, 5 choices, padding 6.
 */
using System;

[Serializable]
public class MatchMakingPage_Page5 : MatchMakingPage_Sliders
{
	public MatchMakingPage_Page5(string textureName)
	{
		Init(textureName);
		Add(new Slider("specific/textures/match_making/Star", "GA_Smart", 81, 148, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "GA_Caring", 81, 223, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "GA_Affluent", 81, 298, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "GA_Feminine", 81, 373, 5, 6));
		Add(new Slider("specific/textures/match_making/Star", "GA_Sexy", 81, 448, 5, 6));
	}
}
