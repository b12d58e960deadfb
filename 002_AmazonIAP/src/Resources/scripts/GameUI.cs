/*
 * Sets up the UI when its object starts: loads text tables with the language fixed to "English",
 * registers the NewUI config, then creates the root and its "ui0DrawCall" draw call, exposed
 * statically. The config must come first because CreateControl finds the control by id among
 * registered infos; the object survives scene loads.
 */
using Priralin;
using UnityEngine;


public class GameUI : MonoBehaviour {
	
	public static UIControl_DrawCall drawCall {
		get {
			return GameUI._uiDrawCall;
		}
	}
	
	public static int uiCurrentInteractionPriority {
		get {
			return GameUI.uiRoot.currentInteractionPriority;
		}
	}
	
	private static UI uiRoot = null;
	private static UIControl_DrawCall _uiDrawCall;
	
	private void Start() 
	{
		UIText.Init(Priralin.Spreadsheet.FromResourcePath("shared/config/SharedText"), delegate() { return "English"; });
		UIText.LoadAdditionalText(Priralin.Spreadsheet.FromResourcePath("specific/config/SpecificText"));

		ReadUIConfigFiles();
		
		GameUI.uiRoot = new UI();
		GameUI._uiDrawCall = Priralin.UISystem.CreateControl<UIControl_DrawCall>("ui0DrawCall");
		GameUI.uiRoot.Add(GameUI._uiDrawCall);

		GameUI._uiDrawCall.GetGameObject().layer = 5;
		DontDestroyOnLoad(this.gameObject);
	}
	
	
	private void ReadUIConfigFiles()
	{
		
		Priralin.UISystem.RegisterConfig("shared/config/NewUI");
	}
		
	public void Update() {
		GameUI.uiRoot.Update();
	}
}
