/*
 * Base page that owns a list of UI controls and adds each registered control to the global
 * UISystem as well. Subclasses build their controls in Initialise through RegisterControl.
 * Visibility and enabled state are then set for the whole set at once. Shutdown removes every
 * control from UISystem and discards the list. As a LogicController, a page also holds modes,
 * which reach back to it through UIPageMode.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class UIPage : LogicController
{
	protected UnityScript.Lang.Array m_Controls;

	public UIPage()
	{
		m_Controls = new UnityScript.Lang.Array();
	}

	public virtual int ControlCount()
	{
		return m_Controls.length;
	}

	public virtual UIControl GetControl( int idx )
	{
		// No bounds check: idx must lie in 0..ControlCount()-1, following the order of
		// registration.
		object c = m_Controls[ idx ];
		if ( !( c is UIControl ) ) c = Boo.Lang.Runtime.RuntimeServices.Coerce( c, typeof(UIControl) );
		return (UIControl) c;
	}

	public virtual UIControl GetControlByName( string name )
	{
		// Null or empty names return null without scanning; otherwise the first control with an
		// equal name wins.
		if ( name != null && name.Length > 0 )
		{
			int count = m_Controls.length;
			int i = 0;
			while ( i < count )
			{
				object c = m_Controls[ i ];
				if ( !( c is UIControl ) ) c = Boo.Lang.Runtime.RuntimeServices.Coerce( c, typeof(UIControl) );
				UIControl ctrl = (UIControl) c;
				if ( ctrl.GetName() == name )
				{
					return ctrl;
				}
				i += 1;
			}
		}
		return null;
	}

	protected virtual void RegisterControl( UIControl c )
	{
		// Null controls are logged and skipped, so every control registered after a failed
		// creation lands one index lower.
		if ( !Boo.Lang.Runtime.RuntimeServices.EqualityOperator( c, null ) )
		{
			m_Controls.Add(c);
			UISystem.AddControl( c );
		}
		else
		{
			Debug.LogError( "Trying to register null controller" );
		}
	}
	
	public virtual int GetClickedButtonIndex()
	{
		// The index counts only buttons: with controls [text, button, button], a click on the
		// second button returns 1. -1 means no button was clicked.
		int buttonIndex = 0;
		int count = m_Controls.length;
		int i = 0;
		while ( i < count )
		{
			object c = m_Controls[ i ];
			if ( !( c is UIControl ) ) c = Boo.Lang.Runtime.RuntimeServices.Coerce( c, typeof(UIControl) );
			UIControl ctrl = (UIControl) c;
			if ( ctrl is UIControl_Button )
			{
				UIControl_Button b = (UIControl_Button) ctrl;
				if ( b.Clicked() )
				{
					return buttonIndex;
				}
				buttonIndex += 1;
			}
			i += 1;
		}
		return -1;
	}

	public override bool Initialise()
	{
		// The base page registers nothing and returns false; subclasses override this to create
		// their controls and modes.
		return false;
	}
	
	public virtual void Shutdown()
	{
		RemoveAllControls();
	}
	
	public virtual void RemoveAllControls()
	{
		int count = m_Controls.length;
		int i = 0;
		while ( i < count )
		{
			object c = m_Controls[ i ];
			if ( !( c is UIControl ) ) c = Boo.Lang.Runtime.RuntimeServices.Coerce( c, typeof(UIControl) );
			UISystem.RemoveControl( (UIControl) c );
			i += 1;
		}
		// The list is replaced after removal, so later registrations start again from index 0.
		m_Controls = new UnityScript.Lang.Array();
	}
	
	public virtual void SetControlsVisible( bool v )
	{
		int count = m_Controls.length;
		int i = 0;
		while ( i < count )
		{
			object c = m_Controls[ i ];
			if ( !( c is UIControl ) ) c = Boo.Lang.Runtime.RuntimeServices.Coerce( c, typeof(UIControl) );
			UIControl ctrl = (UIControl) c;
			ctrl.SetVisible(v);
			i += 1;
		}
	}
	
	public virtual void SetControlsEnabled( bool e )
	{
		int count = m_Controls.length;
		int i = 0;
		while ( i < count )
		{
			object c = m_Controls[ i ];
			if ( !( c is UIControl ) ) c = Boo.Lang.Runtime.RuntimeServices.Coerce( c, typeof(UIControl) );
			UIControl ctrl = (UIControl) c;
			ctrl.SetEnabled(e);
			i += 1;
		}
	}
}
