/*
 * Base mapping from an animation name to a voice sound; PlayVO plays the object audio_ plus
 * GetSoundName, which subclasses override and which is empty here.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class VOMapping
{
	protected string m_AnimName;

	public virtual string AnimName()
  {
    return m_AnimName;
  }

	public virtual GameObject FindGameObject(string SoundName)
  {
    string name = RuntimeServices.op_Addition("audio_", SoundName);
    return GameObject.Find(name);
  }

	public virtual void PlayVO()
  {
    string SoundName = GetSoundName();
    SoundFX.PlayAudioClip(RuntimeServices.op_Addition("audio_", SoundName));
  }

	public virtual string GetSoundName()
  {
    return string.Empty;
  }
}
