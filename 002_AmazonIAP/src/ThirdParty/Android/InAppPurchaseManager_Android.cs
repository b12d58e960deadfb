/*
 * Implements the store-neutral purchase manager on top of the Amazon IAP service. InitWithItems
 * keeps the caller's item array, registers four response listeners, then requests user data,
 * product data and purchase updates, recording each request id in currentRequests. The
 * product-data handler rewrites each item's consumable flag and price in place in that shared
 * array. A successful purchase response stores its receipt, and UpdatePurchasedItems turns it into
 * a per-item count in PersistentData, which GetPurchasedQuantity reads back. Resume asks for
 * purchase updates again, while Update, Pause, Shutdown and RestorePurchases do nothing.
 */
using UnityEngine;

// This implementation is not fully developed due to the process that Amazon follows with the
// consumable items.

public class InAppPurchaseManager_AndroidAmazon : InAppPurchaseManager
{    
	/// <summary>
	/// Counts are stored under this prefix plus the item id, for example
	/// "priralinAndroidIapDB__gem_pack" for item "gem_pack".
	/// </summary>
	const string iapKeyPrefix = "priralinAndroidIapDB__";
	const float cooldownTimer = 1f;
	com.amazon.device.iap.cpt.IAmazonIapV2 iapService;
	/// <summary>
	/// Holds the latest successful receipt until UpdatePurchasedItems records it and clears it to
	/// null.
	/// </summary>
	com.amazon.device.iap.cpt.PurchaseReceipt pendingReceipts = new com.amazon.device.iap.cpt.PurchaseReceipt();
    /// <summary>
    /// Ids of issued requests. Purchase-updates responses remove their own id.
    /// </summary>
    System.Collections.Generic.List<string> currentRequests = new System.Collections.Generic.List<string>();

	/// <summary>
	/// The caller's array itself, not a copy. GetProductDataEventHandler edits its elements, so the
	/// caller sees new prices and consumable flags.
	/// </summary>
	InAppPurchaseItemData[] productList;
    
	public InAppPurchaseManager_AndroidAmazon()
	{    
	}
		
	/// <summary>
	/// Always 0, so the base IsBusy always returns false for this store.
	/// </summary>
	public override int CountPendingTransactions() 
	{
		return 0;
	}

	public override void Update() 
	{			
	}
			
	/// <summary>
	/// Matches the receipt Sku against productList, so InitWithItems must have set the list. A
	/// non-consumable is set to 1 and a consumable gains 1, for example stored 2 becomes 3. Only
	/// the first item whose count changes is written, and then the loop stops.
	/// </summary>
	void UpdatePurchasedItems()
	{        
		if(pendingReceipts != null)
		{
			for (int i = 0; i < productList.Length; ++i)
			{
				int storedCount = PersistentData.GetInt(iapKeyPrefix + productList[i].itemId, 0);
			
				int count = storedCount;
				
				if (pendingReceipts.Sku == productList[i].itemId)
				{  
					if (!productList[i].consumable)
						count = 1;
					else
					{
						int val = 1;
						if(val != 0)
							Middleware.Log("Got consumable for item " + productList[i].itemId + ", " + val);
						count = storedCount + val;
					}
				}
		
				// Only a changed count is written and clears the receipt. An owned non-consumable
				// (already 1) leaves pendingReceipts set.
				if (storedCount != count)
				{
					Middleware.Log(productList[i].itemId + " Updated item from: " + storedCount + " to " + count);
					PersistentData.SetInt(iapKeyPrefix + productList[i].itemId, count);
					pendingReceipts = null;
					break;
				}
			}		
		}
	}
	
	public override void InitWithItems(InAppPurchaseItemData[] itemList)
	{		
		// A null list skips all setup, so iapService stays null and RequestPurchase returns false.
		if(itemList != null)
		{
			// store a reference to the locale item list
			productList = itemList;
		
			// An empty array is logged but setup continues with no SKUs.
			if(productList == null || productList.Length == 0)
			{
				Debug.LogError("Initialised item list is invalid!");
			}
			// init Amazon iap service
			iapService = com.amazon.device.iap.cpt.AmazonIapV2Impl.Instance;
			if (iapService == null)
			{
				Debug.LogError("Unable to get amazon iap service");
				return;
			}
            // Listeners are added before any request, so every response has a handler to reach.
            iapService.AddGetUserDataResponseListener(this.GetUserDataEventHandler);
            iapService.AddGetProductDataResponseListener(this.GetProductDataEventHandler);
            iapService.AddPurchaseResponseListener(this.PurchaseResponseHandler);
            iapService.AddGetPurchaseUpdatesResponseListener(this.PurchaseUpdatesResponseHandler);
            string RequestId = iapService.GetUserData().RequestId;
            currentRequests.Add(RequestId);
			
			com.amazon.device.iap.cpt.SkusInput skus = new com.amazon.device.iap.cpt.SkusInput();
			System.Collections.Generic.List<string> lst = new System.Collections.Generic.List<string>();
			for (int i = 0; i < productList.Length; i++)
			{
				lst.Add(productList[i].itemId);
			}
			skus.Skus = lst;
			RequestId = iapService.GetProductData(skus).RequestId;
			currentRequests.Add(RequestId);
            RequestPurchaseUpdates(false);
		}
	}
	
	public override int GetAvailableItemCount()
	{
		return productList != null ? productList.Length : 0;
	}

	public override InAppPurchaseItemData GetAvailableItemData(int n)
	{	
		Debug.Log ("InAppPurchaseManager_Amazon.GetAvailableItemData(" + n + ")");

		if(n < 0 || productList == null || n >= productList.Length)
			return null;
	
		InAppPurchaseItemData data = new InAppPurchaseItemData();

		// Returns the array element itself, so changes made by the caller alter productList.
		data = productList[n];
		
		return data;
	}

