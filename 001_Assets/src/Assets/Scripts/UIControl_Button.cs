/*
 * Implements a clickable textured quad that polls the mouse each frame and swaps among up, down
 * and ghosted texture rectangles. Update runs a small state machine: a held button over the
 * control marks it down, releasing while still over it raises m_WasPressed for that one frame, and
 * moving off cancels the press. Disabling the control shows the ghost rectangle until it is
 * enabled again. Callers should read Clicked or ClickedOnce after Update, since Update clears both
 * flags on entry. Bake can split the quad so that a left fraction shows the up texture and the
 * rest shows the current UVs.
 */
using System;
using UnityEngine;

[Serializable]
public class UIControl_Button : UIControl
{
	/// <summary>
	/// Up-state texture rectangle in top-down coordinates; the GetUP getters flip y with 1 - y, so
	/// a min of (0.25, 0.1) gives a top-left UV of (0.25, 0.9).
	/// </summary>
	public Vector2 m_TCUpMin;

	public Vector2 m_TCUpMax;

	public Vector2 m_TCDownMin;

	public Vector2 m_TCDownMax;

	public Vector2 m_TCGhostMin;

	public Vector2 m_TCGhostMax;

	/// <summary>
	/// True while a button is held over the enabled control; cleared on release, on leaving, and on
	/// ghosting or un-ghosting.
	/// </summary>
	public bool m_IsDown;

	/// <summary>
	/// Raised only on the frame the button is released over the control after a press.
	/// </summary>
	public bool m_WasPressed;

	public bool m_ClickedOnce;

	public bool m_Ghosted;

	public bool m_DisableOnDrag;

	/// <summary>
	/// Fraction in [0, 1] of the quad's width that Bake draws with the up texture; zero means an
	/// ordinary single quad.
	/// </summary>
	public float m_AltPercentage;

	public Vector2 trackingMousePos;

	public bool trackingUpdate;

	/// <summary>
	/// Latched once the held pointer moves more than 30 pixels, and cleared only when the pointer
	/// leaves the rectangle or no button is held.
	/// </summary>
	public bool trackingDisable;

	public UIControl_Button()
	{
	}

	public virtual Vector2 GetUPTopLeftUV()
	{
		return new Vector2(this.m_TCUpMin.x, 1 - this.m_TCUpMin.y);
	}

	public virtual Vector2 GetUPBottomLeftUV()
	{
		return new Vector2(this.m_TCUpMin.x, 1 - this.m_TCUpMax.y);
	}

	public virtual Vector2 GetUPTopRightUV()
	{
		return new Vector2(this.m_TCUpMax.x, 1 - this.m_TCUpMin.y);
	}

	public virtual Vector2 GetUPBottomRightUV()
	{
		return new Vector2(this.m_TCUpMax.x, 1 - this.m_TCUpMax.y);
	}

	public virtual void SetAltPercentage(float f)
	{
		f = Mathf.Clamp01(f);
		this.m_AltPercentage = f;
	}

	public virtual void SetDisableOnDrag(bool b)
	{
		this.m_DisableOnDrag = b;
	}

	public virtual bool GetDisableOnDrag()
	{
		return this.m_DisableOnDrag;
	}

	/// <summary>
	/// Hiding drops a pending click, so a hidden button reports none.
	/// </summary>
	public override void SetVisible(bool b)
	{
		base.SetVisible(b);
		if (!b)
		{
			this.m_WasPressed = false;
		}
	}

	public override void OnRemove()
	{
		base.OnRemove();
		this.m_WasPressed = false;
	}

	/// <summary>
	/// Unlike the down and ghost setters, this applies the rectangle to the displayed UVs at once.
	/// </summary>
	public virtual void SetUpUVs(Vector2 min, Vector2 max)
	{
		this.m_TCUpMin = min;
		this.m_TCUpMax = max;
		SetUpTCs();
	}

	public virtual void SetDownUVs(Vector2 min, Vector2 max)
	{
		m_TCDownMin = min;
		m_TCDownMax = max;
		NotifyChanged();
	}

	public virtual void SetGhostUVs(Vector2 min, Vector2 max)
	{
		m_TCGhostMin = min;
		m_TCGhostMax = max;
		NotifyChanged();
	}

