/*
 * Name-entry page that draws the base background, then a text field bound to the PlayerAttributes
 * first name, which defaults to Player when empty.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class MatchMakingPage_NameEntry : MatchMakingPageBase
{
	public MatchMakingPage_NameEntry(string textureName)
	{
		Init(textureName);
		if (PlayerAttributes.GetFirstName() == string.Empty || UnityScript.Lang.Extensions.get_length(PlayerAttributes.GetFirstName()) == 0)
		{
			PlayerAttributes.SetFirstName("Player");
		}
	}
	
	public override void OnGUI()
	{
		base.OnGUI();
		float _inverseRatio = 0;
		float screenWidth = 0;
		UnityEngine.Vector3 _scale = default(UnityEngine.Vector3);
		UnityEngine.Matrix4x4 existingMatrix = UnityEngine.GUI.matrix;
		int rectwidth = 110;
		int rectheight = 30;
		int texturewidth = 360;
		int textureheight = 640;
		screenWidth = UnityEngine.Screen.width;
		_inverseRatio = screenWidth / texturewidth;
		_scale = new UnityEngine.Vector3(_inverseRatio, _inverseRatio, 1);
		// Scales a 360-wide layout to the screen width and moves its origin to mid-screen less one
		// field height. In that space the field sits at (125, -71), since 640/9 is integer
		// division.
		UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(new UnityEngine.Vector3(_scale.x, UnityEngine.Screen.height / 2 - rectheight * _scale.y, 0), UnityEngine.Quaternion.identity, _scale);
		// The edited text is written back on every GUI pass, capped at 15 characters.
		PlayerAttributes.SetFirstName(UnityEngine.GUI.TextField(new UnityEngine.Rect((texturewidth - rectwidth) / 2, -(textureheight / 9), rectwidth, rectheight), PlayerAttributes.GetFirstName(), 15));
		// Restores the saved matrix so that later GUI drawing is unscaled.
		UnityEngine.GUI.matrix = existingMatrix;
	}
}
