using System;
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////////////////////
//
// MusicJukebox.cs
//
// The in-game music. The songs are the game scene's audio objects
// audio_music_00, audio_music_01, ... (found by name, as SoundFX finds
// its sounds). A game starts on the first song; the menu bar turns the
// music on and off (kept in PlayerPrefs) and skips to the next song;
// level-up, achievement and game-over pause it for their own sounds.
//

[Serializable]
public class MusicJukebox
{
	private static string s_ActiveKey = "MusicJukebox_Active";
	
	private static List<AudioSource> s_Songs = new List<AudioSource>();
	private static int s_CurrentSong = 0;
	private static int s_PlayingSong = -1;
	private static bool s_Paused = false;
	private static bool s_NextSongRequested = false;
	private static bool s_PlayedInitialMusic = false;
	
	public static void Initialise()
	{
		s_Songs.Clear();
		for(int i = 0; ; i++)
		{
			AudioSource song = SoundFX.FindAudioSource("audio_music_" + (i < 10 ? "0" : "") + i);
			if(song == null)
				break;
			song.loop = true;
			song.Stop();
			s_Songs.Add(song);
		}
		if(s_Songs.Count == 0)
			Debug.LogWarning("MusicJukebox: no audio_music_NN objects in the scene.");
		
		// The first song when a game starts, else the one after the last
		if(!s_PlayedInitialMusic)
			s_CurrentSong = 0;
		else
			s_CurrentSong++;
		s_PlayedInitialMusic = true;
		
		s_PlayingSong = -1;
		s_Paused = false;
		s_NextSongRequested = false;
	}
	
	public static void Shutdown()
	{
		StopSong();
		s_Songs.Clear();
	}
	
	public static void Update()
	{
		if(s_Songs.Count == 0)
			return;
		
		if(s_NextSongRequested)
		{
			s_NextSongRequested = false;
			s_CurrentSong++;
		}
		s_CurrentSong = s_CurrentSong % s_Songs.Count;
		
		bool play = GetActive() && !s_Paused && Build.GetSoundEnabled();
		if(play && s_PlayingSong != s_CurrentSong)
		{
			StopSong();
			s_Songs[s_CurrentSong].Play();
			s_PlayingSong = s_CurrentSong;
			Debug.Log("MusicJukebox: playing " + s_Songs[s_CurrentSong].gameObject.name);
		}
		else if(!play)
		{
			StopSong();
		}
	}
	
	private static void StopSong()
	{
		if(s_PlayingSong >= 0 && s_PlayingSong < s_Songs.Count && s_Songs[s_PlayingSong] != null)
			s_Songs[s_PlayingSong].Stop();
		s_PlayingSong = -1;
	}
	
	public static void ClearPlayedInitialMusic()
	{
		s_PlayedInitialMusic = false;
	}
	
	public static bool GetActive()
	{
		return PlayerPrefs.GetInt(s_ActiveKey, 1) == 1;
	}
	
	public static void SetActive(bool active)
	{
		PlayerPrefs.SetInt(s_ActiveKey, active ? 1 : 0);
	}
	
	public static bool IsPaused()
	{
		return s_Paused;
	}
	
	public static void SetPaused(bool paused)
	{
		s_Paused = paused;
	}
	
	public static void RequestNextSong()
	{
		s_NextSongRequested = true;
	}
}
