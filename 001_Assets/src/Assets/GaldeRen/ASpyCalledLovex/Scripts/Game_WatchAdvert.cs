/*
 * Variant of the trailer mode whose callback, when the ad was shown, stores the time and level of
 * that showing, plays a sound and pays 20 money. It then always moves to GirlStatement.
 */
using UnityEngine;

[System.Serializable]
public class GameMode_WatchAdvert : GameMode_WatchATrailer
{
	public GameMode_WatchAdvert() :
		base()
	{
	}
	
	
	public override void OnVideoFinished(bool adWasShown)
	{
		Debug.Log("GameMode_WatchAdvert: OnVideoFinished");
		
		if (adWasShown)
		{
			Debug.Log("Ad was shown!");
			
			PlayerPrefs.SetString("LastDisplayedVideoAds", System.DateTime.Now.Ticks.ToString());
			PlayerPrefs.SetInt("LevelLastVideoAdShown", GirlAttributes.GetLevel());
			
			SoundFX.PlayAudioClip("audio__fx_earned_money");
			PlayerAttributes.ChangeMoneyByDelta(20, true);
		}
		
		SetLogicMode(GameModes.GirlStatement);
	}
}
