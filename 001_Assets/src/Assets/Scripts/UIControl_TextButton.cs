/*
 * Adds a text label to the button, drawn by a separate game object with a GUIText component.
 * Update creates the label whenever the button is visible and has none. Changing the text or
 * colour, hiding, or removal destroys it, so the next visible Update rebuilds it with the current
 * settings. Y-fade alpha is computed only when the label is built.
 */
using System;
using UnityEngine;

[Serializable]
public class UIControl_TextButton : UIControl_Button
{
	private string m_Text;

	private GameObject m_GUIText;

	private string m_FontName;

	private int m_FontSize;

	public bool useYFade;

	public int yFadeCutoff;

	public int yFadeDist;

	private Color m_TextColour;

	public UIControl_TextButton()
	{
		this.m_FontName = string.Empty;
		this.m_FontSize = 16;
		this.m_TextColour = Color.white;
	}

	public virtual void SetText(string t)
	{
		this.m_Text = t;
		DestroyGUIText();
	}

	public virtual string GetText()
	{
		return this.m_Text;
	}

	public virtual void SetTextColour(Color c)
	{
		// Only a different colour forces a rebuild.
		if (c != null && !(c == this.m_TextColour))
		{
			this.m_TextColour = c;
			DestroyGUIText();
		}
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
	}

	public override void OnRemove()
	{
		base.OnRemove();
		DestroyGUIText();
	}

	public virtual void UpdateGUIText()
	{
		DestroyGUIText();
		CreateGUIText();
	}

	private void CreateGUIText()
	{
		this.m_GUIText = new GameObject(this.m_Text);
		// Placed at the viewport's top-left, with the pixel offset from the rectangle's centre (y
		// negated) putting the text in the middle of the button.
		this.m_GUIText.transform.position = new Vector3(0f, 1f, 0f);
		GUIText component = (GUIText)this.m_GUIText.AddComponent("GUIText");
		Font font = Build.LoadBestFont(this.m_FontName, this.m_FontSize, this.m_IgnoreHighDensity);
		component.font = font;
		component.text = this.m_Text;
		component.pixelOffset = UIControl_TextWithBackground.CalcPixelOffset(0, this.m_Dimensions);
		component.anchor = TextAnchor.MiddleCenter;
		if (!this.useYFade)
		{
			component.material.color = this.m_TextColour;
			return;
		}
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
			// Alpha rises linearly across the fade band: a cutoff of 100, a distance of 50 and y
			// of 125 give 0.5; below 100 it is 0, and from 150 up it is 1.
			alpha = -((float)this.yFadeCutoff - m_Dimensions.y) / (float)this.yFadeDist;
		}
		Color color = this.m_TextColour;
		color.a = alpha;
		component.material.color = color;
	}

	private void DestroyGUIText()
	{
		if (this.m_GUIText != null)
		{
			UnityEngine.Object.Destroy(this.m_GUIText);
			this.m_GUIText = null;
		}
	}

	public override void Setup(UIControlDef def)
	{
		base.Setup(def);
		// Definition values take effect the next time the label is built.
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
	}
}
