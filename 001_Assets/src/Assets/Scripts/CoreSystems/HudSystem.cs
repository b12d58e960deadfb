/*
 * Static GUI entry point that hands each GUI pass to the text dialog drawer.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HudSystem
{
	public static void DoGUI()
	{
		TextDialog.DoGUI();
	}
}
