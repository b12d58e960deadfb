/*
 * Unity component that exposes a public GUI text game object field.
 */
using System;
using UnityEngine;

[Serializable]
public class UIControl_Scroller_TextFader : MonoBehaviour
{
	public GameObject guiTextControl;

	public UIControl_Scroller_TextFader()
	{
	}

	public virtual void SetGUIText(GameObject guiText)
	{
	}
}
