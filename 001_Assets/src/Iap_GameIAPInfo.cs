/*
 * Holds one store entry: fields filled from config, plus an optional store-supplied data record.
 * Price, Title and Description prefer the store's values when they are present and fall back to
 * the configured defaults otherwise.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GameIAPInfo {
    
    public string itemId;
    
    public int coins;
    
    public string leftImage;
    
    public string rightImage;
    
    public string special;
    
    public InAppPurchaseItemData data;
    
    public string defaultPrice;
    
    public string defaultTitle;
    
    public string defaultDescription;
    
    public bool nonConsumable;
    
    /// <summary>
    /// Strings start empty rather than null because GameInAppPurchases.DeliverItem calls
    /// special.IndexOf without a null check. data stays null until GetAvailableGameIAPs copies in
    /// the store's record.
    /// </summary>
    public GameIAPInfo() {
        itemId = string.Empty;
        leftImage = string.Empty;
        rightImage = string.Empty;
        special = string.Empty;
        defaultPrice = string.Empty;
        defaultTitle = string.Empty;
        defaultDescription = string.Empty;
    }
    
    /// <summary>
    /// The store price is used only when both currency and price are non-empty, and is formatted as
    /// currency, space, price. For example, currency "USD" and price "0.99" give "USD 0.99". A
    /// missing data record, or either part empty, returns defaultPrice.
    /// </summary>
    public virtual string Price() {
        if ((((! Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)) 
                    && ((data.price != null) 
                    && (data.price.Length > 0))) 
                    && ((data.currency != null) 
                    && (data.currency.Length > 0)))) {
            return (data.currency + (" " + data.price));
        }
        return defaultPrice;
    }
    
    public virtual string Title() {
        // The literal text "(null)" counts as missing here, just like a null or empty title.
        if (((! Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)) 
                    && ((data.title != null) 
                    && (data.title.Length > 0))) 
                    && (data.title != "(null)")) {
            return data.title;
        }
        return defaultTitle;
    }
    
    public virtual string Description() {
        if (((! Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)) 
                    && ((data.description != null) 
                    && (data.description.Length > 0))) 
                    && (data.description != "(null)")) {
            return data.description;
        }
        return defaultDescription;
    }
    
    public override string ToString() {
        return (("itemId=" + itemId + " coins=" + coins + " leftImage=" + leftImage + " rightImage=" + rightImage + " special=" + special + " data=(" + data + ")" + " defaultPrice=" + defaultPrice + " defaultTitle=" + defaultTitle + " defaultDescription=" + defaultDescription));
    }
    
    /// <summary>
    /// Returns the part of the id from the last dot onward, dot included, so "a.b.coins_100" gives
    /// ".coins_100". Returns null if itemId is empty or has no dot. GetAvailableGameIAPs looks for
    /// "coins_" or "unlock_" in this result.
    /// </summary>
    public virtual string GetItemIdPostfix() {
        if ((itemId != null && itemId.Length > 0)) {
            int dot = itemId.LastIndexOf(".");
            if ((dot != -1)) {
                return itemId.Substring(dot);
            }
        }
        return null;
    }
}
