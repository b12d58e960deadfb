/*
 * Wraps a Java billing plugin object created from the current Unity activity, exposed as static
 * calls. Init must run first and creates the plugin; Shutdown releases it so Init can run again.
 * After a purchase or consume request, Update sends a few spaced inventory refreshes. IsReady
 * stays false until those refreshes are done, so purchase, consume and catalogue requests are
 * refused in the meantime. On platforms other than Android most entry points return at once.
 */
using UnityEngine;

public static class InAppPurchaseManager2
{
    private static AndroidJavaObject inAppPlugin = null;
    /// <summary>
    /// Refreshes still owed. Any nonzero value makes IsReady false, so starting at 3 also blocks
    /// requests until three refreshes have run after Init.
    /// </summary>
    private static int needsInventoryUpdate = 3;
    /// <summary>
    /// Starts above the 0.15 s threshold so the first owed refresh is sent on the first Update
    /// where the plugin reports ready, without waiting.
    /// </summary>
    private static float inventoryUpdateTimer = 1f;

	public static bool Init(string publicKey)
	{
		// Off Android there is no plugin, and Init reports success so callers carry on.
		if(Application.platform != RuntimePlatform.Android)
			return true;

        // A second Init is refused; Shutdown nulls the plugin, which allows Init again.
        if (inAppPlugin != null)
		{
            Debug.LogError("AndroidInAppPuchaseManager2 Already initialised.");
			return false;
		}
		
		if (publicKey == null || publicKey.Length == 0)
        {
            Debug.LogError("Invalid android public key.");
			return false;
        }

		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        
		
		string className = "com.priralin.androidBillingV3.Plugin";
        inAppPlugin = new AndroidJavaObject(className, activity);
        
        if (inAppPlugin != null)
        {
			inAppPlugin.Call("Init", publicKey);
			return true;
        }
        else
        {
            Debug.LogError("Unable to create billing class!");
			return false;
        }
	}

    /// <summary>
    /// Logs an error every time it is false, so each guarded call that finds no plugin also reports
    /// it.
    /// </summary>
    private static bool isInitialised
    {
        get
        {
            if (inAppPlugin == null)
            {
                Debug.LogError("InAppPuchaseManager2 was not properly initialised.");
                return false;
            }
            
            return true;
        }
    }

    public static void Update()
    {
		if(Application.platform != RuntimePlatform.Android)
			return;
			
        // Inventory doesn't seem to update straight away so we do it a couple of times after puchase
        if (needsInventoryUpdate > 0)
        {
            inventoryUpdateTimer += Time.deltaTime;
            // Worked example: the timer starts at 1.0, so a refresh is sent at once and the timer
            // resets to 0. The next refresh follows once frame times add up to more than 0.15 s,
            // then the third after another 0.15 s.
            if (inventoryUpdateTimer > 0.15f)
            {
                // While the plugin is not ready nothing is counted down and the timer keeps
                // growing, so a refresh is retried on each later frame.
                if (inAppPlugin != null && inAppPlugin.Call<bool>("IsReady"))
                {
                    RequestInventoryUpdate();
                    --needsInventoryUpdate;
                    inventoryUpdateTimer = 0f;
                }
            }
        }
    }

	public static void Shutdown()
	{
		if(Application.platform != RuntimePlatform.Android)
			return;
			
        if (isInitialised)
        {
            inAppPlugin.Call("Shutdown");
            inAppPlugin = null;
        }
	}

	// Send a catalogue query to get details about some products	
	public static void StartCatalogQuery(string[] productIdList)
	{        
		if(Application.platform != RuntimePlatform.Android)
			return;
        
        // Also refuses while inventory refreshes are still owed, not only before Init.
        if (!IsReady())
        {
            Debug.LogError("StartCatalogQuery - manager is not ready.");
            return;
        }

        if (isInitialised && productIdList != null && productIdList.Length > 0)
        {
            // Joins the ids with ';'. For example {"a","b","c"} becomes "a;b;c". A null or empty
            // list sends nothing.
            string ids = null;
            for (int i = 0; i < productIdList.Length; ++i)
            {
                if (ids == null)
                    ids = productIdList[i];
                else
                    ids = ids + ";" + productIdList[i];
            }
            inAppPlugin.Call("StartCatalogQuery", ids);
        }
	}
	
