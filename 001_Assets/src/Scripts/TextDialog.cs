/*
 * Draws a text message with a Continue button while UITasks.TextToAccept is set, scaling the GUI
 * 2.5 times on high-density screens. Clicking Continue clears the text, which stops the dialog
 * from drawing.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

using Boo.Lang;

[Serializable]
public class TextDialog
{	
	/// <summary>
	/// Converts screen fractions into pixels, then divides by the GUI scale because GUI.matrix
	/// multiplies it back. For example, pos.x 0.1 on a 1000-wide screen at scale 2.5 gives x 40,
	/// which is drawn at 100.
	/// </summary>
	public static Rect AdjustedRect(Vector2 pos, Vector2 size, Vector3 scale)
	{
		Rect rr = new Rect(Screen.width*pos.x, Screen.height*pos.y, Screen.width*size.x, Screen.height*size.y);
		
		rr.width = rr.width / scale.x;
		rr.height = rr.height / scale.y;
		rr.x = rr.x / scale.x;
		rr.y = rr.y / scale.y;
		
		return rr;
	}
	
	public static void DoGUI()
	{
        if(UITasks.TextToAccept != null) {
            Matrix4x4 old = GUI.matrix;
            Vector3 scale = new Vector3(2.5f, 2.5f, 1.0f);
            if(!Build.IsHighDensityScreen()) {
                scale = Vector3.one;
            }
            GUI.matrix = Matrix4x4.Scale(scale) * GUI.matrix;

            Rect r = AdjustedRect(new Vector2(0.1f, 0.3f), new Vector2(0.8f, 1.0f), scale);
            GUIStyle style = new GUIStyle(GUI.skin.GetStyle("Label"));
            style.alignment = TextAnchor.UpperCenter;
            MYGUI.Label(r, UITasks.TextToAccept, style); MYGUI.Label(r, UITasks.TextToAccept, style); MYGUI.Label(r, UITasks.TextToAccept, style);
            
            r = AdjustedRect(new Vector2(0.3f, 0.8f), new Vector2(0.5f, 0.1f), scale);
            if(GUI.Button(r, "Continue"))
            {
                UITasks.TextToAccept = null;
            }

            // Restores the previous matrix so later GUI drawing is not scaled.
            GUI.matrix = old;
        }
	}
}
