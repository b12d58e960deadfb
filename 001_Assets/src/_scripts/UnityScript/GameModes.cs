/*
 * Integer ids 0 to 17, one for each game mode, held as static fields. NonSerialized keeps them out
 * of Unity serialization. They are neither const nor readonly, so any code can reassign them at
 * run time.
 */
using System;

[System.Serializable]
public class GameModes
{
	[NonSerialized]
	public static int Initial = 0;
	
	[NonSerialized]
	public static int GirlStatement = 1;
	
	[NonSerialized]
	public static int PlayerEmote = 2;
	
	[NonSerialized]
	public static int EmoteFeedback = 3;
	
	[NonSerialized]
	public static int ActivitySelect = 4;
	
	[NonSerialized]
	public static int ActivityFeedback = 5;
	
	[NonSerialized]
	public static int LevelUp = 6;
	
	[NonSerialized]
	public static int GetFullVersion = 7;
	
	[NonSerialized]
	public static int GetFullFeedback = 8;
	
	[NonSerialized]
	public static int AwardAchievement = 9;
	
	[NonSerialized]
	public static int Breakup = 10;
	
	[NonSerialized]
	public static int Plead = 11;
	
	[NonSerialized]
	public static int DailyReward = 12;
	
	[NonSerialized]
	public static int OfferCoins = 13;
	
	[NonSerialized]
	public static int Outfit = 14;
	
	[NonSerialized]
	public static int IAPAdvert = 15;
	
	[NonSerialized]
	public static int WatchAdvert = 16;
	
	[NonSerialized]
	public static int WatchATrailer = 17;
}
