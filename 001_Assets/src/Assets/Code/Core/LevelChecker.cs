using System;
using UnityEngine;

/////////////////////////////////////////////////////////////////////
//
// LevelChecker.cs
//
// The level at which the free version stops the game and asks for the
// full one (Build.ShouldJumpToBuyCheck): config "upsell_level", read
// again on the main menu so the game uses what the config holds then.
//

[Serializable]
public class LevelChecker
{
	private static int s_DefaultUpsellLevel = 10;
	private static int s_UpsellLevel = -1;
	
	public static void Update()
	{
		if(Config.HasKey("upsell_level"))
			s_UpsellLevel = Config.GetInt("upsell_level");
		else
			s_UpsellLevel = s_DefaultUpsellLevel;
	}
	
	public static int GetUpsellLevel()
	{
		if(s_UpsellLevel < 0)
			Update();
		return s_UpsellLevel;
	}
}
