/*
 * Game mode for cycling through the girl's owned outfits with Previous and Next, wrapping at both
 * ends, until Done returns to activity selection. Begin copies the owned outfit indices, appends
 * -1 as an extra unowned entry, and starts on the current outfit when the list holds it. Each
 * change is applied to both the character and MotorTasks.OutfitIndex.
 */
using UnityEngine;

[System.Serializable]
public class GameMode_Outfit : GameLogicMode
{
	public UnityScript.Lang.Array allOutfits;

	public int currentIndex;


	public GameMode_Outfit() :
		base()
	{
	}


	public override void Begin(int PreviousMode)
	{
		allOutfits = GirlAttributes.GetOwnedOutfitIndices();
		allOutfits.Add(-1);

		currentIndex = 0;

		// Find current index if it exists
		var currentOutfitIndex = GameController.GetCharacter().GetOutfitIndex();
		for (int outfitIndex = 0; outfitIndex < allOutfits.length; outfitIndex ++)
		{
			// Compares the boxed entries with object.Equals; the last match wins, and with no
			// match the first entry stays selected.
			if (object.Equals(allOutfits[outfitIndex], currentOutfitIndex))
				currentIndex = outfitIndex;
		}
			
		SetOutfit(currentIndex);

		UISystem.AddControl(UIControlFactory.Instance().CreateControl("Outfits_Previous"));
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("Outfits_Next"));
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("Outfits_Done"));

		base.Begin(PreviousMode);
	}


	public virtual bool Clicked(string name)
	{
		var button = UISystem.GetControlByName(name) as UIControl_Button;

		return (button != null && button.Clicked());
	}

	public virtual void SetOutfit(int idx)
	{
		// Wraps around: one past the end goes to 0 and -1 goes to the last entry; e.g. with 3
		// entries, 3 becomes 0 and -1 becomes 2.
		if (idx >= allOutfits.length)
			idx = 0;

		if (idx < 0)
			idx = allOutfits.length - 1;

		currentIndex = idx;

		GameController.GetCharacter().SetOutfitIndex((int)allOutfits[currentIndex]);
		MotorTasks.OutfitIndex = (int)allOutfits[currentIndex];

		GameController.GetCharacter().UpdateSkins();
		GameController.GetCharacter().UglyTintHack();
	}

	public virtual int OutfitCount()
	{
		return allOutfits.length;
	}


	public override void Update()
	{
		// Done does not return early, so a Next or Previous click in the same frame still applies.
		if (Clicked("Outfits_Done"))
			SetLogicMode(GameModes.ActivitySelect);

		if (Clicked("Outfits_Next"))
		{
			SetOutfit(currentIndex + 1);
		
			if (!object.Equals(allOutfits[currentIndex], -1)) // don't celebrate if the player changes outfit onto the unowned outfit
				MotorTasks.Celebrate = true;
		}

		if (Clicked("Outfits_Previous"))
		{
			SetOutfit(currentIndex - 1);
			if(!object.Equals(allOutfits[currentIndex], -1)) // don't celebrate if the player changes outfit onto the unowned outfit
				MotorTasks.Celebrate = true;
		}

		base.Update();
	}


	public override void End(int NextMode)
	{
		UISystem.RemoveControlByName("Outfits_Previous");
		UISystem.RemoveControlByName("Outfits_Next");
		UISystem.RemoveControlByName("Outfits_Done");

		base.End(NextMode);
	}

	/// <summary>
	/// Records the character's current outfit as owned, and does nothing when there is no
	/// character.
	/// </summary>
	public static void UpdateOutfitsOwned()
	{
		// Add current outfit to owned outfits
		var character = GameController.GetCharacter();
		if (character != null)
			GirlAttributes.AddUniqueOutfit(character.GetOutfitIndex());
	}
}
