/*
 * Plays or stops the AudioSource on a scene object found by name.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class SoundFX
{
	public static bool PlayAudioClip(string name)
  {
    return PlayAudioClip(name, false);
  }

	/// <summary>
	/// Returns true whenever the source is found, even when the build has sound disabled and
	/// nothing plays; loop is set either way.
	/// </summary>
	public static bool PlayAudioClip(string name, bool loop)
  {
    AudioSource audioSource = FindAudioSource(name);
    if (audioSource != null)
    {
      audioSource.loop = loop;
      if (Build.GetSoundEnabled())
      {
        audioSource.Play();
      }
      return true;
    }
    Debug.LogError(RuntimeServices.op_Addition("Failed playing sound ", name));
    return false;
  }

	/// <summary>
	/// A missing source returns false without logging.
	/// </summary>
	public static bool StopAudioClip(string name)
  {
    AudioSource audioSource = FindAudioSource(name);
    if (audioSource != null)
    {
      audioSource.Stop();
      return true;
    }
    return false;
  }

	public static AudioSource FindAudioSource(string name)
  {
    GameObject soundObject = GameObject.Find(name);
    if (soundObject != null)
    {
      return soundObject.audio;
    }
    return null;
  }
}