	public override bool RequestPurchase(string productId)
	{
        if(iapService == null)
		{
            Debug.LogError("RequestPurchase - iapService is null. Was InitWithItems called?");
			return false;
		}
        com.amazon.device.iap.cpt.SkuInput skuinput = new com.amazon.device.iap.cpt.SkuInput();
		skuinput.Sku = productId;
        // The outcome arrives later through PurchaseResponseHandler. True only means the request
        // was sent.
        iapService.Purchase(skuinput);
        return true;
	}

	public override void RestorePurchases()
	{		
	}
	
	public override int GetPurchasedQuantity(string itemId)
	{
		// Returns 0 for an item with no stored count.
		return PersistentData.GetInt(iapKeyPrefix + itemId, 0);
	}

    public override int GetTotalNumberOfPurchasedItems()
    {
        if (productList == null || productList.Length == 0)
            return 0;

        int count = 0;
        for (int i = 0; i < productList.Length; ++i)
        {
            count += GetPurchasedQuantity(productList[i].itemId);
        }

        return count;
    }

    //#################################
    //Amazon Handler code stars here
    //#################################
	private void GetUserDataEventHandler(com.amazon.device.iap.cpt.GetUserDataResponse args)
	{
        // Only validates the response; nothing from it is kept.
        if (args == null || args.AmazonUserData == null || args.AmazonUserData.Marketplace == null)
		{
            Debug.LogError("Invalid args!");
			return;
		}
	}

	private void GetProductDataEventHandler(com.amazon.device.iap.cpt.GetProductDataResponse args)
	{
		Debug.Log ("InAppPurchaseManager_Amazon.GetProductDataEventHandler(" + args + ")");
        if (args == null)
		{
            Debug.LogError("args is null!");
			return;
		}
		

		System.Collections.Generic.Dictionary<string, com.amazon.device.iap.cpt.ProductData> productDataMap = args.ProductDataMap;
		
		// Iterates the list stored by InitWithItems, which is assigned before this listener is
		// registered.
		for (int i = 0; i < productList.Length; i++)
		{
			string sku = productList[i].itemId;
			if(sku != null && productDataMap.ContainsKey(sku))
			{
				productList[i].consumable = productDataMap[sku].ProductType == "CONSUMABLE" ? true : false;
 
				// Keeps digits, comma and period. Trace with "$1.99": '$' fails at j=0 and Replace
				// removes it, giving "1.99". Then j-- makes the next pass re-check index 0, which
				// now holds '1'.
				string validNumbers = "0123456789,.";
				string val = productDataMap[sku].Price;

				for(int j=0; j < val.Length; j++)
				{
					if(validNumbers.IndexOf(val[j]) == -1)
					{
						val = val.Replace(val[j] + string.Empty, string.Empty);
						j--;
					}
				}
				productList[i].price = val;
			}
		}
	}
	
	public void PurchaseResponseHandler(com.amazon.device.iap.cpt.PurchaseResponse args)
	{
        Debug.Log("InAppPurchaseManager_Amazon.PurchaseResponseHandler("+ args + ")");
        if (args == null)
		{
            Debug.LogError("args is null!");
            return;
        }
        
        // Any status other than "SUCCESSFUL" drops the response without touching stored counts.
        if(args.Status != "SUCCESSFUL")
        {
            Debug.LogWarning("Purchase wasn't successful.");
            return;
        }
        
        com.amazon.device.iap.cpt.PurchaseReceipt receipt = args.PurchaseReceipt;
		// With a null receipt, the previous pendingReceipts is kept and UpdatePurchasedItems still
		// runs on it.
		if(receipt != null)
        {
			pendingReceipts = receipt;
        }

        UpdatePurchasedItems();
    }

    private void RequestPurchaseUpdates(bool reset)
	{
        Debug.Log("InAppPurchaseManager_Amazon.RequestPurchaseUpdates(" + reset + ")");
        if (iapService==null)
		{
            Debug.LogError("RequestPurchaseUpdates - iapService is null. Was InitWithItems called?");
			return;
		}
        com.amazon.device.iap.cpt.ResetInput resetinput = new com.amazon.device.iap.cpt.ResetInput();
        resetinput.Reset = reset;
		com.amazon.device.iap.cpt.RequestOutput response = iapService.GetPurchaseUpdates(resetinput);
		currentRequests.Add(response.RequestId);
	}	
	
	private void PurchaseUpdatesResponseHandler(com.amazon.device.iap.cpt.GetPurchaseUpdatesResponse args)
	{
		Debug.Log ("InAppPurchaseManager_Amazon.PurchaseUpdatesResponseHandler(" + args + ")");

        if (args == null)
		{
            Debug.LogError("args is null!");
            return;
        }

        // List.Remove drops only the first match, so the loop repeats until no copy of this id
        // remains.
        while (args.RequestId!=null && currentRequests.Contains(args.RequestId))
        {
            currentRequests.Remove(args.RequestId);
        }
	}

	/// <summary>
	/// Asks for purchase updates with reset false each time the app returns to the foreground.
	/// </summary>
	public override void Resume ()
    {
         RequestPurchaseUpdates(false);          
	}

	public override void Shutdown ()
	{
	}

	public override void Pause ()
	{
	}
	
	public override string GetStoredReceiptBase64EncodedData(int receiptIndex)
	{
		return null;
	}
	
	public override string GetStoredReceiptItemId(int receiptIndex)
	{
		return null;
	}
	
	public override int CountStoredReceipts()
	{
		return 0;
	}
}
