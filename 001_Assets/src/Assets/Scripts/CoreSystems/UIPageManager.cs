/*
 * Holds pages and passes Initialise, Update and Shutdown to each one in the order it was added.
 * Pages added after Initialise are not initialised by it. Shutdown clears the list, so pages must
 * be added again before a new Initialise.
 */
using System;
using UnityScript.Lang;

[System.Serializable]
public class UIPageManager
{
	public UnityScript.Lang.Array m_Pages;

	public UIPageManager()
	{
		m_Pages = new UnityScript.Lang.Array();
	}

	public virtual void AddPage( UIPage p )
	{
		m_Pages.Add(p);
	}

	public virtual void Initialise()
	{
		int count = m_Pages.length;
		int i = 0;
		while ( i < count )
		{
			object c = m_Pages[ i ];
			if ( !( c is UIPage ) ) c = Boo.Lang.Runtime.RuntimeServices.Coerce( c, typeof(UIPage) );
			UIPage p = (UIPage) c;
			p.Initialise();
			i += 1;
		}
	}
	
	public virtual void Shutdown()
	{
		int count = m_Pages.length;
		int i = 0;
		while ( i < count )
		{
			object c = m_Pages[ i ];
			if ( !( c is UIPage ) ) c = Boo.Lang.Runtime.RuntimeServices.Coerce( c, typeof(UIPage) );
			UIPage p = (UIPage) c;
			p.Shutdown();
			i += 1;
		}
		m_Pages.Clear();
	}

	public virtual void Update()
	{
		int count = m_Pages.length;
		int i = 0;
		while ( i < count )
		{
			object c = m_Pages[ i ];
			if ( !( c is UIPage ) ) c = Boo.Lang.Runtime.RuntimeServices.Coerce( c, typeof(UIPage) );
			UIPage p = (UIPage) c;
			p.Update();
			i += 1;
		}
	}
}