	// Get the description for the given product id.  Only guaranteed to be valid after CatalogQuery results received (on the event handler)
	public static string GetProductDescription(string productId)
	{
	    if (isInitialised && productId != null && productId.Length > 0)
        {
            return inAppPlugin.Call<string>("GetProductDescription", productId);
        }
        return null;
	}
	// Get the localised price for the given product id.  Only guaranteed to be valid after CatalogQuery results received (on the event handler)
	public static string GetProductPrice(string productId)
	{
	    if (isInitialised && productId != null && productId.Length > 0)
        {
            return inAppPlugin.Call<string>("GetProductPrice", productId);
        }
        return null;
	}
	
	// developerPayload will be stored with the purchase receipt
	public static bool RequestPurchase(string itemId, string developerPayload)
	{
        if (!IsReady())
        {
            Debug.LogError("RequestPurchase - manager is not ready.");
            return false;
        }

        if (!isInitialised)
        {
            Debug.LogError("Not initialised");
            return false;
        }
        
        if (itemId == null || itemId.Length == 0)
        {
            Debug.LogError("Invalid itemId");
            return false;
        }
        
        // A null payload becomes an empty string, so the plugin always receives two strings.
        if (developerPayload == null)
        {
            developerPayload = string.Empty;
        }
		
		if (inAppPlugin != null)
        {
			// The string array is passed as the argument list, so the plugin method receives
			// itemId and payload as two parameters.
			string[] arguments = { itemId, developerPayload };
            inAppPlugin.Call("RequestPurchase", arguments);
            
            // Restarts the refresh countdown, so IsReady stays false, and further purchases and
            // consumes are refused, until three more refreshes have run.
            needsInventoryUpdate = 3;
            inventoryUpdateTimer = 1f;
        }
        
        return true;
	}

    public static void RequestInventoryUpdate()
    {
		if (isInitialised)
			inAppPlugin.Call("RequestInventoryUpdate");
    }

    // returns the purchase data of the given item
    public static string GetPurchaseData(string itemId)
    {
        if (isInitialised && itemId != null && itemId.Length > 0)
        {
            return inAppPlugin.Call<string>("GetPurchaseData", itemId);
        }
        return null;
    }

    public static string GetPurchaseSignature(string itemId)
    {
        if (isInitialised && itemId != null && itemId.Length > 0)
        {
            return inAppPlugin.Call<string>("GetPurchaseSignature", itemId);
        }
        return null;
    }

    public static string GetOrderId(string itemId)
    {
        if (isInitialised && itemId != null && itemId.Length > 0)
        {
            return inAppPlugin.Call<string>("GetOrderId", itemId);
        }
        return null;
    }

    public static bool RequestConsumePurchase(string itemId)
    {
        if (!IsReady())
        {
            Debug.LogError("RequestConsumePurchase - manager is not ready.");
            return false;
        }

        if (isInitialised && itemId != null && itemId.Length > 0)
        {
            inAppPlugin.Call("RequestConsumePurchase", itemId);
        
            // Same countdown restart as after a purchase.
            needsInventoryUpdate = 3;
            inventoryUpdateTimer = 1f;
			return true;
        }
		return false;
    }


    /// <summary>
    /// Requires both a finished refresh countdown and a ready plugin.
    /// </summary>
    public static bool IsReady()
    {
        return needsInventoryUpdate == 0 && 
            (inAppPlugin != null && inAppPlugin.Call<bool>("IsReady"));
    }

    // returns the number of owned items
    public static int CountOwnedProducts()
    {
		// Unlike the other getters this does not go through isInitialised, so it returns 0 without
		// logging when there is no plugin.
		return inAppPlugin != null ? inAppPlugin.Call<int>("CountOwnedItems") : 0;
    }
}
