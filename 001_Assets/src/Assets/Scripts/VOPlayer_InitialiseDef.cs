using System;
using UnityEngine;

// The other half of VOPlayer: one voice-over mapping from config "vomap_N",
// "anim,sound" (plays audio_<sound>) or "anim,prefix*" (plays one of
// audio_<prefix>00, audio_<prefix>01, ... at random).
public partial class VOPlayer
{
	public static void InitialiseDef(string vomapDefinition)
	{
		string[] parts = vomapDefinition.Split(',');
		if(parts.Length != 2 || parts[0].Trim().Length == 0 || parts[1].Trim().Length == 0)
		{
			Debug.LogError("Invalid vomap \"" + vomapDefinition + "\": expected anim,sound or anim,prefix*");
			return;
		}
		
		string sound = parts[1].Trim();
		if(sound.EndsWith("*"))
			m_VOMappings.Add(new RandomVOMapping(parts[0], sound));
		else
			m_VOMappings.Add(new SimpleVOMapping(parts[0], sound));
	}
}
