/*
 * Chooses a room prefab name from Config using the current girl's dialogue type and special flags,
 * instantiates it from Resources and keeps the single instance in a static field. Initialise loads
 * it and scales it tenfold, and Shutdown destroys it. The checks run in priority order: a pending
 * haunted request, then the MyLilSecret cheat, then vacation, then the dialogue type bits.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Environment
{
	/// <summary>
	/// One-shot request: the next load uses room_haunted and clears this flag; IsHauntedHouse and
	/// IsPartierHouse report what the last load chose.
	/// </summary>
	[NonSerialized]
	public static bool UseHauntedHouse = false;

	[NonSerialized]
	public static bool IsHauntedHouse = false;

	[NonSerialized]
	public static bool IsPartierHouse = false;

	[NonSerialized]
	private static GameObject m_Environment = null;

	/// <summary>
	/// An exception while loading or casting is caught and treated as a failed load, which is
	/// logged below.
	/// </summary>
	private static bool LoadEnvironment(string FileName)
  {
    try
    {
      Environment.m_Environment = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(FileName)));
    }
    catch (Exception)
    {
      Environment.m_Environment = null;
    }
    if (Environment.m_Environment != null)
    {
      return true;
    }
    Debug.LogError(RuntimeServices.op_Addition("Error loading environment ", FileName));
    return false;
  }

	private static bool LoadEnvironmentByDialogType()
  {
    int DialogTypeMask = GirlAttributes.GetDialogueTypeMask();
    string FileName = null;
    Environment.IsHauntedHouse = false;
    Environment.IsPartierHouse = false;
    if (Environment.UseHauntedHouse)
    {
      FileName = Config.GetString("room_haunted");
      Environment.IsHauntedHouse = true;
      Environment.UseHauntedHouse = false;
    }
    else if (Cheats.IsCheatEnabled("MyLilSecret"))
    {
      FileName = Config.GetString("room_average");
    }
    else if (GirlAttributes.IsOnVacation())
    {
      FileName = Config.GetString("room_average");
    }
    else if ((DialogTypeMask & DialogueType.Mask_Alpha) != 0)
    {
      FileName = Config.GetString("room_alpha");
    }
    else if ((DialogTypeMask & DialogueType.Mask_Diva) != 0)
    {
      FileName = Config.GetString("room_diva");
    }
    else if ((DialogTypeMask & DialogueType.Mask_Ghetto) != 0)
    {
      if (Game.IsCALROLIN())
      {
        FileName = Config.GetString("room_partier");
        Environment.IsPartierHouse = true;
      }
      else
      {
        FileName = Config.GetString("room_ghetto");
      }
    }
    else if ((DialogTypeMask & DialogueType.Mask_Hippie) != 0)
    {
      FileName = Config.GetString("room_hippie");
    }
    else if ((DialogTypeMask & DialogueType.Mask_PrudeGeek) != 0)
    {
      FileName = Config.GetString("room_prude");
    }
    else if (Game.IsMelnotra())
    {
      FileName = Config.GetString("room_diva");
    }
    else
    {
      FileName = Config.GetString("room_average");
    }
    // With environments disabled nothing is loaded and false is returned, so Initialise skips
    // scaling. A failed load retries once with room_average.
    if (Build.GetEnvironmentsEnabled())
    {
      if (LoadEnvironment(FileName))
      {
        return true;
      }
      else
      {
        Debug.LogWarning("Attempting to load default environment file.");
        return LoadEnvironment(Config.GetString("room_average"));
      }
    }
    return false;
  }

	public static void Initialise()
  {
    if (LoadEnvironmentByDialogType())
    {
      Vector3 NewScale = new Vector3(10, 10, 10);
      Environment.m_Environment.transform.localScale = NewScale;
    }
  }

	public static void Update()
  {
  }

	public static void Shutdown()
  {
    if (Environment.m_Environment != null)
    {
      UnityEngine.Object.Destroy(Environment.m_Environment);
    }
  }
}
