/*
 * Base for both full-version modes: the page is inactive whenever UITasks.GetFullVersion is false.
 */
using System;
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPageMode_GetFullVersion : UIPageMode
{
	public UIPageMode_GetFullVersion() : base()
	{
	}

	public virtual bool ShouldBeInactive(){
		return !UITasks.GetFullVersion;
	}
}
