using System;
using UnityEngine;

// The on-screen debug text of the game scenes: with the debug menu enabled,
// the girl's attributes (GirlAttributes.DebugRender) over the scene.
[Serializable]
public class OnScreenDebug
{
	public static void DoGUI()
	{
		if(Game.GetDebugMenuEnabled())
			GirlAttributes.DebugRender(true);
	}
}
