/*
 * Entry mode that updates the daily reward check and moves to DailyReward or ActivityFeedback. It
 * then replaces the local notifications with one randomly worded message per day, schedules the
 * daily reward notifications, and in paid builds adds the default paid outfit.
 */
using UnityEngine;

using System;

[System.Serializable]
public class GameMode_Initial : GameLogicMode
{
	public GameMode_Initial() :
		base()
	{
	}


	public override void Update()
	{
		DailyRewardChecker.Update();
		
		// SetLogicMode is called before the notification work below, which still runs in this same
		// Update.
		if (DailyRewardChecker.ShouldAward())
		{
			SetLogicMode(GameModes.DailyReward);
		}
		else
		{
			SetLogicMode(GameModes.ActivityFeedback);
		}
		
		// Cancel all notifications
		LocalNotifications.CancelAll();
		
		// Set push notifications
		DateTime notificationTime = new DateTime();
		// i runs from 1 to 29, giving one notification per day starting tomorrow at the current
		// time of day. A random value picks the text by quarters below 0.25, 0.5 and 0.75, and the
		// top quarter splits on Game.IsMVG().
		for (int i = 1; i < 30; i ++)
		{
			float textChoice = UnityEngine.Random.value;
			notificationTime = DateTime.Now.AddDays(i);
			if (textChoice < 0.25f) // watch a movie
				LocalNotifications.Schedule(notificationTime, "Fancy watching a film? X " + GirlAttributes.GetString("Name"), Build.GetGameTitle(), Build.GetGameTitle());
			else if (textChoice < 0.50f)
			{
				LocalNotifications.Schedule(notificationTime, "hey " + PlayerAttributes.GetFirstName() + " how are you. i feel hungry and bored, let's get together for dinner and drinks x x x " + GirlAttributes.GetString("Name"), Build.GetGameTitle(), Build.GetGameTitle());
			}
			else if (textChoice < 0.75f)
			{
				LocalNotifications.Schedule(notificationTime, "i'm bored. Xx " + GirlAttributes.GetString("Name"), Build.GetGameTitle(), Build.GetGameTitle());
			}
			else if (Game.IsMVG())
			{
				LocalNotifications.Schedule(notificationTime, PlayerAttributes.GetFirstName() + " pick me up at 9 and lets have fun. I'll be waiting for you honey X xx " + GirlAttributes.GetString("Name"), Build.GetGameTitle(), Build.GetGameTitle());
			}
			else
			{
				LocalNotifications.Schedule(notificationTime, "I will pop by to pick you up at 9:30 tonight. Let's have a lot of fun. X " + GirlAttributes.GetString("Name"), Build.GetGameTitle(), Build.GetGameTitle());
			}
		}
		
		DailyRewardChecker.RescheduleNotifications();
		
		// If the user has paid, add a default paid outfit to the list of owned outfits
		if(!Build.IsFreeVersion())
			GirlAttributes.AddDefaultPaidOutfit();
	}
}
