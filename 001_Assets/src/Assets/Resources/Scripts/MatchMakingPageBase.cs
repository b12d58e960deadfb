/*
 * Base for one match-making page: a full-width background texture with a shared top strip drawn
 * above it. Init stores the texture name and loads the top strip. The background is loaded only
 * when the page is enabled and released when it is disabled. OnGUI draws the page only while that
 * texture is loaded. Subclasses call Init from their own constructors and override Update and
 * OnGUI.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class MatchMakingPageBase
{
	private bool m_Enabled;
	
	private string m_TextureName;
	
	private UnityEngine.Texture2D m_Texture;

	private UnityEngine.Texture2D m_TopTexture;

	private bool m_Constructed;
	
	protected MatchMakingPageBase()
	{
		if (m_Constructed)
		{
			return;
		}
		m_Constructed = true;
	}
	
	public MatchMakingPageBase(string textureName)
	{
		if (m_Constructed)
		{
		}
		else
		{
			m_Constructed = true;
		}
		Init(textureName);
	}
	
	/// <summary>
	/// A null or empty name is logged but still stored, so the failure shows again when SetEnabled
	/// tries to load it.
	/// </summary>
	protected virtual void Init(string textureName)
	{
		if (null ==  textureName || UnityScript.Lang.Extensions.get_length(textureName) == 0)
		{
			UnityEngine.Debug.LogError("Invalid texture name in " + this);
		}
		m_TextureName = textureName;
		m_Texture = null;
		m_Enabled = false;
		m_TopTexture = Content.LoadTexture("specific/textures/match_making/top");
		if (null ==  m_TopTexture)
		{
			UnityEngine.Debug.LogError("Couldn't load top texture.");
		}
	}

	public virtual bool GetEnabled()
	{
		return m_Enabled;
	}

	/// <summary>
	/// Disabling drops the reference so that Resources.UnloadUnusedAssets can free the texture.
	/// </summary>
	public virtual void SetEnabled(bool b)
	{
		m_Enabled = b;
		if (m_Enabled)
		{
			if (null == m_Texture)
			{
				m_Texture = Content.LoadTexture(m_TextureName);
			}
			if (null == m_Texture)
			{
				UnityEngine.Debug.LogError("Failed to load texture " + m_TextureName);
			}
		}
		else
		{
			m_Texture = null;
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		if (null != m_Texture)
		{
			CHK.DO(GetEnabled(), "Should be disabled.");
			// startY vertically centres a region 4/3 of the screen width tall. On a 768x1024
			// screen it is 0, and the 640x780 background scales to 768 by 936.
			float startY = (UnityEngine.Screen.height - 1.3333334f * UnityEngine.Screen.width) * 0.5f;
			float width = 640;
			float height = 780;
			float scaledHeight = UnityEngine.Screen.width;
			scaledHeight /= width;
			scaledHeight *= height;
			UnityEngine.Rect r = new UnityEngine.Rect(0, startY, UnityEngine.Screen.width, scaledHeight);
			UnityEngine.GUI.DrawTexture(r, m_Texture);
			scaledHeight = UnityEngine.Screen.width;
			scaledHeight /= m_TopTexture.width;
			scaledHeight *= m_TopTexture.height;
			// The top texture is scaled to screen width, keeping its aspect ratio, and placed
			// directly above startY.
			r = new UnityEngine.Rect(0, startY - scaledHeight, UnityEngine.Screen.width, scaledHeight);
			UnityEngine.GUI.DrawTexture(r, m_TopTexture);
		}
	}
}
