/*
 * Builds an upsell screen from factory controls. Its feature list is worded by Game.IsMVG and
 * includes the level count from ActivitySheet.GetMaxLevel. Update sends the two buttons to the
 * main menu or store scene and otherwise ticks Middleware and the UI system.
 */
using UnityEngine;
using Priralin;

[System.Serializable]
public class BuyMeMoreInfoScreenController : MonoBehaviour
{
	private UIControl_Button m_ButtonDoIt;
	private UIControl_Button m_ButtonNotReady;
	private UIControl_Text m_TextControl;
	
	public BuyMeMoreInfoScreenController()
	{
	}
	
	public virtual void Start()
	{
		// Must run before the AddControl calls below.
		UISystem.Initialise();
		
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("Stats_Background"));
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("BuyMeMoreInfo_FullVersionTexture"));
			
		m_ButtonDoIt = (UIControl_Button)UIControlFactory.Instance().CreateControl("BuyMeMoreInfo_LetsDoIt");
		m_ButtonNotReady = (UIControl_Button)UIControlFactory.Instance().CreateControl("BuyMeMoreInfo_ImNotReady");		
		m_TextControl = (UIControl_Text)UIControlFactory.Instance().CreateControl("BuyMeMoreInfo_Text");		
		
		UISystem.AddControl(m_ButtonDoIt);
		UISystem.AddControl(m_ButtonNotReady);
		UISystem.AddControl(m_TextControl);
		
		string contents_text = string.Empty;
		
		int max_level = ActivitySheet.GetMaxLevel();
		if(Game.IsMVG())
		{
			contents_text += "* 1000's of virtual beauties to choose" + "\n";
			// The level count is inserted as a number; for example, a maximum of 50 gives "* 50+
			// progressive levels of gameplay".
			contents_text += "* " + max_level + "+ progressive levels of gameplay" + "\n";
			
			contents_text += "* Unlock ALL the actions and activities" + "\n";
			contents_text += "* Collect all the achievements!" + "\n";
			contents_text += "* Have her try on new clothes,\n  including lingerie!" + "\n";
			contents_text += "* Discover Easter eggs and Cheats" + "\n";
			contents_text += "* Customize your girlfriend!" + "\n";
			contents_text += "* No ads!" + "\n";
		}
		else
		{
			contents_text += "* 1000's of virtual hunks to choose" + "\n";
			// This item wraps onto a second line, indented by two spaces to line up with the text
			// after the bullet.
			contents_text += "* Get closer to your boyfriend through\n" + "  " + max_level + "+ progressive levels of gameplay" + "\n";
			
			contents_text += "* Unlock ALL the actions and activities" + "\n";
			contents_text += "* Collect all the achievements!" + "\n";
			contents_text += "* Discover Easter eggs and cheat codes" + "\n";
			contents_text += "* Customize your boyfriend!" + "\n";
			contents_text += "* No ads!" + "\n";
		}
		
		m_TextControl.SetText(contents_text);
	}

	public virtual void Update()
	{
		// Not-ready is checked first, so it wins if both buttons report a click in one frame. On a
		// frame with either click, neither Middleware nor UISystem is updated.
		if(m_ButtonNotReady.Clicked())
		{
			Loader.DoLoad(Loader.SCENE_MAINMENU);
		}
		else if(m_ButtonDoIt.Clicked())
		{
			Loader.DoLoad(Loader.SCENE_STORE);
		}
		else
		{
			Middleware.Update(this);

			UISystem.Update();		
		}
	}

	public virtual void OnDisable()
	{
		// Pairs with the UISystem.Initialise call in Start.
		UISystem.Shutdown();
	}
		
	public virtual void Main()
	{
	}
}
