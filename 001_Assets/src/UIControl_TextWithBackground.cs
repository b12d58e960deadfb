/*
 * Draws a text string over a textured region using one GUIText game object, plus an optional black
 * shadow copy offset by textControlOffset. The text objects are built lazily in Update while
 * visible, and destroyed on hide, on removal or when the text changes. Every Update then
 * recomputes their pixel offsets, anchor and, with useYFade, alpha from the current rectangle, so
 * moving the control moves the text. Setup reads font, size, colour, alignment and shadow settings
 * and turns <br> into line breaks.
 */
using System;
using UnityEngine;

[Serializable]
public partial class UIControl_TextWithBackground : UIControl_TextureRegion
{
	private string m_Text;

	private GameObject m_GUIText;

	private GameObject m_ShadowGUIText;

	private string m_FontName;

	private int m_FontSize;

	private int m_CharsPerLine;

	private Vector4 m_Colour;

	private int m_TextAlign;

	private bool m_DoubleText;

	public bool useYFade;

	public int yFadeCutoff;

	public int yFadeDist;

	private Vector2 textControlOffset;

	public UIControl_TextWithBackground()
	{
		this.m_FontName = string.Empty;
		this.m_FontSize = 16;
		// Defaults are size 16, 40 characters per line, horizontal centre alignment, and a shadow
		// one pixel right and one pixel down.
		this.m_CharsPerLine = 40;
		this.m_TextAlign = Alignment2D.HCentre;
		this.textControlOffset = new Vector2(1f, -1f);
	}

	/// <summary>
	/// Overwrites c.Length characters of s starting at index at, so ("hello", 1, "ip") gives
	/// "hiplo"; Substring throws when at plus c.Length exceeds s.Length.
	/// </summary>
	public virtual string setChars(string s, int at, string c)
	{
		string substring = s.Substring(0, at);
		int length = c.Length;
		return substring + c + s.Substring(at + length);
	}

	public virtual void SetText(string t)
	{
		this.SetText(t, true);
	}

	public virtual void SetText(string t, bool addLineBreaks)
	{
		// With addLineBreaks the text goes through AddLineBreaks first; either way the old text
		// objects are destroyed and rebuilt on the next visible Update.
		this.m_Text = (!addLineBreaks ? t : AddLineBreaks(t));
		DestroyGUIText();
	}

	public virtual string GetText()
	{
		return this.m_Text;
	}

	public override void SetVisible(bool b)
	{
		base.SetVisible(b);
		if (!IsVisible())
		{
			DestroyGUIText();
		}
	}

	public override void Update()
	{
		base.Update();
		if (m_Visible && this.m_GUIText == null)
		{
			CreateGUIText();
		}
		else if (!m_Visible && this.m_GUIText != null)
		{
			DestroyGUIText();
		}
		if (this.m_GUIText)
		{
			UpdateGUIText(this.m_GUIText, new Vector2(0f, 0f));
		}
		if (this.m_ShadowGUIText)
		{
			UpdateGUIText(this.m_ShadowGUIText, this.textControlOffset);
		}
	}

	public override void OnRemove()
	{
		base.OnRemove();
		DestroyGUIText();
	}

	/// <summary>
	/// Returns the rectangle's centre with y negated; Left alignment keeps that y but moves x to
	/// the left edge. Rect (10, 20, 100, 40) gives (60, -40), or (10, -40) when left-aligned.
	/// </summary>
	public static Vector2 CalcPixelOffset(int TextAlign, Rect Dimensions)
	{
		Vector2 offset = new Vector2();
		if ((TextAlign & Alignment2D.Left) != 0)
		{
			offset = new Vector2(Dimensions.width * 0.5f, -Dimensions.height * 0.5f);
			offset += new Vector2(Dimensions.x, -Dimensions.y);
			offset.x = Dimensions.x;
		}
		else
		{
			offset = new Vector2(Dimensions.width * 0.5f, -Dimensions.height * 0.5f);
			offset += new Vector2(Dimensions.x, -Dimensions.y);
		}
		return offset;
	}

