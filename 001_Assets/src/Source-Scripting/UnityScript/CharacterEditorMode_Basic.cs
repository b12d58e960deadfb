/*
 * Runs the basic page of the character editor. Config-defined pages each list rows whose left and
 * right buttons cycle a body mesh, colour, bone modifier or race in the girl's attributes.
 * Initialise creates the fixed controls, counts the pages, builds the first page, then OnEnd
 * stashes every UI control so OnStart can bring them back. Update polls the buttons each frame.
 * CyclePage rebuilds the rows and aims the camera, while CycleItem applies one change, reloads the
 * character and moves the camera.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CharacterEditorMode_Basic {
    
    public CharacterEditor editor;
    
    /// <summary>
    /// Vertical spacing between rows, doubled on high-density screens.
    /// </summary>
    private int m_ItemVertOffset;
    
    private int m_TotalPages = 0;
    
    private int m_CurrentPage = 0;
    
    /// <summary>
    /// One CustomisationItemData per row on the current page; the list position is the index
    /// CycleItem receives.
    /// </summary>
    private UnityScript.Lang.Array m_CurrentItems = new UnityScript.Lang.Array();
    
    private UIControl_Text m_PageText;
    
    private UIControl_Button m_PageButtonL;
    
    private UIControl_Button m_PageButtonR;
    
    private UIControl_Button m_FaceCaptureButton;
    
    private UIControl_Button m_DoneButton;
    
    private UnityScript.Lang.Array m_AllControls = new UnityScript.Lang.Array();
    
    public virtual void Initialise() {
        m_ItemVertOffset = (Build.IsHighDensityScreen() ? (Config.GetInt("custom_char_v_offset") * 2) : Config.GetInt("custom_char_v_offset"));
        m_PageText = ((UIControl_Text)(UIControlFactory.Instance().CreateControl("Character_Editor_Item")));
        m_PageButtonL = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_Item_Button_Left")));
        m_PageButtonR = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_Item_Button_Right")));
        m_DoneButton = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_Done_Button")));
        m_FaceCaptureButton = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_FaceCapture_Button")));
        UISystem.AddControl(m_PageText);
        UISystem.AddControl(m_PageButtonL);
        UISystem.AddControl(m_PageButtonR);
        UISystem.AddControl(m_DoneButton);
        UISystem.AddControl(m_FaceCaptureButton);
        // Pages are counted by probing custom_char_page_N_name keys from 0 until one is missing,
        // so a gap in the numbering hides every later page.
        while(Config.HasKey((("custom_char_page_"+m_TotalPages)+"_name"))) {
            m_TotalPages++;
        }
        CyclePage(0);
        // The rows built for page 0 are captured along with everything else and removed, so
        // nothing shows until OnStart.
        OnEnd();
    }
    
    public virtual void OnStart() {
        UISystem.AddControls(m_AllControls);
        CharacterEditorCamera.allowMovement = true;
    }
    
    public virtual void OnEnd() {
        // Captures every control in UISystem, not only this mode's, and OnStart re-adds that whole
        // set.
        m_AllControls = UISystem.GetAllControls();
        UISystem.RemoveAllControls();
    }
    
    public virtual void Update() {
        if(m_PageButtonL.Clicked()) {
            CyclePage(-1);
        } else {
            if(m_PageButtonR.Clicked()) {
                CyclePage(1);
            }
        }
        for(int i = 0; i < m_CurrentItems.length; i++) {
            CustomisationItemData data = (CustomisationItemData)m_CurrentItems[i];
            if(data.leftButton.Clicked()) {
                CycleItem(i,-1);
            } else {
                if(data.rightButton.Clicked()) {
                    CycleItem(i,1);
                }
            }
        }
        if(GirlAttributes.GetString("Name") == "" || (GirlAttributes.GetString("Name")).Length == 0) {
            m_DoneButton.SetEnabled(false);
        } else {
            m_DoneButton.SetEnabled(true);
            // After loading, the next level is reset to the game scene, and returning skips the
            // face-capture check for this frame.
            if(m_DoneButton.Clicked()) {
                Loader.DoLoad(CharacterEditor.s_NextLevel,true);
                CharacterEditor.s_NextLevel = Loader.SCENE_GAME;
                return;
            }
        }
        if(m_FaceCaptureButton.Clicked()) {
            editor.m_StateMachine.SetState((int)CharacterEditor.CharacterEditorState.Photo);
        }
    }
    
    /// <summary>
    /// Wraps by only one step: max goes to 0 and -1 goes to max-1, e.g. with max 5, 5 gives 0 and
    /// -1 gives 4. Larger overshoots are not reduced modulo max, so 105 with max 101 gives 0.
    /// </summary>
    public virtual int CycleFence(int cur, int max) {
        int res = cur;
        if(res >= max) {
            res = 0;
        } else {
            if(res < 0) {
                res = max - 1;
            }
        }
        return res;
    }
    
    public virtual void CyclePage(int inc) {
        m_CurrentPage = CycleFence(m_CurrentPage + inc,m_TotalPages);
        string Name = Config.GetString((("custom_char_page_"+m_CurrentPage)+"_name"));
        string Cam = Config.GetString((("custom_char_page_"+m_CurrentPage)+"_cam"));
        m_PageText.SetText(Name);
        // setOnce keeps the camera transition running when the new page uses the same preset.
        CharacterEditorCamera.SetTargetPositionByName(Cam,true);
        for(int i = 0; i < m_CurrentItems.length; i++) {
            CustomisationItemData data = (CustomisationItemData)m_CurrentItems[i];
            UISystem.RemoveControl(data.textControl);
            UISystem.RemoveControl(data.leftButton);
            UISystem.RemoveControl(data.rightButton);
        }
        m_CurrentItems.clear();
        Vector2 pos = new Vector2(0,0);
        // Item keys are probed from 0 until one is missing. Each entry reads
        // "name,type,index[,cam]", and entries with fewer than three tokens are logged and
        // skipped.
        for(int idx = 0; Config.HasKey((((("custom_char_page_"+m_CurrentPage)+"_item_")+idx))); idx++) {
            string itemConfig = Config.GetString((((("custom_char_page_"+m_CurrentPage)+"_item_")+idx)));
            StringTokenizer itemConfigTokens = new StringTokenizer(itemConfig,",");
            if(itemConfigTokens.Count() >= 3) {
                CustomisationItemData item = new CustomisationItemData();
                item.name = itemConfigTokens.Token(0);
                item.type = itemConfigTokens.Token(1);
                item.index = itemConfigTokens.Token(2);
                item.textControl = ((UIControl_Text)(UIControlFactory.Instance().CreateControl("Character_Editor_Item")));
                item.leftButton = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_Item_Button_Left")));
                item.rightButton = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_Item_Button_Right")));
                // Offsets accumulate, so the first row already sits one step down and each later
                // row one more.
                pos.y += m_ItemVertOffset;
                item.textControl.Move(pos);
                item.leftButton.Move(pos);
                item.rightButton.Move(pos);
                UISystem.AddControl(item.textControl);
                UISystem.AddControl(item.leftButton);
                UISystem.AddControl(item.rightButton);
                if(itemConfigTokens.Count() >= 4) {
                    item.cam = itemConfigTokens.Token(3);
                } else {
                    // A row without its own camera preset uses the page's preset.
                    item.cam = Cam;
                }
                m_CurrentItems.push(item);
                // With inc 0 this only normalises the stored value and sets the label, without
                // moving the camera or reloading the character.
                CycleItem(m_CurrentItems.length - 1,0);
            } else {
                Debug.LogError((((("Invalid character configuration for page"+Name)+": ")+itemConfig)));
            }
        }
    }
    
    public virtual int GetBodyPartCount(int index) {
        int result = -1;
        // When BodyPartUseBuild_i is 1, the count also depends on the current BuildIndex, read
        // from BodyPartCount_<build>_<i>.
        if(Config.GetInt("BodyPartUseBuild_"+index) == 1) {
            string key = (((("BodyPartCount_"+GirlAttributes.GetInt("BuildIndex"))+"_")+index));
            result = Config.GetInt(key);
        } else {
            result = Config.GetInt(("BodyPartCount_"+index));
        }
        return result;
    }
    
    public virtual void CycleItem(int index, int inc) {
        CustomisationItemData item = (CustomisationItemData)m_CurrentItems[index];
        // Only real clicks (non-zero inc) reload the character.
        bool forceReload = (!(inc == 0));
        if(item.type.Equals("BodyPart")) {
            int partIndex = UnityBuiltins.parseInt(item.index);
            int max = GetBodyPartCount(partIndex);
            int cur = GirlAttributes.GetMeshIndex(partIndex);
            cur = CycleFence(cur + inc,max);
            GirlAttributes.SetMeshIndex(partIndex,cur);
            // The label is 1-based, so mesh index 0 shows as 1.
            item.textControl.SetText(((item.name+": ")+(cur + 1)));
        } else {
            if(item.type.Equals("Colour")) {
                string key = (item.index+"RGB");
                Color currentColour = GirlAttribTmp.LoadCol(key);
                // The colour's position is found by matching the saved colour against the unique
                // palette, then stepped and wrapped.
                int colourIndex = CharacterColourSelector.GetIndexByUniqueColour(item.index,currentColour);
                int colourCount = CharacterColourSelector.CountUniqueColours(item.index);
                int newColourIndex = CycleFence(colourIndex + inc,colourCount);
                Color newColour = CharacterColourSelector.GetUniqueColourByIndex(item.index,newColourIndex);
                GirlAttribTmp.SaveCol(key,newColour);
                item.textControl.SetText(((item.name+": ")+(newColourIndex + 1)));
            } else {
                if(item.type.Equals("Mod")) {
                    int curMod = GirlAttributes.GetBoneMod(item.index);
                    int modStep = inc * 10;
                    // Modifiers run 0 to 100 in steps of 10. The label is (value−50)/10 with
                    // integer division, so 70 shows 2 and 0 shows -5. When a character exists, the
                    // bones update in place and the full reload is skipped.
                    int newMod = CycleFence(curMod + modStep,101);
                    GirlAttributes.SetBoneMod(newMod,item.index);
                    item.textControl.SetText(((item.name+" ")+((newMod - 50) / 10)));
                    if(!(editor.m_Character == null)) {
                        editor.m_Character.UpdateBoneModifications();
                        forceReload = false;
                    }
                } else {
                    if(item.type.Equals("Race")) {
                        if(inc != 0) {
                            int currentRace = 0;
                            // The race is encoded as 0 human, 1 zombie and 2 vampire; the vampire
                            // check comes last, so it wins when both flags are set.
                            if(GirlAttributes.GetUseZVirus()) {
                                currentRace = 1;
                            }
                            if(GirlAttributes.GetVampireEnabled()) {
                                currentRace = 2;
                            }
                            int raceSum = currentRace + inc;
                            int raceCount = 3;
                            // Adding raceCount before the second modulo keeps negative sums in
                            // range: race 0 with inc -1 gives ((−1 % 3) + 3) % 3 = 2.
                            int newRace = ((raceSum % raceCount) + raceCount) % raceCount;
                            if(newRace == 0) {
                                GirlAttributes.SetUseZVirus(false);
                                GirlAttributes.SetVampireEnabled(false);
                            } else {
                                if(newRace == 1) {
                                    GirlAttributes.SetUseZVirus(true);
                                    GirlAttributes.SetVampireEnabled(false);
                                } else {
                                    if(newRace == 2) {
                                        GirlAttributes.SetUseZVirus(false);
                                        GirlAttributes.SetVampireEnabled(true);
                                    }
                                }
                            }
                        }
                        // The label is derived from the flags even when inc is 0, so page builds
                        // also show the current race.
                        string NewName = null;
                        if(GirlAttributes.GetVampireEnabled()) {
                            NewName = "Vampire";
                        } else {
                            if(GirlAttributes.GetUseZVirus()) {
                                NewName = "Zombie";
                            } else {
                                NewName = "Human";
                            }
                        }
                        item.textControl.SetText(NewName);
                    }
                }
            }
        }
        // The camera move and reload run for any clicked row, whatever its type.
        if(!(inc == 0)) {
            if(!String.IsNullOrEmpty(item.cam)) {
                CharacterEditorCamera.SetTargetPositionByName(item.cam,true);
            }
            if(forceReload) {
                editor.ReloadCharacter(false);
            }
        }
    }
}
