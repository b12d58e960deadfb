/*
 * Gives touch-style input on touch screens and with a mouse. With no touches, mouse buttons 0 and
 * 1 each count as a touch, touch 0 is the mouse and any other touch sits at the screen centre.
 * Previous positions are kept so callers can read drag, pan, pinch and twist deltas. PreUpdate
 * must run before the deltas are read and PostUpdate after.
 */
using UnityEngine;

[System.Serializable]
public class MultiTouchInput
{
	public  MultiTouchInput()
	{
		m_PrevTouch = new Vector2[30];
	}
	

	public  virtual  void  OnStart()
	{
		m_PrevTouchCount = 0;
	}
	

	public  virtual   int TouchCount()
	{
		int numberOfTouches = 0;
		
		if (Input.touchCount > 0)
		{
			numberOfTouches = Input.touchCount;
		}
		else
		{
			// Without touches the count ranges from 0 to 2.
			numberOfTouches = ((!Input.GetMouseButton(0)) ? 0 : 1) + ((!Input.GetMouseButton(1)) ? 0 : 1);
		}
		
		return numberOfTouches;
	}
	

	public  virtual   Vector2 GetTouchPos( int i )
	{
		Vector2  position;
		
		if (Input.touchCount > i)
		{
			position = Input.touches[i].position;
		}
		else
		{
			// The fixed centre point lets a mouse emulate pinch and twist around it.
			position = ((i != 0) ? new Vector2((float)Screen.width / 2f, (float)Screen.height / 2f) : (Vector2)Input.mousePosition);
		}
		
		return position;
	}
	

	public  virtual   Vector2 GetDeltaTouch( int i )
	{
		return GetTouchPos(i) - m_PrevTouch[i];
	}
	

	public  virtual   Vector2 GetDeltaTwo()
	{
		if (TouchCount() >= 2)
		{
			Vector2 diff0 = GetDeltaTouch(0);
			Vector2 diff1 = GetDeltaTouch(1);
			
			// Both fingers must move more than about 0.32 pixels, and their directions must agree
			// within a dot of 0.9, about 26 degrees.
			if ((!(diff0.sqrMagnitude <= 0.1f) && !(diff1.sqrMagnitude <= 0.1f)))
			{
				diff0.Normalize();
				diff1.Normalize();
				
				if ((!(Mathf.Abs(Vector2.Dot(diff0, diff1) - 1f) >= 0.1f)))
				{
					return (diff0 + diff1) * 0.5f;
				}
			}
		}
		
		return Vector2.zero;
	}
	

	public  virtual   Vector2 GetDeltaDistTouch01()
	{
		Vector2 diff0 = m_PrevTouch[1] - m_PrevTouch[0];
		Vector2 diff1 = GetTouchPos(1) - GetTouchPos(0);
		diff0.x = Mathf.Abs(diff0.x);
		diff0.y = Mathf.Abs(diff0.y);
		diff1.x = Mathf.Abs(diff1.x);
		diff1.y = Mathf.Abs(diff1.y);
		return diff0 - diff1;
	}
	

	public  virtual   float GetDeltaAngleTouch01()
	{
		Vector2 diff0 = m_PrevTouch[1] - m_PrevTouch[0];
		Vector2 diff1 = GetTouchPos(1) - GetTouchPos(0);
		// Atan2 with x first measures angles from the y axis.
		float angle0 = Mathf.Atan2(diff0.x, diff0.y);
		float angle1 = Mathf.Atan2(diff1.x, diff1.y);
		float deltaAngle = (angle1 - angle0) * Mathf.Rad2Deg;
		
		// Wraps into -180..180: moving from 170 to -170 degrees gives -340, which becomes 20.
		for (; deltaAngle < -180; deltaAngle += 360)
		{
		}
		
		for (; deltaAngle > 180; deltaAngle -= 360)
		{
		}
		
		return deltaAngle;
	}
	

	public  virtual  void  PreUpdate()
	{
		int currentTouchCount = TouchCount();
		
		// When the count changes, stored positions are reset, so this frame's deltas are zero.
		if ((currentTouchCount != m_PrevTouchCount))
		{
			for (int i = 0; i < currentTouchCount; i++)
			{
				m_PrevTouch[i] = GetTouchPos(i);
			}
		}
	}
	

	public  virtual  void  PostUpdate()
	{
		m_PrevTouchCount = TouchCount();
		
		for (int i = 0; i < m_PrevTouchCount; i++)
		{
			m_PrevTouch[i] = GetTouchPos(i);
		}
	}
	

	private  Vector2[] m_PrevTouch;
	
	private  int m_PrevTouchCount;
}
