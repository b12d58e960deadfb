/*
 * Tracks a numbered set of goals against game statistics and shows them on a two-screen board.
 * Achievements.Update fills a static slot list once, with one condition object per index. It then
 * polls each remaining slot; on success it clears the slot, stores the index in PlayerPrefs and
 * queues it for PopAwardedAchievement. The index is the shared key for everything: the PlayerPrefs
 * flag, the UIText title and description keys, the icon texture path and the board cell position.
 * AchievementMode_Board lays out one icon and button per index, and hands the clicked index to
 * AchievementMode_ShowItem through a static field before switching modes.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using Boo.Lang;
using Priralin;


[System.Serializable]
public class Achievement_Modes
{
	/// <summary>
	/// Mode ids passed to RegisterMode and SetLogicMode. BoardMode keeps the int default of 0, so
	/// the two ids stay distinct only while ShowItem keeps its value of 1; both are plain statics,
	/// not constants.
	/// </summary>
	public static int BoardMode;
	public static int ShowItem = 1;
	
	public Achievement_Modes()
	{
	}
}

[System.Serializable]
public class Achievement
{
	public Achievement()
	{
	}
	
	/// <summary>
	/// Condition that Achievements.Update polls on every call; returning true awards the slot once.
	/// The base version returns false, so a plain Achievement is never awarded.
	/// </summary>
	public virtual bool Update()
	{
		return false;
	}
}

[System.Serializable]
public class AchievementMode_ShowItem : LogicMode
{
	
	/// <summary>
	/// Index of the achievement to display. AchievementMode_Board sets it before switching here,
	/// and Begin reads it for the title, description, icon and awarded check.
	/// </summary>
	public static  int s_AchievementToShow;

	private UIControl m_Backgrnd;
	private UIControl_Button m_ButtonBack;
	private UIControl_Text m_TitleText;
	private UIControl_Text m_DescriptionText;
	private UIControl_TextureRegion m_Icon;
	
	public  AchievementMode_ShowItem() : base()
	{
		// If creating or casting any control throws, the boot scene is loaded, and the early
		// return skips the EnableControls call below.
		try
		{
			m_Backgrnd = UIControlFactory.Instance().CreateControl("Achievements_Single_Empty");
			m_ButtonBack = (UIControl_Button)UIControlFactory.Instance().CreateControl("Achievements_ButtonBack");
			m_TitleText = (UIControl_Text)UIControlFactory.Instance().CreateControl("Achievements_Title");
			m_DescriptionText = (UIControl_Text)UIControlFactory.Instance().CreateControl("Achievements_Description");
			m_Icon = (UIControl_TextureRegion)UIControlFactory.Instance().CreateControl("Achievements_Icon");
			
			UISystem.AddControl(m_Backgrnd);
			UISystem.AddControl(m_ButtonBack);
			UISystem.AddControl(m_TitleText);
			UISystem.AddControl(m_DescriptionText);
			UISystem.AddControl(m_Icon);
		}
		catch(Exception)
		{
			Loader.DoLoad(Loader.SCENE_BOOT);
			return;
		}

		// Controls start hidden and disabled; Begin turns them on.
		EnableControls(false);
	}
	
	public override void Begin(int PreviousMode)
	{
		// All controls are enabled first, and then only the icon is hidden again for an
		// achievement not yet awarded. Locked entries therefore still show their title and
		// description.
		EnableControls(true);
		
		m_TitleText.SetText(Achievements.GetAchievementTitle(s_AchievementToShow));
		m_DescriptionText.SetText(Achievements.GetAchievementDescription(s_AchievementToShow));

		UISystem.RemoveControl(m_Icon);
		// The texture path is built from the index; for example, index 3 gives
		// specific/textures/achievements/icons/ach_3.
		m_Icon.SetTextureName(Achievements.GetAchievementTextureName(s_AchievementToShow));
		UISystem.AddControl(m_Icon);
		
		
		if(Achievements.IsAwarded(s_AchievementToShow))
		{
			m_Icon.SetVisible(true);
			m_Icon.SetEnabled(true);
		}
		else
		{

			m_Icon.SetVisible(false);
			m_Icon.SetEnabled(false);
		}
	}

	public override void End(int NextMode)
	{
		EnableControls(false);
	}

	public override void Update()
	{
		base.Update();
		
		// Back or Escape returns to the board. Leaving the scene is done by the board's own Back.
		if(m_ButtonBack.Clicked() || Input.GetKeyDown(KeyCode.Escape))
		{
			SetLogicMode(Achievement_Modes.BoardMode);
		}
	}

	public virtual void EnableControls(bool enabled)
	{
		m_ButtonBack.SetVisible(enabled);
		m_ButtonBack.SetEnabled(enabled);
		m_Backgrnd.SetEnabled(enabled);
		m_Backgrnd.SetVisible(enabled);
		
		m_TitleText.SetVisible(enabled);
		m_TitleText.SetEnabled(enabled);
		m_DescriptionText.SetVisible(enabled);
		m_DescriptionText.SetEnabled(enabled);
		
		m_Icon.SetVisible(enabled);
		m_Icon.SetEnabled(enabled);
	}
}

[System.Serializable]
public class AchievementMode_Board : LogicMode
{
	private UIControl m_AchievementsBackgrnd;
	private UIControl_Button m_ButtonBack;
	/// <summary>
	/// Parallel lists indexed by achievement number: entry i of each holds the icon and the button
	/// for achievement i. Both hold m_AchievementCount entries once the constructor succeeds.
	/// </summary>
	private UnityScript.Lang.Array m_AchievementIcons;
	private UnityScript.Lang.Array m_AchievementButtons;
	private int m_AchievementCount;
	private int m_AchievementPerRow;

	public  AchievementMode_Board() : base()
	{
		m_AchievementIcons = new UnityScript.Lang.Array();
		m_AchievementButtons = new UnityScript.Lang.Array();
		
		// Every index below achievement_count gets a cell, and Begin calls IsAwarded for each one,
		// whatever number of slots Achievements.Initialise fills.
		m_AchievementCount = Config.GetInt("achievement_count");
		m_AchievementPerRow = Config.GetInt("achievement_per_row");

		try
		{
			m_AchievementsBackgrnd = UIControlFactory.Instance().CreateControl("Achievements_Background");
			m_ButtonBack = (UIControl_Button)UIControlFactory.Instance().CreateControl("Achievements_ButtonBack");
		
			// Cells are placed in the pixel coordinates of a 768x1024 board texture, then scaled
			// by screen width / 768 so the board spans the screen width. For example, a 1536-wide
			// screen gives a multiplier of 2.
			float multiplier = Screen.width/768.0f;
			float textureWidth = 768.0f;
			float textureHeight = 1024.0f;
			
			for(int i=0; i<m_AchievementCount; i++)
			{			
				UIControl_TextureRegion icon = (UIControl_TextureRegion)UIControlFactory.Instance().CreateControl("Achievements_Board");
				
				// Row-major grid: with 4 per row, i = 5 falls in column 1, row 1. An
				// achievement_per_row of 0 makes the modulo throw DivideByZeroException, which
				// lands in the catch below and loads the boot scene.
				int idx_x = i % m_AchievementPerRow;
				int idx_y = i / m_AchievementPerRow;
		
				// 70 and 98 are the grid origin in texture pixels. With a 150x150 icon, i = 5 at 4
				// per row gives posx = 220 and posy = 248.
				float posx = icon.GetSize().x * idx_x + 70;
				float posy = icon.GetSize().y * idx_y + 98;
		
				// The same pixel rectangle becomes UVs on the 768x1024 texture, so each icon
				// samples its own cell. In the example, uv_min = (220/768, 248/1024) and uv_max =
				// (370/768, 398/1024).
				Vector2 uv_min = new Vector2(posx / textureWidth, posy / textureHeight);
				Vector2 uv_max = new Vector2((posx+icon.GetSize().x) / textureWidth, (posy+icon.GetSize().y) / textureHeight);
		
				icon.SetUVMin(uv_min);
				icon.SetUVMax(uv_max);
				
				// Converts to screen space, and must follow the UV step, which needs unscaled
				// texture pixels. x is only scaled; y is scaled and shifted by half the spare
				// height to centre the board vertically. With multiplier 2 on a 2048-high screen,
				// the shift is 0 and posy becomes 496.
				posy = (Screen.height - textureHeight*multiplier) / 2 + posy*multiplier;
				posx *= multiplier;			
				
				icon.SetPos(posx, posy);
				icon.Scale(multiplier);
				m_AchievementIcons.Add(icon);
				
				UIControl_Button btn = (UIControl_Button)UIControlFactory.Instance().CreateControl("Achievements_Button");
				m_AchievementButtons.Add(btn);
				btn.Scale(multiplier);
				// The button gets the same screen position and scale as its icon.
				btn.SetPos(new Vector2(posx, posy));
			}
		}
		catch(Exception)
		{
			// On failure the boot scene is loaded, and none of the board's controls are added to
			// the UI system.
			Loader.DoLoad(Loader.SCENE_BOOT);
			return;
		}
		
		UISystem.AddControl(m_AchievementsBackgrnd);
		UISystem.AddControl(m_ButtonBack);
		
		for(int i=0; i<m_AchievementCount; i++)
		{
			UISystem.AddControl((UIControl)m_AchievementIcons[i]);
			UISystem.AddControl((UIControl)m_AchievementButtons[i]);
		}
		
		EnableControls(false);
	}

	public override void Begin(int PreviousMode)
	{
		EnableControls(true);	
		
		for(int i=0; i<m_AchievementCount; i++)
		{
			UIControl icon = (UIControl)m_AchievementIcons[i];

			// Icons show only for awarded achievements. The buttons stay enabled for every index,
			// so locked entries can still be opened in ShowItem.
			if(Achievements.IsAwarded(i))
			{
				icon.SetVisible(true);
				icon.SetEnabled(true);
			}
			else
			{
				icon.SetVisible(false);
				icon.SetEnabled(false);
			}
		}		
	}

	public override void End(int NextMode)
	{
		EnableControls(false);
	}

	public override void Update()
	{
		base.Update();
		
		// Back or Escape loads the main menu. Otherwise the first clicked button is handled and
		// the loop stops, so only one index is chosen per frame.
		if(m_ButtonBack.Clicked() || Input.GetKeyDown(KeyCode.Escape))
		{
			Loader.DoLoad(Loader.SCENE_MAINMENU, true);
		}
		else
		{
			for(int i=0; i<m_AchievementCount; i++)
			{
				UIControl_Button btn = (UIControl_Button)m_AchievementButtons[i];
				if( btn.Clicked() )
				{
					// The static index must be set before the mode switch, because ShowItem's
					// Begin reads it to pick the entry.
					AchievementMode_ShowItem.s_AchievementToShow = i;
					SetLogicMode(Achievement_Modes.ShowItem);
					break;
				}
			}				
		}
	}

	public virtual void EnableControls(bool enabled)
	{
		for(int i=0; i<m_AchievementCount; i++)
		{
			UIControl control = (UIControl)m_AchievementButtons[i];
			control.SetEnabled(enabled);
			control.SetVisible(enabled);

			control = (UIControl)m_AchievementIcons[i];
			control.SetEnabled(enabled);
			control.SetVisible(enabled);
		}
		
		m_AchievementsBackgrnd.SetEnabled(enabled);
		m_AchievementsBackgrnd.SetVisible(enabled);
		m_ButtonBack.SetEnabled(enabled);
		m_ButtonBack.SetVisible(enabled);
	}
}

[System.Serializable]
public class Achievement_ThreesCompany : Achievement
{
	public Achievement_ThreesCompany()
	{
	}
	
	public override bool Update()
	{
		return (Stats.GetGirlsDated() >= 3);
	}
}

[System.Serializable]
public class Achievement_TellSomeone : Achievement
{
	public Achievement_TellSomeone()
	{
	}
	
	public override bool Update()
	{
		return (Stats.GetTellSomeoneCount() >= 1);
	}
}

[System.Serializable]
public class Achievement_LoveAndPeace : Achievement
{
	public Achievement_LoveAndPeace()
	{
	}
	
	public override bool Update()
	{
		// A maximum of -1 counts as no maximum and never awards. Otherwise the current girl must
		// have the Mask_Hippie dialogue type and be at or above the maximum level. FamilyMan,
		// MasterAndServant, ClassAct and ThugLove follow the same pattern with other masks.
		int max_level = ActivitySheet.GetMaxLevel();
		bool max_level_and_hippie = (max_level != -1) && GirlAttributes.HasDialogueType(DialogueType.Mask_Hippie) && GirlAttributes.GetLevel() >= max_level;
		return max_level_and_hippie;
	}
}

[System.Serializable]
public class Achievement_PrivateDancer : Achievement
{
	public Achievement_PrivateDancer()
	{
	}
	
	public override bool Update()
	{
		return (Stats.GetSexyDances() >= 1);
	}
}

[System.Serializable]
public class Achievement_BlondesAreMoreFun : Achievement
{
	public Achievement_BlondesAreMoreFun()
	{
	}
	
	public override bool Update()
	{
		return (Stats.GetBlondesInARow() >= 5);
	}
}

[System.Serializable]
public class Achievement_PlayingWithFire : Achievement
{
	public Achievement_PlayingWithFire()
	{
	}
	
	public override bool Update()
	{
		return (Stats.GetRedHairInARow() >= 5);
	}
}

[System.Serializable]
public class Achievement_BrunettesDoItBetter : Achievement
{
	public Achievement_BrunettesDoItBetter()
	{
	}
	
	public override bool Update()
	{
		return (Stats.GetBrunettesInARow() >= 5);
	}
}

[System.Serializable]
public class Achievement_FamilyMan : Achievement
{
	public Achievement_FamilyMan()
	{
	}
	
	public override bool Update()
	{
		int max_level = ActivitySheet.GetMaxLevel();
		bool max_level_and_prudgeek = (max_level != -1) && GirlAttributes.HasDialogueType(DialogueType.Mask_PrudeGeek) && GirlAttributes.GetLevel() >= max_level;
		return max_level_and_prudgeek;
	}
}

[System.Serializable]
public class Achievement_MasterAndServant : Achievement
{
	public Achievement_MasterAndServant()
	{
	}
	
	public override bool Update()
	{
		int max_level = ActivitySheet.GetMaxLevel();
		bool max_level_and_alpha = (max_level != -1) && GirlAttributes.HasDialogueType(DialogueType.Mask_Alpha) && GirlAttributes.GetLevel() >= max_level;
		return max_level_and_alpha;
	}
}

[System.Serializable]
public class Achievement_ClassAct : Achievement
{
	public Achievement_ClassAct()
	{
	}
	
	public override bool Update()
	{
		int max_level = ActivitySheet.GetMaxLevel();
		bool max_level_and_diva = (max_level != -1) && GirlAttributes.HasDialogueType(DialogueType.Mask_Diva) && GirlAttributes.GetLevel() >= max_level;
		return max_level_and_diva;
	}
}

[System.Serializable]
public class Achievement_ThugLove : Achievement
{
	public Achievement_ThugLove()
	{
	}
	
	public override bool Update()
	{
		int max_level = ActivitySheet.GetMaxLevel();
		bool max_level_and_ghetto = (max_level != -1) && GirlAttributes.HasDialogueType(DialogueType.Mask_Ghetto) && GirlAttributes.GetLevel() >= max_level;
		return max_level_and_ghetto;
	}
}

[System.Serializable]
public class Achievement_LoveLost : Achievement
{
	public Achievement_LoveLost()
	{
	}
	
	public override bool Update()
	{
		int max_level = ActivitySheet.GetMaxLevel();
		// Awarded when Stats.MaxLostLevel() reaches the maximum level; a maximum of -1 never
		// awards.
		bool max_level_lost = (max_level != -1) && (Stats.MaxLostLevel() >= max_level);
		return max_level_lost;
	}
}

[System.Serializable]
public class Achievement_PuppyLove : Achievement
{
	public Achievement_PuppyLove()
	{
	}
	
	public override bool Update()
	{
		int level = GirlAttributes.GetLevel();
		return (level >= 10);
	}
}

[System.Serializable]
public class Achievement_ShesAKeeper : Achievement
{
	public Achievement_ShesAKeeper()
	{
	}
	
	public override bool Update()
	{
		int max_level = ActivitySheet.GetMaxLevel();
		// Needs five levels beyond the maximum; for example, with a maximum of 40 the level must
		// be 45 or higher.
		bool five_past_max_level = (max_level != -1) && (GirlAttributes.GetLevel() >= max_level + 5);
		return five_past_max_level;
	}
}

[System.Serializable]
public class Achievement_TogetherForever : Achievement
{
	public Achievement_TogetherForever()
	{
	}
	
	public override bool Update()
	{
		int level = GirlAttributes.GetLevel();
		return (level >= 100);
	}
}

[System.Serializable]
public class Achievement_ShakenNotStirred : Achievement
{
	public Achievement_ShakenNotStirred()
	{
	}
	
	public override bool Update()
	{
		// ShakenNotStirred, UnstableRelationship and VirtualAbuse read the same counter, at 10, 30
		// and 100. A count that passes several thresholds awards all of them in one Update pass.
		return (Stats.GetShakenTimes() >= 10);
	}
}

[System.Serializable]
public class Achievement_UnstableRelationship : Achievement
{
	public Achievement_UnstableRelationship()
	{
	}
	
	public override bool Update()
	{
		return (Stats.GetShakenTimes() >= 30);
	}
}

[System.Serializable]
public class Achievement_VirtualAbuse : Achievement
{
	public Achievement_VirtualAbuse()
	{
	}
	
	public override bool Update()
	{
		return (Stats.GetShakenTimes() >= 100);
	}
}

[System.Serializable]
public class Achievement_LaborOfLove : Achievement
{
	public Achievement_LaborOfLove()
	{
	}
	
	public override bool Update()
	{
		int max_level = ActivitySheet.GetMaxLevel();
		bool max_level_reached = (max_level != -1) && (GirlAttributes.GetLevel() >= max_level);
		return max_level_reached;
	}
}

[System.Serializable]
public class Achievement_HeartBreaker : Achievement
{
	public Achievement_HeartBreaker()
	{
	}
	
	public override bool Update()
	{
		// HeartBreaker and Heartless share the breakup counter, at 5 and 50.
		return (Stats.GetBreakupCount() >= 5);
	}
}

[System.Serializable]
public class Achievement_Heartless : Achievement
{
	public Achievement_Heartless()
	{
	}
	
	public override bool Update()
	{
		return (Stats.GetBreakupCount() >= 50);
	}
}

[System.Serializable]
public class Achievements
{
	/// <summary>
	/// Set after the first Update runs Initialise, so the slot list is built only once while this
	/// static state lives.
	/// </summary>
	public static bool s_Initialised;
	/// <summary>
	/// Slot i holds the pending condition for achievement i, or null when that achievement is
	/// already awarded or unused.
	/// </summary>
	public static UnityScript.Lang.Array s_Achievements = new UnityScript.Lang.Array();
	/// <summary>
	/// FIFO queue of indices awarded during this run, drained by PopAwardedAchievement. Unlike the
	/// PlayerPrefs flags, it is not stored.
	/// </summary>
	public static UnityScript.Lang.Array s_AwardedAchievements = new UnityScript.Lang.Array();
	
	public Achievements()
	{
	}
	
	public static void Initialise()
	{
		// The two branches number achievements differently, so the same class can sit at different
		// indices. For example, PuppyLove is 9 in both, but LoveLost is 1 in one and 8 in the
		// other; each index's flag, text and icon follow the branch's numbering.
		if(Game.IsMelnotra())
		{
			AddAchievement(new Achievement_PrivateDancer(), 0);
		
			AddAchievement(new Achievement_LoveLost(), 1);
			AddAchievement(new Achievement_LaborOfLove(), 2);
			AddAchievement(new Achievement_ShesAKeeper(), 3);
			AddAchievement(new Achievement_TogetherForever(), 4);		
			
			AddAchievement(new Achievement_TellSomeone(), 5);		
			AddAchievement(new Achievement_ShakenNotStirred(), 6);
			AddAchievement(new Achievement_UnstableRelationship(), 7);
			AddAchievement(new Achievement_VirtualAbuse(), 8);			
			AddAchievement(new Achievement_PuppyLove(), 9);
			AddAchievement(new Achievement_HeartBreaker(), 10);
			AddAchievement(new Achievement_Heartless(), 11);
		}
		else
		{
			AddAchievement(new Achievement_LoveAndPeace(), 0);
			
			if(Game.IsMVG())
				AddAchievement(new Achievement_PrivateDancer(), 1);
			else
				AddAchievement(new Achievement_PlayingWithFire(), 1);
			
			AddAchievement(new Achievement_BlondesAreMoreFun(), 2);
			AddAchievement(new Achievement_BrunettesDoItBetter(), 3);
			AddAchievement(new Achievement_FamilyMan(), 4);
			AddAchievement(new Achievement_MasterAndServant(), 5);
			
			AddAchievement(new Achievement_ClassAct(), 6);
			AddAchievement(new Achievement_ThugLove(), 7);
			AddAchievement(new Achievement_LoveLost(), 8);
			AddAchievement(new Achievement_PuppyLove(), 9);
			AddAchievement(new Achievement_ShesAKeeper(), 10);
			
			AddAchievement(new Achievement_TogetherForever(), 11);
			AddAchievement(new Achievement_TellSomeone(), 12);
			AddAchievement(new Achievement_ShakenNotStirred(), 13);
			AddAchievement(new Achievement_UnstableRelationship(), 14);
			AddAchievement(new Achievement_VirtualAbuse(), 15);
			
			AddAchievement(new Achievement_ThreesCompany(), 16);
			AddAchievement(new Achievement_LaborOfLove(), 17);
			AddAchievement(new Achievement_HeartBreaker(), 18);
			AddAchievement(new Achievement_Heartless(), 19);
		}
	}
	
	static void AddAchievement(Achievement p, int idx)
	{
		// Pads with nulls so idx is a valid slot. For example, adding idx 3 to an empty list
		// appends four nulls and then fills slot 3.
		while(s_Achievements.length < idx+1)
			s_Achievements.Add(null);
		
		// Awarded indices stay null, so Update never checks or queues them again. A second add at
		// the same idx replaces the first unless that index is awarded.
		if(!IsAwarded(idx))
			s_Achievements[idx] = p;
	}

	//MUST BE kept in the same order as the list!!

	public static bool IsAwarded(int n)
	{
		// When the debug_physics preference is 1, every index reports awarded, and any slot added
		// while it is set stays null.
		if(PlayerPrefs.GetInt("debug_physics", 0) == 1)
			return true;
		
		// Reads the flag that Award writes; a missing key reads as 0, meaning not awarded.
		return (PlayerPrefs.GetInt("achievement_awarded_" + n) == 1);
	}

	public static bool IsEditorEnabled()
	{
		// Tied to index 10, which is HeartBreaker in the IsMelnotra numbering and ShesAKeeper in
		// the other.
		return IsAwarded(10);
	}

	public static void Award(int n)
	{
		// Queues the index for PopAwardedAchievement and stores the flag that IsAwarded reads.
		s_AwardedAchievements.Add(n);
		PlayerPrefs.SetInt("achievement_awarded_" + n, 1);
	}

	public static bool HasAwardedAchievements()
	{
		return (s_AwardedAchievements.length > 0);
	}
	
	public static int PopAwardedAchievement()
	{
		// Returns the oldest queued index. It reads element 0 directly, so HasAwardedAchievements
		// must be true first.
		int index = (int)s_AwardedAchievements[0];
		s_AwardedAchievements.RemoveAt(0);
		
		return index;
	}
	
	public static bool Update()
	{
		// Initialise has to run before the loop, since the slot list is empty until then.
		if(!s_Initialised)
		{
			Initialise();
			s_Initialised = true;
		}
		
		for(int i=0; i<s_Achievements.length; i++)
		{
			Achievement a = (Achievement)s_Achievements[i];
			if(a != null)
			{
				if(a.Update())
				{
					// The slot is cleared before Award, so each achievement is awarded at most
					// once per run. After a restart, AddAchievement leaves it out because
					// IsAwarded is true.
					s_Achievements[i] = null;
					Award(i);
				}
			}
		}
		
		return true;		
	}	
	
	public static string GetAchievementTitle(int i)
	{
		// Text keys follow the index; for example, index 4 reads achievement_title_4 and
		// achievement_descr_4.
		return UIText.Get("achievement_title_" + i);
	}
	
	public static string GetAchievementDescription(int i)
	{
		return UIText.Get("achievement_descr_" + i);
	}
	
	public static string GetAchievementTextureName(int i)
	{
		return "specific/textures/achievements/icons/ach_" + i;
	}
}
