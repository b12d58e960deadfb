/*
 * Maps an animation name to one fixed sound name, both trimmed of whitespace.
 */
using System;

[Serializable]
public class SimpleVOMapping : VOMapping
{
	private string m_SoundName;

	public SimpleVOMapping(string AnimName, string SoundName)
  {
    m_AnimName = AnimName.Trim();
    m_SoundName = SoundName.Trim();
  }

	public override string GetSoundName()
  {
    return m_SoundName;
  }
}
