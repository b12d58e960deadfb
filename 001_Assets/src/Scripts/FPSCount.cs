/*
 * Shows a smoothed frames-per-second readout when the build enables it. Each call moves the
 * average frame time 5% toward the latest delta and prints its reciprocal.
 */
using UnityEngine;
using System;

using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

using UnityScript.Lang;

using Boo.Lang;

[Serializable]
public class FPSCount
{
    private static float averageDelta = 0.0f;
    
	public static void DoGUI()
	{
        if(Build.GetFPSCounterEnabled()) {
            averageDelta += (( Time.deltaTime ) - averageDelta) * 0.05f;

		    float fps = 1 / averageDelta;
		    MYGUI.Label(new RelRect(130, 440, 100, 30).GetRect(), ""+fps);
        }
	}
}