	public virtual bool Clicked()
	{
		if (!m_Visible)
		{
			return false;
		}
		return m_WasPressed;
	}

	/// <summary>
	/// Returns true for the first call in a frame that has a click and false for later calls;
	/// Update resets the latch every frame.
	/// </summary>
	public virtual bool ClickedOnce()
	{
		bool result;
		if (Clicked())
		{
			if (!m_ClickedOnce)
			{
				m_ClickedOnce = true;
				result = true;
			}
			else
			{
				result = false;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	public virtual bool IsDown()
	{
		return m_IsDown;
	}

	private void SetUpTCs()
	{
		SetUVs(m_TCUpMin, m_TCUpMax);
	}

	private void SetDownTCs()
	{
		SetUVs(m_TCDownMin, m_TCDownMax);
	}

	private void SetGhostedTCs()
	{
		SetUVs(m_TCGhostMin, m_TCGhostMax);
	}

	/// <summary>
	/// Hit test against m_Dimensions with inclusive edges, after flipping mouse y so that it counts
	/// from the top of the screen.
	/// </summary>
	private bool IsMouseOver()
	{
		Vector2 mousePosition = Input.mousePosition;
		mousePosition.y = Screen.height - mousePosition.y;
		bool over;
		if (!(m_Dimensions.x > mousePosition.x))
		{
			if (!(m_Dimensions.y > mousePosition.y))
			{
				if (!(m_Dimensions.x + m_Dimensions.width < mousePosition.x))
				{
					if (!(m_Dimensions.y + m_Dimensions.height < mousePosition.y))
					{
						// With m_DisableOnDrag set and a button held, the first held frame records
						// the pointer. Once it moves beyond 30 pixels (squared distance over 900),
						// the control reports not-over until release or exit, so dragging cancels
						// the press.
						if (!m_DisableOnDrag || !IsMouseDown())
						{
							trackingUpdate = false;
							trackingDisable = false;
							over = true;
						}
						else
						{
							if (!trackingUpdate)
							{
								trackingMousePos = Input.mousePosition;
								trackingUpdate = true;
							}
							if (trackingDisable || !((trackingMousePos - (Vector2)Input.mousePosition).sqrMagnitude <= 900))
							{
								trackingDisable = true;
								over = false;
							}
							else
							{
								over = true;
							}
						}
					}
					else
					{
						trackingUpdate = false;
						trackingDisable = false;
						over = false;
					}
				}
				else
				{
					trackingUpdate = false;
					trackingDisable = false;
					over = false;
				}
			}
			else
			{
				trackingUpdate = false;
				trackingDisable = false;
				over = false;
			}
		}
		else
		{
			trackingUpdate = false;
			trackingDisable = false;
			over = false;
		}
		return over;
	}

	private bool IsMouseDown()
	{
		bool down;
		if (Input.GetMouseButton(0))
		{
			down = true;
		}
		else
		{
			down = Input.GetMouseButton(1);
		}
		return down;
	}

	public override void Update()
	{
		base.Update();
		// Clearing both flags first means a click lasts exactly one frame.
		m_WasPressed = false;
		m_ClickedOnce = false;
		if (m_Enabled)
		{
			// The control was re-enabled after being ghosted, so restore the up rectangle and
			// start from a clean state.
			if (m_Ghosted)
			{
				SetUpTCs();
				m_IsDown = false;
				m_WasPressed = false;
				m_Ghosted = false;
			}
			if (IsMouseOver())
			{
				// Released over the control: this counts as a click only if the control was down
				// last frame.
				if (!IsMouseDown())
				{
					if (m_IsDown)
					{
						SetUpTCs();
						m_IsDown = false;
						m_WasPressed = true;
					}
				}
				else
				{
					// Any held button over the control marks it down, even if the press began
					// elsewhere.
					if (!m_IsDown)
					{
						m_IsDown = true;
						SetDownTCs();
					}
					// Set on each frame the button is held over the control.
					UITasks.HudButtonDown = true;
				}
			}
			else if (m_IsDown)
			{
				// The pointer left while held, so the press is cancelled with no click.
				SetUpTCs();
				m_IsDown = false;
				m_WasPressed = false;
			}
		}
		else if (!m_Ghosted)
		{
			// Disabled: switch to the ghost rectangle once and keep it until the control is
			// re-enabled.
			SetGhostedTCs();
			m_IsDown = false;
			m_WasPressed = false;
			m_Ghosted = true;
		}
	}

	public override void Setup(UIControlDef def)
	{
		base.Setup(def);
		// Normal UVs are applied last, so the displayed rectangle after setup is the up state; the
		// down and ghost rectangles are only stored.
		if (def.has_UVs_Down)
		{
			SetDownUVs(new Vector2(def.UVs_Down.x, def.UVs_Down.y), new Vector2(def.UVs_Down.z, def.UVs_Down.w));
		}
		if (def.has_UVs_Ghost)
		{
			SetGhostUVs(new Vector2(def.UVs_Ghost.x, def.UVs_Ghost.y), new Vector2(def.UVs_Ghost.z, def.UVs_Ghost.w));
		}
		if (def.has_UVs_Normal)
		{
			SetUpUVs(new Vector2(def.UVs_Normal.x, def.UVs_Normal.y), new Vector2(def.UVs_Normal.z, def.UVs_Normal.w));
		}
	}

	public override void Bake(UnityScript.Lang.Array vertices, UnityScript.Lang.Array uvs, UnityScript.Lang.Array triangles, UnityScript.Lang.Array colors)
	{
		// A zero fraction falls back to the base single-quad bake.
		if (m_AltPercentage == 0f)
		{
			base.Bake(vertices, uvs, triangles, colors);
			return;
		}
		float zOffset = GetZOffset();
		Vector3 corner0 = GetAbsoluteCoordinates(0, zOffset);
		Vector3 corner1 = GetAbsoluteCoordinates(1, zOffset);
		Vector3 corner2 = GetAbsoluteCoordinates(2, zOffset);
		Vector3 corner3 = GetAbsoluteCoordinates(3, zOffset);
		// The split point lies m_AltPercentage along the 0-1 and 2-3 edges; with 0.25 the first
		// piece spans the first quarter of each edge.
		Vector3 quad0 = corner0;
		Vector3 quad1 = corner0 + (corner1 - corner0) * m_AltPercentage;
		Vector3 quad2 = corner2;
		Vector3 quad3 = corner2 + (corner3 - corner2) * m_AltPercentage;
		// The index base is captured before adding, so triangle indices point into the shared,
		// growing arrays; vertices, colors and uvs must stay the same length.
		int length = vertices.length;
		vertices.Add(quad0);
		vertices.Add(quad1);
		vertices.Add(quad2);
		vertices.Add(quad3);
		colors.Add(color);
		colors.Add(color);
		colors.Add(color);
		colors.Add(color);
		// The left piece takes the up texture, cut at the same fraction as the geometry so that it
		// is not stretched.
		uvs.Add(GetUPTopLeftUV());
		uvs.Add(GetUPTopLeftUV() + (GetUPTopRightUV() - GetUPTopLeftUV()) * m_AltPercentage);
		uvs.Add(GetUPBottomLeftUV());
		uvs.Add(GetUPBottomLeftUV() + (GetUPBottomRightUV() - GetUPBottomLeftUV()) * m_AltPercentage);
		triangles.Add(length + 0);
		triangles.Add(length + 1);
		triangles.Add(length + 2);
		triangles.Add(length + 1);
		triangles.Add(length + 3);
		triangles.Add(length + 2);
		quad0 = quad1;
		quad1 = corner1;
		quad2 = quad3;
		quad3 = corner3;
		length = vertices.length;
		vertices.Add(quad0);
		vertices.Add(quad1);
		vertices.Add(quad2);
		vertices.Add(quad3);
		colors.Add(color);
		colors.Add(color);
		colors.Add(color);
		colors.Add(color);
		// The right piece uses the current UV rectangle from the base getters, starting at the
		// same fraction.
		uvs.Add(GetTopLeftUV() + (GetTopRightUV() - GetTopLeftUV()) * m_AltPercentage);
		uvs.Add(GetTopRightUV());
		uvs.Add(GetBottomLeftUV() + (GetBottomRightUV() - GetBottomLeftUV()) * m_AltPercentage);
		uvs.Add(GetBottomRightUV());
		triangles.Add(length + 0);
		triangles.Add(length + 1);
		triangles.Add(length + 2);
		triangles.Add(length + 1);
		triangles.Add(length + 3);
		triangles.Add(length + 2);
	}
}
