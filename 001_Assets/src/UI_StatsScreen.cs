/*
 * Shows the statistics screen. Start initialises the UI system, adds a background, a return button
 * and two text columns, and fills the columns from the Stats summaries. Each frame, a click on the
 * button or Escape loads the main menu; otherwise the UI is updated. OnDisable shuts the UI system
 * down. Update reads the button that Start created.
 */
using UnityEngine;

[System.Serializable]
public class StatsScreenController : MonoBehaviour {
    
    private UIControl_Button m_ButtonReturn;
    
    private UIControl_Text m_Text_Left;
    
    private UIControl_Text m_Text_Right;
    
    public virtual void Start() {
        UISystem.Initialise();
        UISystem.AddControl(UIControlFactory.Instance().CreateControl("Stats_Background"));
        m_ButtonReturn = (UIControl_Button)UIControlFactory.Instance().CreateControl("Stats_ButtonReturn");
        m_Text_Left = (UIControl_Text)UIControlFactory.Instance().CreateControl("Stats_Text_Left");
        m_Text_Right = (UIControl_Text)UIControlFactory.Instance().CreateControl("Stats_Text_Right");
        UISystem.AddControl(m_ButtonReturn);
        UISystem.AddControl(m_Text_Left);
        UISystem.AddControl(m_Text_Right);
        m_Text_Left.SetText(Stats.GetSummary_Left());
        m_Text_Right.SetText(Stats.GetSummary_Right());
    }
    
    public virtual void Update() {
        // On the frame that starts loading the main menu, UISystem.Update is skipped.
        if ((m_ButtonReturn.Clicked() || Input.GetKeyDown(KeyCode.Escape))) {
            Loader.DoLoad(Loader.SCENE_MAINMENU);
        }
        else {
            UISystem.Update();
        }
    }
    
    public virtual void OnDisable() {
        UISystem.Shutdown();
    }
}
