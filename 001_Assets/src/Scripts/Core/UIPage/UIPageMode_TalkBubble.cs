/*
 * Shows a talk bubble for the text in UITasks.TalkBubble whenever no celebration runs and girl
 * info is hidden. The active mode remembers the text it was started with.
 */
using UnityEngine;
[System.Serializable()]
public class UIPageMode_TalkBubble_Inactive : UIPageMode
{
public override void  Begin(int PreviousMode) {
	GetUIPage().SetControlsVisible(false);
}
public override void  Update() {
	if(MotorTasks.Celebrate == false && UITasks.ShowGirlInfo == false && !string.IsNullOrEmpty(UITasks.TalkBubble) && UITasks.TalkBubble.Length > 0)
		SetLogicMode(LogicModeID.Active);
}
public UIPageMode_TalkBubble_Inactive() {
}
}
[System.Serializable()]
public class UIPageMode_TalkBubble_Active : UIPageMode
{
private string m_Text;

public override void  Begin(int PreviousMode) {
	GetUIPage().SetControlsVisible(true);
	
	// Control 1 is TalkBubble_Text, the second control registered by UIPage_TalkBubble.
	UIControl_Text bubble_text = (UIControl_Text) GetUIPage().GetControl(1);
	if(bubble_text != null) {
		m_Text = UITasks.TalkBubble;
		string processed_text = StringProcessor.ProcessString(UITasks.TalkBubble);
		bubble_text.SetText(processed_text);
	} else {
		Debug.LogError("Couldn't find bubble text control");
	}
}
public override void  Update() {

	// A changed TalkBubble text also drops to inactive. The inactive mode then reactivates on its
	// next update, so Begin runs again and shows the new text.
	if(UITasks.ShowGirlInfo || UITasks.TalkBubble == null || UITasks.TalkBubble.Length == 0 || UITasks.TalkBubble != m_Text
	|| (MotorTasks.Celebrate == true))
		SetLogicMode(LogicModeID.Inactive);
}
public UIPageMode_TalkBubble_Active() {
}
}
[System.Serializable()]
public class UIPage_TalkBubble : UIPage
{
public override bool Initialise() {
	if(UIControlFactory.HasInstance())	{
		RegisterControl(UIControlFactory.Instance().CreateControl("TalkBubble_Large"));
		RegisterControl(UIControlFactory.Instance().CreateControl("TalkBubble_Text"));
		RegisterMode(new UIPageMode_TalkBubble_Inactive(), LogicModeID.Inactive);
		RegisterMode(new UIPageMode_TalkBubble_Active(), LogicModeID.Active);
		SetLogicMode(LogicModeID.Inactive);
	}
	
	return true;
}
public UIPage_TalkBubble() {
}
}
