/*
 * Test behaviour that rebuilds a fixed set of three offer controls every frame, then runs the UI
 * system update. The whole UI system is shut down when the behaviour is disabled.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UISystemTest : MonoBehaviour
{
	public virtual void CreateUI() {
		// Emptying the groups first stops controls piling up frame after frame. The new controls
		// land back in the same still-listed groups, which keeps their game objects.
		UISystem.RemoveAllControls();
		
		
		// If the factory returns null, AddControl ignores it.
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("OfferCoins_Text"));
		
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("OfferCoins_GetCoins"));
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("OfferCoins_NotNow"));
	}
	
	public virtual void Update() {
		CreateUI();
		
		UISystem.Update();
	}
	
	public virtual void OnDisable() {
		// Destroys every group's objects so nothing is left in the scene.
		UISystem.Shutdown();
	}
	
	public virtual void Main() { }
}
