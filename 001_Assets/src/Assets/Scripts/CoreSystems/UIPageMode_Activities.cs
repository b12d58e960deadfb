/*
 * State machine for the in-game activities menu. ButtonID fixes each button's index on the page,
 * and modes on the activities page set which buttons are visible and enabled. Inactive hides the
 * page until UITasks requests the activities menu with girl info hidden. The Active_Base family
 * then polls buttons on each update and moves to the Actions, Activities, Gift or Interact modes,
 * raises the speak flag, or switches the whole game to outfit mode. List modes show scrolling
 * options, and Interact replaces the menu with a single done button while interaction is allowed.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Button indices into the activities page; TOTAL equals the number of indices above it.
/// </summary>
[System.Serializable]
public class ButtonID
{
	[System.NonSerialized]
	public static int Actions = 0;
	[System.NonSerialized]
	public static int Activities = 1;
	[System.NonSerialized]
	public static int Touch = 2;
	[System.NonSerialized]
	public static int Speak = 3;
	[System.NonSerialized]
	public static int Gift = 4;
	[System.NonSerialized]
	public static int Outfit = 5;
	[System.NonSerialized]
	public static int Up = 6;
	[System.NonSerialized]
	public static int Down = 7;
	[System.NonSerialized]
	public static int TOTAL = 8;
}

[System.Serializable]
public class UIPageMode_Activities : UIPageMode
{
	protected virtual UIPage_Activities ActivitiesPage()
	{
		return (UIPage_Activities) GetOwner();
	}
}

[System.Serializable]
public class UIPageMode_Activities_Inactive : UIPageMode_Activities
{
	public override void Begin( int PreviousMode )
	{
		GetUIPage().SetControlsVisible(false);
	}

	public override void Update()
	{
		// This is the exact inverse of the condition Active_Base uses to return to Inactive.
		if ( UITasks.ActivitiesMenu && !UITasks.ShowGirlInfo )
		{
			SetLogicMode( LogicModeID.Active );
		}
	}
}

[System.Serializable]
public class UIPageMode_Activities_Active_Base : UIPageMode_Activities
{
	public override void Begin( int PreviousMode )
	{
		ActivitiesPage().SetControlsVisible(true);
		ActivitiesPage().SetControlsEnabled(true);
		ActivitiesPage().ShowUpDown(false);
		ActivitiesPage().HideOptions();
		// Outfit is enabled only when at least one outfit is owned; subclasses adjust the other
		// buttons after this shared setup.
		ActivitiesPage().Button(ButtonID.Outfit).SetEnabled( GirlAttributes.GetOwnedOutfitIndices().length > 0 );
	}

	/// <summary>
	/// Checks buttons in a fixed order and acts on the first click found, so at most one is handled
	/// per update. Speak only raises UITasks.SpeakSelected and keeps the current mode. Outfit
	/// changes the game-level mode, not this page's mode. Returns true when a click was handled.
	/// </summary>
	protected virtual bool SetNextMode()
	{
		if ( ActivitiesPage().Button(ButtonID.Actions).Clicked() )
		{
			SetLogicMode( LogicModeID.Actions );
			return true;
		}
		else if ( ActivitiesPage().Button(ButtonID.Activities).Clicked() )
		{
			SetLogicMode( LogicModeID.Activities );
			return true;
		}
		else if ( ActivitiesPage().Button(ButtonID.Touch).Clicked() )
		{
			SetLogicMode( LogicModeID.Interact );
			return true;
		}
		else if ( ActivitiesPage().Button(ButtonID.Speak).Clicked() )
		{
			UITasks.SpeakSelected = true;
			return true;
		}
		else if ( ActivitiesPage().Button(ButtonID.Gift).Clicked() )
		{
			SetLogicMode( LogicModeID.Gift );
			return true;
		}
		else if ( ActivitiesPage().Button(ButtonID.Outfit).Clicked() )
		{
			GameLogicController.Instance().SetLogicMode( GameModes.Outfit );
			return true;
		}
		return false;
	}

	public override void Update()
	{
		if ( !UITasks.ActivitiesMenu || UITasks.ShowGirlInfo )
		{
			SetLogicMode( LogicModeID.Inactive );
		}
		else
		{
			// On a frame where a button was handled, SelectedActivity is not overwritten.
			if ( SetNextMode() ) return;
			UITasks.SelectedActivity = ActivitiesPage().SelectedDef();
		}
	}
}

[System.Serializable]
public class UIPageMode_Activities_Active : UIPageMode_Activities_Active_Base
{
	public override void Begin( int PreviousMode )
	{
		base.Begin( PreviousMode );
		ActivitiesPage().Button(ButtonID.Actions).SetEnabled(true);
		ActivitiesPage().Button(ButtonID.Activities).SetEnabled(true);
		ActivitiesPage().Button(ButtonID.Touch).SetEnabled(true);
		ActivitiesPage().Button(ButtonID.Speak).SetEnabled(true);
		ActivitiesPage().Button(ButtonID.Gift).SetEnabled(true);
		// Counters are refreshed each time Active begins, including on return from Interact.
		ActivitySheet.Instance().UpdateCounters();
	}
}

[System.Serializable]
public class UIPageMode_Activities_ListMenus : UIPageMode_Activities_Active_Base
{
	/// <summary>
	/// First visible list index, saved in Update and restored in Begin, so reopening this list
	/// brings back its scroll position.
	/// </summary>
	private int m_FirstIndex;

	public override void Begin( int PreviousMode )
	{
		// The base setup hides options and up/down; this re-shows them and rebuilds the options
		// from the saved first index.
		base.Begin( PreviousMode );
		ActivitiesPage().Button(ButtonID.Touch).SetEnabled( true );
		ActivitiesPage().Button(ButtonID.Speak).SetEnabled( true );
		ActivitiesPage().ShowUpDown(true);
		ActivitiesPage().SetFirstActivity( m_FirstIndex );
		ActivitiesPage().BuildOptions();
		ActivitiesPage().UpdateUpDownState();
	}
	
	public override void Update()
	{
		// Saved before base.Update, which may switch modes, so the position is kept even on the
		// frame the mode changes.
		m_FirstIndex = ActivitiesPage().GetFirstActivity();
		base.Update();
		ActivitiesPage().UpdateUpDownState();
	}
}

[System.Serializable]
public class UIPageMode_Activities_Actions : UIPageMode_Activities_ListMenus
{
	public override void Begin( int PreviousMode )
	{
		// The option set must be selected before base.Begin, because the ListMenus setup calls
		// BuildOptions, which builds the set selected at that moment. Afterwards this mode's own
		// button is disabled and the other two list buttons are enabled.
		ActivitiesPage().SelectOptions(1);
		base.Begin( PreviousMode );
		ActivitiesPage().Button(ButtonID.Actions).SetEnabled(false);
		ActivitiesPage().Button(ButtonID.Activities).SetEnabled(true);
		ActivitiesPage().Button(ButtonID.Gift).SetEnabled(true);
	}
}

[System.Serializable]
public class UIPageMode_Activities_Activities : UIPageMode_Activities_ListMenus
{
	public override void Begin( int PreviousMode )
	{
		// Same ordering as the Actions mode, with the Activities button disabled instead.
		ActivitiesPage().SelectOptions(2);
		base.Begin( PreviousMode );
		ActivitiesPage().Button(ButtonID.Actions).SetEnabled(true);
		ActivitiesPage().Button(ButtonID.Activities).SetEnabled(false);
		ActivitiesPage().Button(ButtonID.Gift).SetEnabled(true);
	}
}

[System.Serializable]
public class UIPageMode_Activities_Gift : UIPageMode_Activities_ListMenus
{
	public override void Begin( int PreviousMode )
	{
		// Same ordering as the Actions mode, with the Gift button disabled instead.
		ActivitiesPage().SelectOptions(4);
		base.Begin( PreviousMode );
		ActivitiesPage().Button(ButtonID.Actions).SetEnabled(true);
		ActivitiesPage().Button(ButtonID.Activities).SetEnabled(true);
		ActivitiesPage().Button(ButtonID.Gift).SetEnabled(false);
	}
}

[System.Serializable]
public class UIPageMode_Activities_Interact : UIPageMode_Activities_Active_Base
{
	/// <summary>
	/// Created in Begin and removed in End. It goes straight into UISystem rather than onto the
	/// page, so the page-wide visibility toggles and RemoveAllControls do not reach it.
	/// </summary>
	private UIControl_Button m_DoneButton;

	public override void Begin( int PreviousMode )
	{
	    base.Begin( PreviousMode );
		// Every menu button is hidden here, and End makes them visible again so the next mode
		// starts with them shown.
		ActivitiesPage().Button(ButtonID.Actions).SetVisible(false);
		ActivitiesPage().Button(ButtonID.Activities).SetVisible(false);
		ActivitiesPage().Button(ButtonID.Touch).SetVisible(false);
		ActivitiesPage().Button(ButtonID.Speak).SetVisible(false);
		ActivitiesPage().Button(ButtonID.Gift).SetVisible(false);
		ActivitiesPage().Button(ButtonID.Outfit).SetVisible(false);
		ActivitiesPage().HideOptions();
		
		MotorTasks.AllowInteraction = true;
		// Sets the fixed camera's full-body target using the free camera's current position and
		// look-at point.
		FixedCamera.SetTargetPositionFrom( FixedCamera.POS_FULLBODY , FreeCamera.GetCamera().transform.position , FreeCamera.ComputeLookAt() );
		
		m_DoneButton = (UIControl_Button) UIControlFactory.Instance().CreateControl("Activities_InteractDone");
		UISystem.AddControl( m_DoneButton );
	}
	
	public override void Update()
	{
		// base.Update runs first and can itself switch to Inactive when the menu closes; otherwise
		// a done click returns to Active.
		base.Update();

		if ( m_DoneButton.Clicked() )
		{
			SetLogicMode( LogicModeID.Active );
		}
	}

	public override void End( int NextMode )
	{
		// Turns interaction off and removes the done button before restoring the hidden menu
		// buttons.
		MotorTasks.AllowInteraction = false;
		UISystem.RemoveControl(m_DoneButton);
		ActivitiesPage().Button(ButtonID.Actions).SetVisible(true);
		ActivitiesPage().Button(ButtonID.Activities).SetVisible(true);
		ActivitiesPage().Button(ButtonID.Touch).SetVisible(true);
		ActivitiesPage().Button(ButtonID.Speak).SetVisible(true);
		ActivitiesPage().Button(ButtonID.Gift).SetVisible(true);
		ActivitiesPage().Button(ButtonID.Outfit).SetVisible(true);
	}
}