	private void UpdateGUIText(GameObject g, Vector2 offset)
	{
		GUIText component = (GUIText)g.GetComponent("GUIText");
		component.pixelOffset = UIControl_TextWithBackground.CalcPixelOffset(this.m_TextAlign, m_Dimensions);
		component.pixelOffset += offset;
		// The anchor matches the offset: middle-left for left alignment, middle-centre otherwise.
		if ((this.m_TextAlign & Alignment2D.Left) != 0)
		{
			component.anchor = TextAnchor.MiddleLeft;
		}
		else
		{
			component.anchor = TextAnchor.MiddleCenter;
		}
		// Same linear fade as the text button, reapplied on each Update while keeping the existing
		// colour channels.
		if (this.useYFade)
		{
			float alpha = 0f;
			if (m_Dimensions.y < (float)this.yFadeCutoff)
			{
				alpha = 0f;
			}
			else if (m_Dimensions.y >= (float)(this.yFadeCutoff + this.yFadeDist))
			{
				alpha = 1f;
			}
			else
			{
				alpha = -((float)this.yFadeCutoff - m_Dimensions.y) / (float)this.yFadeDist;
			}
			component.material.color = new Vector4(component.material.color.r, component.material.color.g, component.material.color.b, alpha);
		}
	}

	/// <summary>
	/// Sets alpha on both objects and keeps their colour; with useYFade on, the next Update
	/// overwrites it.
	/// </summary>
	public virtual void SetAlpha(float alpha)
	{
		if (this.m_ShadowGUIText)
		{
			GUIText component = (GUIText)this.m_ShadowGUIText.GetComponent("GUIText");
			component.material.color = new Vector4(component.material.color.r, component.material.color.g, component.material.color.b, alpha);
		}
		if (this.m_GUIText)
		{
			GUIText gUIText = (GUIText)this.m_GUIText.GetComponent("GUIText");
			gUIText.material.color = new Vector4(gUIText.material.color.r, gUIText.material.color.g, gUIText.material.color.b, alpha);
		}
	}

	private  GameObject CreateTextControl(Vector2 offset, Vector4 colour, float zOrder)
	{
		GameObject gameObject = new GameObject(this.m_Text);
		gameObject.transform.position = new Vector3(0f, 1f, zOrder);
		GUIText component = (GUIText)gameObject.AddComponent("GUIText");
		Font font = Build.LoadBestFont(this.m_FontName, this.m_FontSize, this.m_IgnoreHighDensity);
		// A missing font is logged, and the object is still built with a null font.
		if (font == null)
		{
			Debug.LogError("Error loading font " + this.m_FontName);
		}
		component.font = font;
		component.text = this.m_Text;
		component.material.color = colour;
		UpdateGUIText(gameObject, offset);
		component.pixelOffset = component.pixelOffset + offset;
		return gameObject;
	}

	private void CreateGUIText()
	{
		this.m_GUIText = CreateTextControl(new Vector2(0f, 0f), this.m_Colour, 0f);
		if (this.m_DoubleText)
		{
			// The shadow is opaque black and sits at depth -1 rather than 0.
			this.m_ShadowGUIText = CreateTextControl(this.textControlOffset, new Vector4(0f, 0f, 0f, 1f), -1f);
		}
	}

	private void DestroyGUIText()
	{
		if (this.m_GUIText != null)
		{
			UnityEngine.Object.Destroy(this.m_GUIText);
			this.m_GUIText = null;
		}
		if (this.m_ShadowGUIText != null)
		{
			UnityEngine.Object.Destroy(this.m_ShadowGUIText);
			this.m_ShadowGUIText = null;
		}
	}

	public virtual void SetFontSize(int size)
	{
		this.m_FontSize = size;
	}

	public virtual int GetFontSize()
	{
		return this.m_FontSize;
	}

	public override void Setup(UIControlDef def)
	{
		base.Setup(def);
		if (def.has_Text)
		{
			this.m_Text = def.Text;
		}
		if (def.has_FontName)
		{
			this.m_FontName = def.FontName;
		}
		if (def.has_FontSize)
		{
			this.m_FontSize = def.FontSize;
		}
		if (def.has_CharsPerLine)
		{
			this.m_CharsPerLine = def.CharsPerLine;
		}
		if (def.has_Colour)
		{
			this.m_Colour = def.Colour;
		}
		if (def.has_TextAlign)
		{
			this.m_TextAlign = def.TextAlign;
		}
		if (def.has_DoubleText)
		{
			// The shadow is enabled only when UseDoubleText is exactly 1.
			this.m_DoubleText = def.UseDoubleText == 1;
		}
		// Definition text gets <br> replaced by newlines but is not passed through AddLineBreaks.
		if (this.m_Text != null)
		{
			this.m_Text = this.m_Text.Replace("<br>", "\n");
		}
	}
}
