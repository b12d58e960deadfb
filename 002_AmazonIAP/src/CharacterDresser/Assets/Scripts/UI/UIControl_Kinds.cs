namespace Priralin
{
	// Control types UISystem registers that no config of this game uses; they hold what their creators call.

	public class UIControl_NineSlice : UIControl_Sprite
	{
	}

	public class UIControl_ScrollPane : UIControl_Container
	{
	}

	public class UIControl_Grid : UIControl_Container
	{
	}

	public class UIControl_Prefab : UIControl
	{
	}

	public class UIControl_ToggleButton : UIControl_Button
	{
	}
}
