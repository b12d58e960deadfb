/// <summary>
/// Keeps one music player alive across scene loads. The first instance to wake claims
/// s_MusicPlayer, and any later instance removes its own component.
/// </summary>
[System.Serializable]
public class MusicPlayer : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static MusicPlayer s_MusicPlayer;

	public bool MVG_Only;




	public virtual void Awake()
	{
		// When MVG_Only is set, this player runs only when Game.IsMVG is true.
		if (!MVG_Only || Game.IsMVG())
		{
			if (s_MusicPlayer != null)
			{
				UnityEngine.Object.Destroy(this);
			}
			else
			{
				UnityEngine.Object.DontDestroyOnLoad(this);
				UnityEngine.AudioSource audioSource = SoundFX.FindAudioSource("MusicPlayer");
				if (audioSource != null)
				{
					// The instance is registered even if the music does not start here. It is not
					// registered when no MusicPlayer audio source is found, so a later instance
					// can still claim the slot.
					if (!PlatformSpecificUtils.IsMusicPlaying() && Build.GetSoundEnabled())
					{
						audioSource.Play();
					}

					s_MusicPlayer = this;
				}

			}

		}

	}



	public virtual void Update()
	{
	}



	public virtual void Main()
	{
	}
}
