/*
 * Steps a sprite through animation frames by shifting the definition's UV rectangle. Setup caches
 * the original rectangle and the per-frame displacement in texels, then shows frame 0.
 */
using System;
using UnityEngine;

[Serializable]
public class UIControl_Sprite : UIControl
{
	private Vector2 m_UVMinOrig;

	private Vector2 m_UVMaxOrig;

	private Vector2 m_UVOffset;

	public UIControl_Sprite()
	{
	}

	/// <summary>
	/// Frame n adds n times the displacement converted to UV units; with a texture width of 512, a
	/// displacement x of 32 and frame 3, both edges shift by 0.1875. Offsets start from the cached
	/// rectangle, so frames never accumulate.
	/// </summary>
	public virtual void SetFrame(int number)
	{
		Vector2 uvMin = m_UVMinOrig;
		Vector2 uvMax = m_UVMaxOrig;
		float texelY = 1f / UIControlFactory.Instance().TexSize().y;
		float texelX = 1f / UIControlFactory.Instance().TexSize().x;
		uvMin.y = uvMin.y + m_UVOffset.y * texelY * number;
		uvMin.x = uvMin.x + m_UVOffset.x * texelX * number;
		uvMax.y = uvMax.y + m_UVOffset.y * texelY * number;
		uvMax.x = uvMax.x + m_UVOffset.x * texelX * number;
		SetUVs(uvMin, uvMax);
		NotifyChanged();
	}

	public override void Setup(UIControlDef def)
	{
		base.Setup(def);
		m_UVMinOrig = m_UVMin;
		m_UVMaxOrig = m_UVMax;
		if (def.has_UVDisplacement)
		{
			m_UVOffset = def.UVDisplacement;
		}
		SetFrame(0);
	}
}
