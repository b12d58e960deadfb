using UnityEngine;

/// <summary>
/// Plain data record for one store item. Price and currency are kept as the strings the store
/// reports, not as numbers.
/// </summary>
public class InAppPurchaseItemData
{
    public InAppPurchaseItemData()
    {
    }

    /// <summary>
    /// Copies every field, so later changes to one object do not show in the other.
    /// </summary>
    public InAppPurchaseItemData(InAppPurchaseItemData other)
    {
        this.itemId = other.itemId;
        this.title = other.title;
        this.description = other.description;
        this.price = other.price;
        this.currency = other.currency;
        this.consumable = other.consumable;
    }

    public InAppPurchaseItemData(string itemId, string title, string description, string price, string currency, bool consumable)
    {
        this.itemId = itemId;
        this.title = title;
        this.description = description;
        this.price = price;
        this.currency = currency;
        this.consumable = consumable;
    }

    public override string ToString ()
    {
        string output =
            "itemId=" + itemId +
            " title=" + title +
            " description=" + description +
            " price=" + price +
            " currency=" + currency +
            " consumable=" + (consumable ? "yes" : "no");

        return output;
    }

    public string itemId;
    public string title;
    public string description;
    public string price;
    public string currency;
    public bool consumable;
}

public abstract class InAppPurchaseManager
{
	// singleton
	public static InAppPurchaseManager Get()
	{
		// The implementation is chosen once, on the first call. Later calls return the same
		// object, so the platform and app-store checks are never made again.
		if(s_InAppPurchase == null)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Middleware.GetAppStore() == AppStore.Amazon)
				{
					s_InAppPurchase = new InAppPurchaseManager_AndroidAmazon();
					Middleware.Log("Android Amazon In-App Purchase instantiated");
				}
				else
				{
					s_InAppPurchase = new InAppPurchaseManager_AndroidGoogle();
					Middleware.Log("Android Google In-App Purchase instantiated");
				}
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				s_InAppPurchase = new InAppPurchaseManager_iOS();
				Middleware.Log("iOS In-App Purchase instantiated");
			}
			else
			{
                // Every platform other than Android and iPhone, including the editor, gets the
                // UnityPlayer implementation.
                s_InAppPurchase = new InAppPurchaseManager_UnityPlayer();
				Middleware.Log("Unity player (Placeholder) In-App Purchase instantiated");
			}
		}
		return s_InAppPurchase;
	}
	
	protected InAppPurchaseManager()
	{
	}
	
    // initialises this instance of the class to be used with the items found in this itemIdList
    public abstract void InitWithItems(InAppPurchaseItemData[] itemIdList);

    // returns the number providers
    public abstract int GetAvailableItemCount();

    // returns the item data of the provider nth
    public abstract InAppPurchaseItemData GetAvailableItemData(int n);

    // used for internal platforms
    public virtual void SetPublicKey(string key) {}

	// if the purchase request process is active returns true
	public virtual bool IsBusy() { return CountPendingTransactions() > 0;}

    /// <summary>
    /// Linear search that returns the first item whose id matches exactly (case-sensitive). Returns
    /// null when nothing matches.
    /// </summary>
    public InAppPurchaseItemData GetAvailableItemData(string id)
    {
        for (int i = 0; i < GetAvailableItemCount(); ++i)
        {
            InAppPurchaseItemData data = GetAvailableItemData(i);

            if (data.itemId == id)
                return data;
        }

        return null;
    }

	// Local successful item purchase
	public abstract bool RequestPurchase(string itemId);

	// Restores all locally cached items. In apple store requests user authentication. Use with caution!!! It can request the user password and/or change current user account.
	// In google store or playphone store this bridges into an strict cache restore. There's no password request involved. 
	public abstract void RestorePurchases();

	// iOS purchase receipts only!
	// see https://developer.apple.com/library/ios/#releasenotes/General/ValidateAppStoreReceipt/Chapters/ReceiptFields.html
	public virtual int CountStoredReceipts()
	{
		// Platforms without receipts report zero. Callers must not expect the index-based getters
		// below to return data there.
		return 0;
	}

	// iOS purchase receipts only!
	// Returns the receipt data in Base 64
	public virtual string GetStoredReceiptBase64EncodedData(int receiptIndex)
	{
		return null;
	}

	// iOS purchase receipts only!
	// Returns the items id related to the receipt
	public virtual string GetStoredReceiptItemId(int receiptIndex)
	{
		return null;
	}
	
	// this functions returns the quantity of licenses bought of this item (notice it's different to the amount of times it has been
	// purchased since consumable items can be bought many times)
	public abstract int GetPurchasedQuantity(string itemId);

    /// <summary>
    /// Sum of GetPurchasedQuantity over the available items.
    /// </summary>
    public abstract int GetTotalNumberOfPurchasedItems();
	
	// this function is supposed to be called every frame by the main loop of the application in order to process events and new data
	public abstract void Update();

	// this function is to be called at the destruction of this object, it should release the resources used
	public abstract void Shutdown();

	// This function is to be called when the app stop being on the foreground this function should push all cached transations to the local machine.
	// Depending on the platform, may cause a dispatch of transaction events but it can only be guaranteed to happen at resume
	public abstract void Pause();

	// This function is to be called when the app returns from the background. It will force a set of dispatching events for all transaction pending
	// or completed while the app was being in background
	public abstract void Resume();

	// Android: returns the number of pending transactions
	// IPhone: returns the number of pending tansactions
	public abstract int CountPendingTransactions();
	
	/// <summary>
	/// Set only by Get() and never cleared here, so Shutdown does not make Get() build a new
	/// instance.
	/// </summary>
	static InAppPurchaseManager s_InAppPurchase = null;
}
