/*
 * Drives the in-between loader scene. Each frame it either fades out and destroys the MusicPlayer
 * object, or counts frames and loads Loader.NextLevel after 10 of them. The fade happens when the
 * next scene is the game or, in MVG builds, character generation.
 */
using UnityEngine;

[System.Serializable]
public class LoaderController : MonoBehaviour
{
	private int updates;
	
	public static bool HasMusic()
	{
		GameObject mPlayer = GameObject.Find("MusicPlayer");
		
		return (mPlayer != null);
	}
	
	public static bool NeedToRemoveMusic()
	{
		return (HasMusic() && (Loader.NextLevel == Loader.SCENE_GAME 
		                       || (Loader.NextLevel == Loader.SCENE_CHARACTERGENERATION && Game.IsMVG())));
	}
	
	public static void UpdateRemoveMusic()
	{
		GameObject mPlayer = GameObject.Find("MusicPlayer");
		
		if(mPlayer != null)
		{
			var music = (AudioSource)mPlayer.GetComponent(typeof(AudioSource)); 
			if(music != null)
			{
				
				// Volume drops by 0.05 per frame, so a full-volume track takes 20 frames to reach
				// 0. At 0 the object is destroyed and the static reference is cleared.
				music.volume = Mathf.Max(music.volume - 0.05f, 0);
				
				if(music.volume == 0)
				{
					GameObject.Destroy(mPlayer);
					MusicPlayerJ.s_MusicPlayer = null;
				}
			}
		}
	}
	
	public static void RemoveMusicNow()
	{
		GameObject mPlayer = GameObject.Find("MusicPlayer");
		
		if(mPlayer != null)
		{
			var music = (AudioSource)mPlayer.GetComponent(typeof(AudioSource)); 
			if(music != null)
			{
				GameObject.Destroy(mPlayer);
				MusicPlayerJ.s_MusicPlayer = null;
			}
		}
	}
	
	public virtual void Update()
	{
		if (NeedToRemoveMusic())
		{
			UpdateRemoveMusic();
		} else {
			updates++;
					
			// The equality check means the load is requested once, and frames spent fading are not
			// counted.
			if (updates == 10)
			{
				Application.LoadLevel(Loader.NextLevel);
			}
		}
	}
}
