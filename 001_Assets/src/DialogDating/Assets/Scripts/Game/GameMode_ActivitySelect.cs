/*
 * Shows the activities menu, and OnGUI turns the player's choice into the next step. Choosing
 * speak returns to the girl statement. A trailer activity goes ahead only when a video is
 * available. Any other activity goes ahead only if the player can afford it, and otherwise coins
 * are offered. For an affordable activity, the index is recorded, and keywords in the lowercased
 * Special text trigger outfit unlocks, body, skin and environment changes and analytics events. It
 * then switches to plead, the IAP advert, the editor scene, the cutscene scene or activity
 * feedback. End hides the menu and clears the selection.
 */
using System;
using UnityEngine;
using Priralin;

/////////////////////////////////////////////////////////////////////
//
// GameMode_ActivitySelect.cs
//

#pragma warning disable 0219
#pragma warning disable 0162

[Serializable]
public class GameMode_ActivitySelect : GameLogicMode
{
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		
		// Raised here and lowered again in End.
		UITasks.ActivitiesMenu = true;
	}
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

    public override void Update()
	{
		base.Update();
		
		// A breakup request is checked every frame while the menu is open, so it can leave this
		// mode even if nothing is selected.
		if(GameTasks.DoBreakup == true)
		{
			SetLogicMode(GameModes.Breakup);
			return;
		}
    }

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public override void OnGUI()
	{
		if(UITasks.SpeakSelected == true)
		{
			// Cleared at once, so a single speak press is handled only one time.
			UITasks.SpeakSelected = false;
			SetLogicMode(GameModes.GirlStatement);
		}
		else
		{
			// The selection is cleared only in End. Until the mode changes, the same choice is
			// evaluated again on every GUI call.
			ActivityDef activity = UITasks.SelectedActivity;
			if(null != activity)
			{
				// Ugly ugly ugly. Hardcoded activities :-(
				//
				if(null!=activity.Special && activity.Special.ToLower().IndexOf("watchgametrailer") != -1)
				{
					// With no video available, nothing changes and the selection stays. The check
					// runs again on the next GUI call.
					if(VideoAds.IsVideoAvailable() == true)
					{
						MotorTasks.SetSelectedActivityIndex(activity.Index);
						SetLogicMode(GameModes.WatchATrailer);
					}
					return;
				}
				
				// Example: with 30 money and a MoneyChange of -50, the target is -20, so coins are
				// offered. A MoneyChange of -30 gives 0, which is allowed.
				int targetMoney = PlayerAttributes.GetMoney() + activity.MoneyChange;
				if(targetMoney >= 0)
				{
					MotorTasks.SetSelectedActivityIndex(activity.Index);
					
					if(null != activity.Special && activity.Special.ToLower().IndexOf("outfit") != -1)
					{
						// Example: Special "Outfit_3, zvirus" becomes "outfit_3, zvirus", is cut
						// at the first space to "outfit_3,", and loses its comma to give
						// "outfit_3". Substring(7) then leaves "3".
						string outfitIndexString = activity.Special.ToLower();
						outfitIndexString = outfitIndexString.Substring(outfitIndexString.IndexOf("outfit"));
						if(outfitIndexString.IndexOf(" ") != -1)
						{
							outfitIndexString = outfitIndexString.Substring(0, outfitIndexString.IndexOf(" "));
							outfitIndexString = outfitIndexString.Replace(",", string.Empty);
						}
						
						try
						{
							// Substring(7) skips "outfit" plus one more character. Text shorter
							// than seven characters throws here, and the catch below logs it. A
							// negative index is stored in OutfitIndex but is not added as an
							// outfit.
							int	outfitIndex = UnityScript.Lang.UnityBuiltins.parseInt(outfitIndexString.Substring(7));
							MotorTasks.OutfitIndex = outfitIndex;
							if(outfitIndex >= 0)
							{
								GirlAttributes.AddUniqueOutfit(outfitIndex);
								Analytics.LogEvent("addOutfit",outfitIndex.ToString(),"addOutfit");
							}
						}	
						catch(Exception)
						{
							Debug.LogError("Failed to parse outfit index: " + activity.Special);
						}
					}
					// If "breakup" is present, none of the keyword effects below run, and the game
					// goes to the plead mode.
					if(activity.Special.ToLower().IndexOf("breakup") != -1)
					{
						Analytics.LogEvent("specialAction","breakup","breakup");
						SetLogicMode(GameModes.Plead);
					}
					else
					{
						if(activity.Special.ToLower().IndexOf("breast_augment") != -1)
						{
								Analytics.LogEvent("specialAction","breastAugment","breastAugment");

	
							// Augment always sets the Breasts modifier to 140.
							int newBreastScale = 140;
							GirlAttributes.SetBoneMod(newBreastScale, "Breasts");
							
							if(null!=GameController.GetCharacter())
								GameController.GetCharacter().UpdateBoneModifications();
						}
						
						if(activity.Special.ToLower().IndexOf("breast_reduce") != -1)
						{
							// Reduce only lowers the value: 60 becomes 20, while 10 stays 10.
							int newBreastScale = 20;
							if(GirlAttributes.GetBoneMod("Breasts") > newBreastScale)
								GirlAttributes.SetBoneMod(newBreastScale, "Breasts");
								
							if(null!=GameController.GetCharacter())
								GameController.GetCharacter().UpdateBoneModifications();
								
							Analytics.LogEvent("specialAction","breastReduce","breastReduce");
						}
						
						if(activity.Special.ToLower().IndexOf("zvirus") != -1)
						{					
							Analytics.LogEvent("specialAction","giveZVirus","giveZVirus");
							
							GirlAttributes.SetUseZVirus(true);
							
							GameController.GetCharacter().UpdateSkins();
							GameController.GetCharacter().UglyTintHack();
						}
						
						// "customize" ends the keyword chain. The antidote, vampire, haunted,
						// vacation and cutscene or feedback steps in the else branch are all
						// skipped.
						if(activity.Special.ToLower().IndexOf("customize") != -1)
						{
							Analytics.LogEvent("specialAction","customize","customize");
							
							if(Build.IsFreeVersion() == true)
							{
								SetLogicMode(GameModes.IAPAdvert);
							}
							else
							{
								Loader.DoLoad(Loader.SCENE_CHARACTEREDITOR);
							}
						}
						else
						{
							if(activity.Special.ToLower().IndexOf("antidote") != -1)
							{
								Analytics.LogEvent("specialAction","giveZVirusAntidote","giveZVirusAntidote");

								GirlAttributes.SetUseZVirus(false);
								
								GameController.GetCharacter().UpdateSkins();
								GameController.GetCharacter().UglyTintHack();
							}
							
							if(activity.Special.ToLower().IndexOf("set_vampire_enabled") != -1)
							{
								Analytics.LogEvent("specialAction","vampireEnabled","vampireEnabled");
                                GirlAttributes.SetVampireEnabled(true);
                                GameController.GetCharacter().UpdateSkins();
                                GameController.GetCharacter().UglyTintHack();
                            }
                            // The disabled check runs after the enabled one, so if both keywords
                            // appear, vampire ends up disabled.
                            if(activity.Special.ToLower().IndexOf("set_vampire_disabled") != -1)
                            {
                                Analytics.LogEvent("specialAction","vampireDisabled","vampireDisabled");
                                GirlAttributes.SetVampireEnabled(false);
                                GameController.GetCharacter().UpdateSkins();
                                GameController.GetCharacter().UglyTintHack();
                            }
							
							if(activity.Special.ToLower().IndexOf("hauntedgo") != -1)
							{
								Analytics.LogEvent("specialAction","hauntedHouse","hauntedHouse");
								Environment.UseHauntedHouse = true;
							}
							if(activity.Special.ToLower().IndexOf("vacationgo") != -1)
							{
								Analytics.LogEvent("specialAction","goOnVacations","goOnVacations");


								GirlAttributes.SetOnVacation(true);
							}
							if(activity.Special.ToLower().IndexOf("vacationleave") != -1)
							{
								Analytics.LogEvent("specialAction","leaveVacations","leaveVacations");
								GirlAttributes.SetOnVacation(false);
							}
							
							// This path leaves through a scene load instead of ActivityFeedback.
							// Only a score change above zero picks the positive text, so a change
							// of 0 shows CutsceneNegText.
							if(null != activity.CutsceneImage && activity.CutsceneImage.Length > 0)
							{	
								Analytics.LogEvent("action",activity.Title,"withCutscene");
								
								// Switch to the cutscene loader here.
								if(activity.ComputeScoreChange(GirlAttributes.GetDialogueTypeIndex(), activity.Special) > 0)
									MotorTasks.CutsceneText = activity.CutscenePosText;
								else
									MotorTasks.CutsceneText = activity.CutsceneNegText;
									
								MotorTasks.CutsceneText = StringProcessor.ProcessString(MotorTasks.CutsceneText);	
								MotorTasks.CutsceneImageName = activity.CutsceneImage;
								LoaderBackgroundImage.SetUseSpecificNextTime();
								Loader.DoLoad(Loader.SCENE_CUTSCENE);
							}
							else
							{
								Analytics.LogEvent("action",activity.Title,activity.Title);
								SetLogicMode(GameModes.ActivityFeedback);
							}
						}
												
					}
				}
				else
					SetLogicMode(GameModes.OfferCoins);
			}
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void End(int NextMode)
	{
		// Clearing both here means the next entry into this mode starts with no leftover choice.
		UITasks.ActivitiesMenu = false;
		UITasks.SelectedActivity = null;

		base.End(NextMode);
	}
}
