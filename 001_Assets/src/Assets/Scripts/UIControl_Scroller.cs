/*
 * Turns a held button into a vertical drag handle that moves a list of other controls. Update
 * starts a drag when the inherited button goes down. Each frame after that, it computes the mouse
 * movement since the last frame and passes it to DragElements. DragElements clamps the vertical
 * step at both ends of the content and moves every registered control by it. Only the Y axis is
 * handled; other axis settings log a message and pass the delta on unchanged.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UIControl_Scroller : UIControl_Button
{
	/// <summary>
	/// Untyped list whose items are coerced to UIControl when read; null is skipped on add, and
	/// duplicates are kept.
	/// </summary>
	public UnityScript.Lang.Array m_ControlsToScroll;

	public bool m_IsDragging;

	public Vector2 m_LastMousePos;

	public UIControl_Scroller.ScrollAxis m_ScrollAxis;

	public float scrollElementHeight;

	public float scrollContentHeight;

	public UIControl_Scroller()
	{
		this.m_ControlsToScroll = new UnityScript.Lang.Array();
		this.m_ScrollAxis = UIControl_Scroller.ScrollAxis.Y;
	}

	public virtual UIControl_Scroller.ScrollAxis GetScrollAxis()
	{
		return this.m_ScrollAxis;
	}

	public virtual void SetScrollAxis(UIControl_Scroller.ScrollAxis s)
	{
		this.m_ScrollAxis = s;
	}

	public virtual void AddControl(UIControl control)
	{
		if (control != null)
		{
			m_ControlsToScroll.Add(control);
		}
	}

	public virtual void RemoveControl(UIControl control)
	{
		m_ControlsToScroll.Remove(control);
	}

	public virtual void DragElements(Vector2 delta)
	{
		if (m_ControlsToScroll.length == 0)
		{
			return;
		}
		object firstItem = m_ControlsToScroll[0];
		if (!(firstItem is UIControl))
		{
			firstItem = Boo.Lang.Runtime.RuntimeServices.Coerce(firstItem, typeof(UIControl));
		}
		UIControl firstControl = (UIControl)firstItem;
		Vector2 firstPos = firstControl._GetPos();
		// The bottom check uses the third-from-last control, or the first when there are fewer
		// than three; with 10 controls that is index 7.
		object lastItem = m_ControlsToScroll[Mathf.Max(0, m_ControlsToScroll.length - 3)];
		if (!(lastItem is UIControl))
		{
			lastItem = Boo.Lang.Runtime.RuntimeServices.Coerce(lastItem, typeof(UIControl));
		}
		UIControl lastControl = (UIControl)lastItem;
		// Scrolling down past content height minus two elements, or up past half an element at the
		// top, sets delta.y to zero; x is still applied.
		if (lastControl._GetPos().y - delta.y >= this.scrollContentHeight - this.scrollElementHeight * 2f && delta.y >= 0f)
		{
			delta.y = this.scrollContentHeight - this.scrollContentHeight;
		}
		else if (firstPos.y + delta.y <= this.scrollElementHeight / 2f && delta.y <= 0f)
		{
			delta.y = 0f;
		}
		for (int i = 0; i < m_ControlsToScroll.length; i++)
		{
			object entry = m_ControlsToScroll[i];
			if (!(entry is UIControl))
			{
				entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(UIControl));
			}
			UIControl control = (UIControl)entry;
			control.Move(delta);
			control.NotifyChanged();
		}
	}

	public override void Update()
	{
		base.Update();
		if (!this.m_IsDragging)
		{
			if (this.IsDown())
			{
				this.m_IsDragging = true;
				this.m_LastMousePos = Input.mousePosition;
			}
			return;
		}
		if (!this.IsDown())
		{
			this.m_IsDragging = false;
			return;
		}
		// Last minus current, so moving the mouse up gives a negative y.
		Vector2 delta = this.m_LastMousePos - (Vector2)Input.mousePosition;
		this.m_LastMousePos = Input.mousePosition;
		if (this.m_ScrollAxis != UIControl_Scroller.ScrollAxis.Y)
		{
			Debug.Log("Scroll axis was still not implemented.");
		}
		else
		{
			delta.x = 0f;
		}
		// Moves of a pixel or less are dropped, and because the last position was already updated
		// they do not accumulate.
		if (delta.sqrMagnitude <= 1)
		{
			return;
		}
		this.DragElements(delta);
	}

	public override void Setup(UIControlDef def)
	{
		base.Setup(def);
		// Collapses every inherited UV rectangle to zero size after the base setup has applied
		// them.
		this.m_TCUpMin.x = this.m_TCUpMin.y = this.m_UVMin.x = this.m_UVMin.y = 0f;
		this.m_TCUpMax.x = this.m_TCUpMax.y = this.m_UVMax.x = this.m_UVMax.y = 0f;
		this.m_TCDownMin.x = this.m_TCDownMin.y = this.m_TCDownMax.x = this.m_TCDownMax.y = 0f;
		this.m_TCGhostMin.x = this.m_TCGhostMin.y = this.m_TCGhostMax.x = this.m_TCGhostMax.y = 0f;
	}

	[Serializable]
	public enum ScrollAxis
	{
		X,
		Y,
		XY
	}
}
