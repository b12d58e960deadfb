/*
 * Holds the voice mappings read from Config and plays the matching one when an animation is
 * played.
 */
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Boo.Lang.Runtime;
using System;

[Serializable]
public partial class VOPlayer
{
	[NonSerialized]
	public static Array m_VOMappings = new Array();

	/// <summary>
	/// Only the first mapping whose animation name matches is played.
	/// </summary>
	public static void AnimPlayedCallback(string AnimName)
  {
    for (int i = 0; i < VOPlayer.m_VOMappings.length; i++)
    {
      object obj = VOPlayer.m_VOMappings[i];
      if (!(obj is VOMapping))
      {
        obj = RuntimeServices.Coerce(obj, typeof(VOMapping));
      }
      VOMapping mapping = (VOMapping)obj;
      if (mapping.AnimName() == AnimName)
      {
        mapping.PlayVO();
        break;
      }
    }
  }

	/// <summary>
	/// Replaces the list, then passes vomap_0, vomap_1 and so on to InitialiseDef until the first
	/// missing or empty entry.
	/// </summary>
	public static void Initialise()
  {
    VOPlayer.m_VOMappings = new Array();
    int i = 0;
    while (true)
    {
      string MapName = RuntimeServices.op_Addition("vomap_", i);
      string vomap = Config.GetString(MapName);
      if (vomap != null && Extensions.get_length(vomap) > 0)
      {
        InitialiseDef(vomap);
      }
      else
      {
        break;
      }
      i++;
    }
  }
}
