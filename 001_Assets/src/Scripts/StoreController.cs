/*
 * Builds and runs the in-app purchase store screen. RecreateUI removes every UISystem control and
 * rebuilds from scratch: the header, the scrolling list of offers from GameInAppPurchases, and any
 * wait text. Update polls InAppPurchaseManager each frame and calls RecreateUI when transactions
 * start or finish, a message appears or goes, the purchased or available counts change, or the
 * screen size changes. Offer buttons are named BuyOption_ plus their index into m_AllItems, which
 * is how Update_PurchaseButtons maps a click back to an item. Awake runs UISystem.Initialise
 * before the first rebuild, and OnDisable shuts it down.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class StoreController : MonoBehaviour
{
    /// <summary>
    /// Refetched on every RecreateUI. Each entry's index is the suffix of its button name.
    /// </summary>
    public GameIAPInfo[] m_AllItems;
    
    /// <summary>
    /// These are the counts seen at the last rebuild check. Update compares them with the live
    /// counts to notice purchases or store data arriving while the page is open.
    /// </summary>
    private int lastPurchasedItemCount;
    private int lastAvailableItemCount;
    
    /// <summary>
    /// Shown while the offer list is empty, with dots animated by AnimateWaitMessage.
    /// </summary>
    private string storeWaitMessage = (("Please hang on for a\n" + "moment while you are\n") + "being connected to the\n") + "online store";
    private string transactionInProgressMessage = (("Please wait while your\n" + "transaction is being\n") + "processed");
    
    /// <summary>
    /// Tells AddButton whether the next button starts the list. RecreateUI sets it back to true
    /// before adding buttons; otherwise new buttons would continue below the previous stack.
    /// </summary>
    public bool firstTimeAround = true;
    
    /// <summary>
    /// Position of the most recently stacked button. Each later button is placed one button height
    /// below it.
    /// </summary>
    public Vector2 lastButtonPos = new Vector2();
    
    /// <summary>
    /// Seconds the wait text has been animating. Past 20, the text is replaced by a no-connection
    /// notice.
    /// </summary>
    private float _waitTimer = 0;
    /// <summary>
    /// Records whether the last rebuild was made with a purchase message up, so Update rebuilds
    /// only when that state flips.
    /// </summary>
    private bool _showingThankYouMessage = false;
    /// <summary>
    /// Set while transactions are pending, so that exactly one rebuild follows once they finish.
    /// </summary>
    private bool _shouldRecreateUI = false;
    
    /// <summary>
    /// Screen size snapshot compared by ScreenResChanged.
    /// </summary>
    private int _scx = Screen.width;
    private int _scy = Screen.height;
    
    public virtual UIControl AddControl( string controlName )
	{
	    // Returns null without registering anything when the factory yields no control.
	    var c = UIControlFactory.Instance().CreateControl(controlName);
		
		if(c != null) {
	    	UISystem.AddControl(c);
		}
		
		return c;
	}
    
    /// <summary>
    /// The scale is linear in screen height: 0.5 at 500 px and 1.0 at 1228 px. A 1000 px screen
    /// gives 0.5 + (500/728)*0.5 ≈ 0.84. The value is not clamped here, so 300 px yields about
    /// 0.36.
    /// </summary>
    public virtual float ComputeUIScale()
    { return 0.5f + (((Screen.height-500f)/728f)*0.5f); }
    
    public virtual UIControl AddButton( string controlName )
    {
		// This is the unclamped scale, unlike the clamped one RecreateUI uses for the header.
		var scale = ComputeUIScale();
		const int yPadding = 4;
		
        UIControl_Button c = AddControl(controlName) as UIControl_Button;
        
        c.SetDimensions(new Rect(0, 0, c.GetDimensions().width*scale, c.GetDimensions().height*scale));
        // Centres the button horizontally. Only the first button gets a top offset, a quarter of
        // the screen height, because yPadding is used as a divisor. Later buttons have their y
        // replaced just below.
        c.SetDimensions(new Rect((Screen.width-c.GetDimensions().width)/2, (firstTimeAround? Screen.height/yPadding : 0), c.GetDimensions().width, c.GetDimensions().height));

        if(firstTimeAround) {
        	lastButtonPos = c._GetPos();
	    	firstTimeAround = false;
	    } else {
	        // Stacks each later button directly under the previous one. For example, a first
	        // button at y=270 with height 120 puts the second at 390.
	        lastButtonPos += new Vector2(0, c.GetDimensions().height);
	        c._SetPos(lastButtonPos);
        }
        
        return c;
    }
    
    public virtual void RecreateUI()
    {
		// Starts from an empty UI; every control below is created anew on each call.
		UISystem.RemoveAllControls();
    	
		m_AllItems = GameInAppPurchases.GetAvailableGameIAPs();
        
		firstTimeAround = true;

        var scale = ComputeUIScale();
        // Header elements use this scale, clamped to 0.5-1.0.
        scale = Mathf.Clamp(scale, 0.5f, 1.0f);
		
		UIControl topBox = AddControl("Store_Topbox");
		topBox.SetDimensions(new Rect(0, 0, Screen.width, topBox.GetDimensions().height * scale));
		
        UIControl storeLogo = AddControl("Store_Logo");
        storeLogo.SetDimensions(new Rect(0, 0, storeLogo.GetDimensions().width*scale, storeLogo.GetDimensions().height*scale));
        storeLogo.SetDimensions(new Rect((Screen.width-storeLogo.GetDimensions().width)/2, 0, storeLogo.GetDimensions().width, storeLogo.GetDimensions().height));
        
        
        
        UIControl backButton = AddControl("Store_Back");
        backButton.SetDimensions(new Rect(0, 0, backButton.GetDimensions().width*scale, backButton.GetDimensions().height*scale));
        // The back button is inset from the left by a quarter of the height difference between the
        // top box and the button. It is also centred vertically in the top box.
        backButton.SetDimensions(new Rect((topBox.GetDimensions().height-backButton.GetDimensions().height)/(4), (topBox.GetDimensions().height-backButton.GetDimensions().height)/2, backButton.GetDimensions().width, backButton.GetDimensions().height));
        
        // No restore button is built on Android, so ButtonClicked("Store_Restore") finds no
        // control there and returns false.
        if(Application.platform != RuntimePlatform.Android)
		{
        UIControl restoreButton = AddControl("Store_Restore");
        restoreButton.SetDimensions(new Rect(0, 0, restoreButton.GetDimensions().width*scale, restoreButton.GetDimensions().height*scale));
        restoreButton.SetDimensions(new Rect(Screen.width-restoreButton.GetDimensions().width-(topBox.GetDimensions().height-backButton.GetDimensions().height)/(4), (topBox.GetDimensions().height-restoreButton.GetDimensions().height)/2, restoreButton.GetDimensions().width, restoreButton.GetDimensions().height));
		}
        // While a purchase message is up, only the header is built.
        if(GameInAppPurchases.IsShowingMessage()) {
        	return;
        }
		
		// With transactions pending, the list is replaced by a single wait text.
		// AnimateWaitMessage finds it by its name, Store_WaitMessage.
		if(InAppPurchaseManager.Get().CountPendingTransactions() > 0) {
			var control = (UIControl_Text)UIControlFactory.Instance().CreateControl("Store_TextDescription");
            control.SetName("Store_WaitMessage");
            control.SetDimensions(new Rect(Screen.width/2, Screen.height/2,0,0));
            control.SetText(transactionInProgressMessage);
			UISystem.AddControl(control);
			return;
		}
		
        UIControl_Scroller scroller = AddControl("Store_Scroller") as UIControl_Scroller;
        // The scroller fills the area below the top box.
        scroller.SetDimensions(new Rect(0, topBox.GetDimensions().height, Screen.width, Screen.height-topBox.GetDimensions().height));
        scroller.scrollContentHeight = Screen.height-topBox.GetDimensions().height;
        
        for(int i = 0; i < m_AllItems.Length; i++) {
            UIControl_Button c = (UIControl_Button)AddButton("Store_Button");
            // The name carries the item index that Update_PurchaseButtons uses to find the item
            // again.
            c.SetName("BuyOption_"+i);
            c.SetDisableOnDrag(true);
            
            scroller.AddControl(c);
            scroller.scrollElementHeight = c.GetDimensions().height;
            
            GameIAPInfo iapItem = m_AllItems[i];
            
            // An item counts as owned in three cases: a non-consumable with a non-zero purchased
            // quantity; any id containing unlockfullgame once anything at all has been bought; or
            // the fblike item once the FBLikedUs preference is 1.
            bool alreadyOwned = (iapItem.nonConsumable && InAppPurchaseManager.Get().GetPurchasedQuantity(iapItem.itemId) != 0);
            if(iapItem.itemId.IndexOf("unlockfullgame") != -1 && InAppPurchaseManager.Get().GetTotalNumberOfPurchasedItems() > 0) {
                alreadyOwned = true; 
            }
            
            if(PlayerPrefs.GetInt("FBLikedUs", 0) == 1 && iapItem.itemId == "fblike") {
            	alreadyOwned = true;
            }

            if(iapItem.leftImage != null && iapItem.leftImage != "") {
                UIControl_TextureRegion img = (UIControl_TextureRegion)UIControlFactory.Instance().CreateControl("Store_LeftImage");
                img.SetTextureName("specific/textures/store/iaps/"+ iapItem.leftImage);
                UISystem.AddControl(img);
                c.AddChild(img);
                // Square thumbnail sized to 85% of the button height, inset 5% of that height from
                // the left and 10% from the top.
                img.SetDimensions(new Rect(c.GetDimensions().height*0.05f, c.GetDimensions().height*0.1f, c.GetDimensions().height*0.85f, c.GetDimensions().height*0.85f));
            }
            
            if(iapItem.rightImage != null && iapItem.rightImage != "") {
                UIControl_TextureRegion img = (UIControl_TextureRegion)UIControlFactory.Instance().CreateControl("Store_RightImage");
                img.SetTextureName("specific/textures/store/iaps/"+ iapItem.rightImage);
                UISystem.AddControl(img);
                c.AddChild(img);
                // Right-aligned inside the button at its scaled size.
                img.SetDimensions(new Rect(c.GetDimensions().width-(img.GetDimensions().width*scale), 0, img.GetDimensions().width*scale, img.GetDimensions().height*scale));
            }

            UIControl_Text label = null;             
        
            if(iapItem.Title() != null) {
                label = (UIControl_Text)UIControlFactory.Instance().CreateControl("Store_TextTitle");
                label.SetName("Store_TextTitle_"+i);
                UISystem.AddControl(label);
                scroller.AddControl(label);
                label.SetDimensions(new Rect(Screen.width/2, c.GetDimensions().y+35*scale, 0, 0));
                label.useYFade = true;
                label.yFadeCutoff = (int)(topBox.GetDimensions().height-10);
                label.yFadeDist = 15;
                label.SetText(iapItem.Title());
                                
            }
            
            if(!String.IsNullOrEmpty(iapItem.Description())) {
                label = (UIControl_Text)UIControlFactory.Instance().CreateControl("Store_TextDescription");
                label.SetName("Store_TextDescription_"+i);
                UISystem.AddControl(label);
                scroller.AddControl(label);
                label.SetDimensions(new Rect(Screen.width/2, c.GetDimensions().y+c.GetDimensions().height*0.5f+9, 0, 0));
                label.useYFade = true;
                label.yFadeCutoff = (int)(topBox.GetDimensions().height-10);
                label.yFadeDist = 15;
                // Each ", " in the description starts a new line.
                var s = iapItem.Description().Replace(", ", "\n");
                
                // In the free build, every item except the unlock and fblike ones gets an extra
                // first line.
                if(Build.IsFreeVersion() && iapItem.itemId != null && iapItem.itemId.IndexOf("unlockfullgame") == -1 && iapItem.itemId.IndexOf("fblike") == -1) {
                	s = ("Unlock full game\n"+s);	
                }
                
                label.SetText(s);
            }
            
            // The price is hidden for owned items.
            if(!alreadyOwned && iapItem.Price() != null) {
                label = (UIControl_Text)UIControlFactory.Instance().CreateControl("Store_TextPrice");
                label.SetName("Store_TextPrice_"+i);
                UISystem.AddControl(label);
                scroller.AddControl(label);
                label.SetDimensions(new Rect(Screen.width/2+c.GetDimensions().width*0.345f, c.GetDimensions().y+c.GetDimensions().height-40*scale, 0, 0));
                label.useYFade = true;
                label.yFadeCutoff = (int)(topBox.GetDimensions().height-10);
                label.yFadeDist = 15;

                label.SetText(iapItem.Price());
            }
            
            if(alreadyOwned)
            {
                // The fblike button stays clickable even when owned, so it can still open the
                // page.
                if(iapItem.itemId != "fblike") {
                    c.SetEnabled(false);
                }

                UIControl_TextureRegion ownedIndicator = (UIControl_TextureRegion)UIControlFactory.Instance().CreateControl("Store_ImageOwned");
                ownedIndicator.SetName("Store_ImageOwned_"+i);
                UISystem.AddControl(ownedIndicator);
                scroller.AddControl(ownedIndicator);
                ownedIndicator.SetDimensions(new Rect(0, 0, ownedIndicator.GetDimensions().width*scale, ownedIndicator.GetDimensions().height*scale));
                // Pins the owned badge to the lower right of the button, at 95% of its half-width
                // and 94% of its height.
                ownedIndicator.SetDimensions(new Rect(Screen.width/2+c.GetDimensions().width/2*0.95f-ownedIndicator.GetDimensions().width, c.GetDimensions().y+c.GetDimensions().height*0.94f-ownedIndicator.GetDimensions().height, ownedIndicator.GetDimensions().width, ownedIndicator.GetDimensions().height));
            }
        }

        // An empty list, such as before store data arrives, shows the wait text. A later change in
        // the available count makes Update rebuild with the offers.
        if (m_AllItems.Length == 0) {
            UIControl_Text p = (UIControl_Text)UIControlFactory.Instance().CreateControl("Store_TextDescription");
            p.SetName("Store_WaitMessage");
            p.SetDimensions(new Rect(Screen.width/2, Screen.height/2,0,0));
            p.SetText(storeWaitMessage);
            UISystem.AddControl(p);
        }
    }
    
    public virtual void Awake()
    {
        // These snapshots are taken before the first build so that Update does not rebuild again
        // on its first frame.
        lastPurchasedItemCount = InAppPurchaseManager.Get().GetTotalNumberOfPurchasedItems();
        lastAvailableItemCount = InAppPurchaseManager.Get().GetAvailableItemCount();
    	UISystem.Initialise();
        RecreateUI();
        Analytics.LogEvent("visitedStore", "visitedStore", "visitedStore");
    }
    
    public virtual string ReplaceCommasByLineFeed(string s)
    {
        return s.Replace(", ", "\n");
    }
    
    public virtual bool ButtonClicked(string name)
    {
        UIControl_Button button = (UIControl_Button)UISystem.GetControlByName(name);
        
        if(button == null) {
            return false;
        }
        
        // Returns false when no control has this name, such as the restore button on Android.
        return button.ClickedOnce();
    }
    
    public virtual void Update_PurchaseButtons()
    {
        for(int i = 0; i < m_AllItems.Length; i++) {
            UIControl_Button panel = (UIControl_Button)UISystem.GetControlByName("BuyOption_"+i);
            
            var iapInfo = m_AllItems[i];
            
            if(iapInfo == null) {
                continue;
            }
            
            if(panel == null) {
                continue;
            }
            
            // Most items go to the purchase manager. The fblike item instead opens the configured
            // page. Only the first time, it also delivers the item, records the preference and
            // rebuilds so the item shows as owned.
            if(panel.ClickedOnce()) {
                if(iapInfo.itemId != "fblike") {
                    Analytics.LogEvent("purchase", "initiated", iapInfo.itemId);
                    InAppPurchaseManager.Get().RequestPurchase(iapInfo.itemId);
                } else {
                    Analytics.LogEvent("FBLike", "FBLike", "FBLike");
                    string url = Config.GetString("url_fblike");
                    Application.OpenURL(url);
                    
                    if(PlayerPrefs.GetInt("FBLikedUs", 0) == 0) {
                        GameInAppPurchases.DeliverItem(iapInfo);
                        PlayerPrefs.SetInt("FBLikedUs", 1);
                        RecreateUI();
                    }
                }
            }
        }
    }
    
    public virtual void AnimateWaitMessage(string message)
    {
        int numDots;
        string dots;
        
        int i;
        
        UIControl_Text DisplayScreenObject = (UIControl_Text)UISystem.GetControlByName("Store_WaitMessage");
        // Runs only while a control named Store_WaitMessage exists, so the timer advances only
        // while a wait text is on screen.
        if(DisplayScreenObject != null) {
            _waitTimer += Time.deltaTime;
            if(_waitTimer > 20) {
                DisplayScreenObject.SetText("Yep, that's it. It looks like\n" + "you have no internet connection\n" + "or that the store is down. Could you\n" + "check this and come back later?\n");
            } else {
                // Cycles from zero to three dots once per second. At 6.3 s, 6 % 4 = 2 dots.
                numDots = (int)_waitTimer;
                dots = "";
                
                for (i = 0; i < numDots%4; i++)
                {
                    dots += ".";
                }
                DisplayScreenObject.SetText(message + dots);
            }
        }
    }
    
    public virtual void Update()
    {
        Middleware.Update(this);
        
        // While transactions are pending, the UI is rebuilt every frame. The timer is reset only
        // on the first such frame, while _shouldRecreateUI is still false.
        if(InAppPurchaseManager.Get().CountPendingTransactions() > 0) {
            RecreateUI();
            if(!_shouldRecreateUI) {
                _waitTimer = 0;
            }
            AnimateWaitMessage(transactionInProgressMessage);
            _shouldRecreateUI = true;
        } else {
            // On the first frame after the pending phase, one rebuild brings back the list.
            if(_shouldRecreateUI) {
                RecreateUI();
                _shouldRecreateUI = false;
            }
            
            // grant newly purchased items
            GameInAppPurchases.UpdateGrantItems();
            
            // Rebuilds once when a message appears and once when it goes, because RecreateUI
            // builds only the header while a message is up.
            if(!_showingThankYouMessage && GameInAppPurchases.IsShowingMessage()) {
                RecreateUI();
                _showingThankYouMessage = true;
            }
            
            if(_showingThankYouMessage && !GameInAppPurchases.IsShowingMessage()) {
                RecreateUI();
                _showingThankYouMessage = false;
            }
            
            AnimateWaitMessage(storeWaitMessage);
            
            // if stuff is bought when we're on the page,
            int purchasedCount = InAppPurchaseManager.Get().GetTotalNumberOfPurchasedItems();
            int availableCount = InAppPurchaseManager.Get().GetAvailableItemCount();
            // Returns after the rebuild, which skips button polling and UISystem.Update for this
            // frame.
            if(lastPurchasedItemCount != purchasedCount || lastAvailableItemCount != availableCount) {
                lastPurchasedItemCount = purchasedCount;
                lastAvailableItemCount = availableCount;
                RecreateUI();
                return;
            }
            
            Update_PurchaseButtons();
            
            // check for back
            if (Input.GetKeyDown(KeyCode.Escape) || ButtonClicked("Store_Back"))
            {
                Loader.DoLoad(Loader.SCENE_MAINMENU);
                return;
            }
            
            if(ButtonClicked("Store_Restore")) {
                Analytics.LogEvent("restorePurchases", "restorePurchases", "restorePurchases");
                InAppPurchaseManager.Get().RestorePurchases();
                return;
            }
        }
        
        // Reached only on frames that did not return early above.
        if(ScreenResChanged())
        	RecreateUI();
        
        UISystem.Update();
    }
    
    public virtual bool ScreenResChanged()
    {
    	// Updates the snapshot as a side effect, so each change reports true once.
    	if(_scx != Screen.width || _scy != Screen.height) {
    		_scx = Screen.width;
    		_scy = Screen.height;
    		return true;
    	}
    	
    	return false;
    }
    
    public virtual void OnDisable()
    {
		// Pairs with UISystem.Initialise in Awake.
		UISystem.Shutdown();    
    }
    
    public virtual void OnApplicationPause(bool pause)
    {
        if(pause)
            Middleware.OnPause();
        else
            Middleware.OnResume();
    }
}
