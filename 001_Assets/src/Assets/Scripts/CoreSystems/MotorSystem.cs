/*
 * Keeps a priority-ordered list of motor functions for one character and drives them on each
 * update. Register inserts a function before the first entry with a strictly larger priority, so
 * smaller priorities sit at the front and equal priorities keep their registration order. Update
 * walks the list from back to front, so functions with larger priority values update first. When
 * the list is empty, Update calls the overridable RegisterMotorFunctions hook. A static animation
 * multiplier is shared by all instances.
 */
using System;

[System.Serializable]
public class MotorSystem
{
	private UnityScript.Lang.Array m_MotorFunctions;
	private Character m_Character;
	
	
	public MotorSystem()
	{
		m_MotorFunctions = new UnityScript.Lang.Array();
	}
	
	public virtual void Register( MotorFunction mf , int priority )
	{
		mf.SetPriority(priority);
		mf.SetMotorSystem(this);
		mf.Initialise();
		int count = m_MotorFunctions.length;
		int i = 0;
		while ( i < count )
		{
			object entry = m_MotorFunctions[ i ];
			if ( !( entry is MotorFunction ) ) entry = Boo.Lang.Runtime.RuntimeServices.Coerce( entry, typeof(MotorFunction) );
			MotorFunction mfunc = (MotorFunction) entry;
			// Example: with priorities [1, 3], adding 2 stops at index 1 (2 < 3) and gives [1, 2,
			// 3]; adding another 3 never finds a larger value, so it is appended after the
			// existing 3.
			if ( mf.Priority() < mfunc.Priority() )
			{
				m_MotorFunctions.Splice( i, 0, new object[]{mf} );
				return;
			}
			i += 1;
		}
		m_MotorFunctions.Add(mf);
	}
	
	public virtual void Update()
	{
		int count = m_MotorFunctions.length;
		// An empty list calls the subclass hook on update; if the hook registers nothing, it is
		// called again on every later update.
		if ( count == 0 )
		{
			RegisterMotorFunctions();
			count = m_MotorFunctions.length;
		}
		int i = m_MotorFunctions.length - 1;
		while ( i >= 0 )
		{
			object mf = m_MotorFunctions[ i ];
			if ( !( mf is MotorFunction ) ) mf = Boo.Lang.Runtime.RuntimeServices.Coerce( mf, typeof(MotorFunction) );
			MotorFunction mfunc = (MotorFunction) mf;
			mfunc.Update();
			i += -1;
		}
	}
	
	public virtual void RegisterMotorFunctions()
	{
		;
	}
	
	public virtual MotorFunction GetActiveFunctionByResourceMask( int ResourceMask )
	{
		int count = m_MotorFunctions.length;
		int i = 0;
		while ( i < count )
		{
			object mf = m_MotorFunctions[ i ];
			if ( !( mf is MotorFunction ) ) mf = Boo.Lang.Runtime.RuntimeServices.Coerce( mf, typeof(MotorFunction) );
			MotorFunction mfunc = (MotorFunction) mf;
			// Returns the first match in ascending priority order whose resource bits overlap the
			// mask and whose mode is not Inactive; a zero mask or no match gives null.
			if ( (mfunc.Resources() & ResourceMask) != 0 && mfunc.CurrentModeId() != LogicModeID.Inactive )
			{
				return mfunc;
			}
			i += 1;
		}
		return null;
	}
	
	public virtual void DebugLog()
	{
		int count = m_MotorFunctions.length;
		int i = 0;
		while ( i < count )
		{
			object mf = m_MotorFunctions[ i ];
			if ( !( mf is MotorFunction ) ) mf = Boo.Lang.Runtime.RuntimeServices.Coerce( mf, typeof(MotorFunction) );
			MotorFunction mfunc = (MotorFunction) mf;
			mfunc.DebugLog();
			i += 1;
		}
	}
	
	[System.NonSerialized]
	private static float m_GlobalAnimMult = 1.0F;
	public static void SetGlobalAnimMult( float m )
	{
		m_GlobalAnimMult = m;
	}
	
	public static float GetGlobalAnimMult()
	{
		return m_GlobalAnimMult;
	}
	
	public virtual Character GetCharacter()
	{
		return m_Character;
	}
	
	public virtual void SetCharacter( Character c )
	{
		m_Character = c;
	}
}
