/*
 * Reads purchase options from config into a static list, registers them with InAppPurchaseManager,
 * filters them for the store screen, and grants purchases. To grant, it compares the manager's
 * purchased counts with delivered counts saved in PlayerPrefs. Init must run first, because every
 * lookup searches the registeredItems list it fills. UpdateGrantItems lowers its timer by
 * Time.deltaTime, so it is polled once per frame. It calls CheckGrantIAPs, which fills
 * deliveredItemTitles, then shows the thank-you control and fades it out over about four seconds.
 * All of this state is static and shared.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GameInAppPurchases {
    
    /** non-serialized field */
    [System.NonSerialized()]
    private static bool initialised;
    
    /** non-serialized field */
    [System.NonSerialized()]
    private static Array registeredItems = new Array();
    
    /** non-serialized field */
    [System.NonSerialized()]
    private static Array deliveredItemTitles = new Array();
    
    /** non-serialized field */
    [System.NonSerialized()]
    private static float _messageTimer;
    
    private static string Trim(string s) {
        return s.Trim();
    }
    
    public static void Init() {
        if (initialised) {
            Debug.LogWarning("GameInAppPurchases already initialised!");
        }
        // Keys iap_option_0, iap_option_1 and so on are read in order until one is null or empty,
        // so a gap in the numbering ends the scan.
        for (int n = 0; ((Config.GetString(("iap_option_" + n)) != null) 
                    && (Config.GetString(("iap_option_" + n)) != string.Empty)); n++) {
            string config = Config.GetString(("iap_option_" + n));
            // The fields are separated by semicolons in this order: coins, left image, right
            // image, special, item id suffix, non-consumable flag, default title, default price,
            // default description.
            Array components = ((Array)(config.Split(new char[] {
                        ";"[0]})));
            // A line with fewer than nine fields is logged and skipped; any fields after the ninth
            // are read only by the check below.
            if ((components.length < 9)) {
                Debug.LogError(("Parsing config file" + config));
                continue;
            }
            bool _isAndroid = true;
            GameIAPInfo info = new GameIAPInfo();
            string s = Trim(((string)(components[0])));
            info.coins = UnityBuiltins.parseInt(s);
            info.leftImage = Trim(((string)(components[1])));
            info.rightImage = Trim(((string)(components[2])));
            info.special = Trim(((string)(components[3])));
            // The stored id is the configured prefix plus the suffix. It must exactly match the
            // store's id, or GetInfoByItemId will not find the item later.
            info.itemId = ((Config.GetString((_isAndroid ? "iap_itemid_prefix_android" : "iap_itemid_prefix")) + Trim(((string)(components[4])))));
            // Only "yes", in any letter case, makes the item non-consumable; every other value
            // makes it consumable.
            info.nonConsumable = ((Trim(((string)(components[5]))).ToLower() == "yes"));
            info.defaultTitle = Trim(((string)(components[6])));
            info.defaultPrice = Trim(((string)(components[7])));
            info.defaultDescription = Trim(((string)(components[8])));
            if (((! Game.IsMelnotra()) 
                        && ((! _isAndroid) 
                        && ((components.length > 9) 
                        && (Trim(((string)(components[9]))) == "1"))))) {
                Debug.Log(("Skipping: " + info.itemId));
                continue;
            }
            Debug.Log(("Adding " + info.itemId));
            registeredItems.Add(info);
        }
        // Descriptors are built in registration order. The last argument is the consumable flag,
        // the inverse of nonConsumable. Title, Description and Price normally give the configured
        // defaults here because data is not yet set.
        InAppPurchaseItemData[] options = new InAppPurchaseItemData[registeredItems.length];
        int i = 0;
        while ((i < registeredItems.length)) {
            GameIAPInfo info = ((GameIAPInfo)(registeredItems[i]));
            options[i] = new InAppPurchaseItemData(info.itemId, info.Title(), info.Description(), info.Price(), string.Empty, (! info.nonConsumable));
            i++;
        }
        // On Android, one more descriptor is appended after the configured items: a full-game id
        // with empty texts and the consumable flag false. Which id is used depends on the app
        // store and the game variant.
        if ((Application.platform == RuntimePlatform.Android)) {
            InAppPurchaseItemData[] siticoneOptions = new InAppPurchaseItemData[options.Length + 1];
            i = 0;
            while ((i < options.Length)) {
                siticoneOptions[i] = options[i];
                i++;
            }
            string fullGameId = "com.renroza.unlockfullgame";
            if ((Middleware.GetAppStore() == AppStore.ANDROID_SLICONE)) {
                if (Game.IsMVB()) {
                    fullGameId = "com.renroza.mvbfullgame";
                }
                else {
                    fullGameId = "com.renroza.mvgfullgame";
                }
            }
            Debug.Log(("Adding backwards compatibily: " + fullGameId));
            siticoneOptions[(siticoneOptions.Length - 1)] = new InAppPurchaseItemData(fullGameId, string.Empty, string.Empty, string.Empty, string.Empty, false);
            options = siticoneOptions;
        }
        // Without a manager the items are still registered locally and initialised is still set,
        // but nothing is sent to the store.
        if ((! Boo.Lang.Runtime.RuntimeServices.EqualityOperator(InAppPurchaseManager.Get(), null))) {
            InAppPurchaseManager.Get().InitWithItems(options);
        }
        initialised = true;
    }
    
    /// <summary>
    /// Linear search by exact id; the first match in registration order wins, and null is returned
    /// if none matches.
    /// </summary>
    public static GameIAPInfo GetInfoByItemId(string itemId) {
        int n = 0;
        while ((n < registeredItems.length)) {
            GameIAPInfo info = ((GameIAPInfo)(registeredItems[n]));
            if ((info.itemId == itemId)) {
                return info;
            }
            n++;
        }
        return null;
    }
    
    /// <summary>
    /// Substring search rather than exact match, so a short fragment can match several ids and the
    /// first registered one is returned. s must be a non-null string.
    /// </summary>
    public static GameIAPInfo FindIapContaining(object s) {
        int n = 0;
        while ((n < registeredItems.length)) {
            GameIAPInfo options = ((GameIAPInfo)(registeredItems[n]));
            if (options.itemId.Contains(((string)(s)))) {
                return options;
            }
            n++;
        }
        return null;
    }
    
    /// <summary>
    /// Returns null without a manager. Otherwise it walks the store's available items and links
    /// each one back to its registered info by exact id. It stores the store record on that info,
    /// so its Price, Title and Description then use store values. Free builds drop items whose
    /// postfix contains "coins_", and paid builds drop those containing "unlock_". For example, a
    /// postfix of ".coins_500" is hidden in the free version.
    /// </summary>
    public static GameIAPInfo[] GetAvailableGameIAPs() {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(InAppPurchaseManager.Get(), null)) {
            return null;
        }
        Array available = new Array();
        int availableItemCount = InAppPurchaseManager.Get().GetAvailableItemCount();
        bool _isFreeVersion = Build.IsFreeVersion();
        int i = 0;
        for (; (i < availableItemCount); i++) {
            InAppPurchaseItemData data = InAppPurchaseManager.Get().GetAvailableItemData(i);
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)) {
                Debug.LogError("data = null?");
                continue;
            }
            GameIAPInfo info = GetInfoByItemId(data.itemId);
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(info, null)) {
                Debug.LogError(("Didn't find GameIAPInfo for " + data.itemId));
                continue;
            }
            info.data = data;
            if (((_isFreeVersion 
                        && ((info.GetItemIdPostfix() != null) 
                        && (info.GetItemIdPostfix().IndexOf("coins_") != -1))) 
                        || ((! _isFreeVersion) 
                        && ((info.GetItemIdPostfix() != null) 
                        && (info.GetItemIdPostfix().IndexOf("unlock_") != -1))))) {
                continue;
            }
            available.Add(info);
        }
        // The gift entry is appended last, and only if at least one store item survived, so an
        // empty store gives an empty array. The gift is worth 100 coins. Its id is not in
        // registeredItems, so GetInfoByItemId cannot find it.
        if (((! Boo.Lang.Runtime.RuntimeServices.EqualityOperator(available, null)) 
                    && (available.Count > 0))) {
            GameIAPInfo _freeGift = new GameIAPInfo();
            _freeGift.coins = 100;
            _freeGift.defaultPrice = "Free";
            _freeGift.defaultTitle = (Game.IsMelnotra() ? "Follow me on Instagram" : "Like Us On Facebook");
            _freeGift.defaultDescription = "100 total coins!";
            _freeGift.itemId = "fblike";
            _freeGift.leftImage = "st_graphic_facebook";
            available.Add(_freeGift);
        }
        GameIAPInfo[] ret = new GameIAPInfo[available.length];
        i = 0;
        while ((i < available.length)) {
            ret[i] = ((GameIAPInfo)(available[i]));
            i++;
        }
        return ret;
    }
    
    /// <summary>
    /// Coins are added only when positive. The special flags are matched as substrings, so one
    /// special value can carry both "2xlvlup" and "2xcurr". Each flag is written to PlayerPrefs as
    /// 1, and this method never clears them.
    /// </summary>
    public static void DeliverItem(GameIAPInfo info) {
        Debug.Log(("Delivered item: " + info.itemId));
        if (info.coins > 0) {
            PlayerAttributes.ChangeMoneyByDelta(info.coins, false);
        }
        if ((info.special.IndexOf("2xlvlup") != -1)) {
            PlayerPrefs.SetInt("2xlvlup", 1);
        }
        if ((info.special.IndexOf("2xcurr") != -1)) {
            PlayerPrefs.SetInt("2xcurr", 1);
        }
    }
    
    public static bool CheckGrantIAPs() {
        // This key holds the manager's total purchase count from the last grant. Only when the
        // current total is higher does the per-item scan run.
        string saveKey = "numberofgrantediaps";
        if ((! PlayerPrefs.HasKey(saveKey))) {
            PlayerPrefs.SetInt(saveKey, 0);
        }
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(InAppPurchaseManager.Get(), null)) {
            return false;
        }
        int purchasedItemCount = InAppPurchaseManager.Get().GetTotalNumberOfPurchasedItems();
        if ((PlayerPrefs.GetInt(saveKey) < purchasedItemCount)) {
            deliveredItemTitles = new Array();
            int n = 0;
            while ((n < registeredItems.length)) {
                GameIAPInfo info = ((GameIAPInfo)(registeredItems[n]));
                // This per-item key stores how many units of the item have already been delivered.
                string delivKey = ("deliveredqtty_" + info.itemId);
                int purchasedQuantity = InAppPurchaseManager.Get().GetPurchasedQuantity(info.itemId);
                int deliveredQuantity = PlayerPrefs.GetInt(delivKey);
                if ((deliveredQuantity < purchasedQuantity)) {
                    // A non-consumable is granted only when nothing was delivered before. A
                    // consumable is granted once per missing unit: purchased 3 and delivered 1
                    // gives two DeliverItem calls. In every case the title is listed and the
                    // delivered count is raised to the purchased count.
                    if ((info.nonConsumable && (deliveredQuantity == 0))) {
                        DeliverItem(info);
                    }
                    else {
                        if (info.nonConsumable) {
                            Debug.Log(("Already delivered non-consumable item: " + info.itemId));
                        }
                        else {
                            int x = 0;
                            for (; (x < (purchasedQuantity - deliveredQuantity)); x++) {
                                DeliverItem(info);
                            }
                        }
                    }
                    deliveredItemTitles.Add(info.Title());
                    PlayerPrefs.SetInt(delivKey, purchasedQuantity);
                }
                n++;
            }
            // Saving the new total makes the next call return false until another purchase
            // arrives. It returns true whenever the total grew, even if no item needed delivering.
            PlayerPrefs.SetInt(saveKey, purchasedItemCount);
            return true;
        }
        return false;
    }
    
    public static bool IsShowingMessage() {
        return (_messageTimer > 0);
    }
    
    public static bool UpdateGrantItems() {
        if (CheckGrantIAPs()) {
            // Any new grant restarts the four-second message, including while a message is already
            // showing.
            _messageTimer = 4F;
        }
        if ((_messageTimer > 0)) {
            // The control is looked up by name, so it is created and its text set only on the
            // first frame of a showing; later frames reuse it unchanged.
            UIControl_TextWithBackground thankText = ((UIControl_TextWithBackground)(UISystem.GetControlByName("Store_TextThanks")));
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thankText, null)) {
                thankText = ((UIControl_TextWithBackground)(UIControlFactory.Instance().CreateControl("Store_TextThanks")));
                UISystem.AddControl(thankText);
                thankText.SetDimensions(new Rect((Screen.width / 2), (Screen.height / 2), 0, 0));
                // The message text depends on how many titles were delivered: a generic line for
                // zero, the title itself for one, and a list for several.
                if ((deliveredItemTitles.length == 0)) {
                    thankText.SetText("Your item has been delivered\n\nThank you for your purchase!");
                }
                else {
                    if ((deliveredItemTitles.length == 1)) {
                        thankText.SetText((("Thanks for your purchase of\n" + (deliveredItemTitles[0] as string)) + "\nIt has now been delivered!"));
                    }
                    else {
                        string s = "Your items:\n";
                        int i = 0;
                        while ((i < deliveredItemTitles.length)) {
                            s = (s + ("\n" + (deliveredItemTitles[i] as string)));
                            i++;
                        }
                        s = (s + "\nhave been delivered!\n\nThanks for your purchases!");
                        thankText.SetText(s);
                    }
                }
            }
            _messageTimer = (_messageTimer - Time.deltaTime);
            // During the last second, the alpha equals the time left, so 0.5 seconds remaining
            // gives alpha 0.5.
            if (((_messageTimer < 1F) 
                        && (! Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thankText, null)))) {
                thankText.SetAlpha(_messageTimer);
            }
            // When the timer runs out, an analytics event is logged and the control is removed.
            // The next grant therefore creates a fresh control with new text.
            if ((_messageTimer <= 0)) {
                Debug.Log("Ended IAP purchase process");
                {
                    Analytics.LogEvent("madePurchase", "madePurchase", "madePurchase");
                }
                UISystem.RemoveControl(thankText);
            }
            return true;
        }
        return false;
    }
}
