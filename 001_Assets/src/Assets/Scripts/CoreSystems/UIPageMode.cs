/*
 * Mode base that gives a page's modes typed access to the page that owns them.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class UIPageMode : LogicMode
{
	public virtual UIPage GetUIPage()
	{
		return (UIPage) GetOwner();
	}
}
