/*
 * On click, empties the shared UI draw call, then loads the "Main Menu" scene.
 */
using Priralin;
using UnityEngine;

public class UIHandler_LoadMainSceneOnClick : UIControlHandler	
{
	public override void OnClick()
	{
		GameUI.drawCall.RemoveAll();
		Application.LoadLevel("Main Menu");
	}
}
