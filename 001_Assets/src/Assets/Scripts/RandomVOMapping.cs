/*
 * Maps an animation to a numbered family of sounds and plays a random one. The constructor counts
 * how many consecutively numbered audio objects exist, and GetSoundName picks among them.
 */
using UnityScript.Lang;
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class RandomVOMapping : VOMapping
{
	private string m_SoundName;

	private int m_Quantity;

	public RandomVOMapping(string AnimName, string SoundName)
  {
    m_AnimName = AnimName.Trim();
    SoundName = SoundName.Trim();
    // Drops the last character of the trimmed name before probing.
    SoundName = SoundName.Substring(0, Extensions.get_length(SoundName) - 1);
    m_SoundName = SoundName;
    // Probes audio_<name>00, audio_<name>01 and so on until one is missing, with a zero added
    // below 10; finding 00 to 02 gives m_Quantity 3.
    int i = 0;
    while (true)
    {
      string TestName = m_SoundName;
      if (i < 10)
      {
        TestName = RuntimeServices.op_Addition(TestName, "0");
      }
      TestName = RuntimeServices.op_Addition(TestName, i);
      GameObject found = FindGameObject(TestName);
      if (found == null)
      {
        break;
      }
      i++;
    }
    m_Quantity = i;
    if (m_Quantity == 0)
    {
        Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Didn't find any sounds matching ", SoundName), "? Review Config.txt and sound files."));
    }
  }

	public override string GetSoundName()
  {
    // Integer Range excludes m_Quantity, so the pick is always a probed number.
    int RandomQty = (int)Mathf.Floor(UnityEngine.Random.Range(0, m_Quantity));
    return RandomQty >= 10 ? RuntimeServices.op_Addition(m_SoundName, RandomQty) : RuntimeServices.op_Addition(RuntimeServices.op_Addition(m_SoundName, "0"), RandomQty);
  }
}
