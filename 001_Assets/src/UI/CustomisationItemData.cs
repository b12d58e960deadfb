/*
 * One customisation entry: its string settings plus its text label and left and right buttons.
 */
using System;

[Serializable]
public class CustomisationItemData
{
	public string name;
	public string type;
	public string index;
	public string cam;
	public UIControl_Text textControl;
	public UIControl_Button leftButton;
	public UIControl_Button rightButton;
}
