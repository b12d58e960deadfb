// Stand-ins for the billing of the other stores and platforms that InAppPurchaseManager.Get() would pick (Google
// Play, iOS StoreKit, the Unity editor/player), never picked on this Amazon build. Each keeps the items it is given
// and answers every purchase unpaid.
using UnityEngine;

public abstract class InAppPurchaseManager_StandIn : InAppPurchaseManager
{
	InAppPurchaseItemData[] m_Items;

	public override void InitWithItems(InAppPurchaseItemData[] itemIdList) { m_Items = itemIdList; }
	public override int GetAvailableItemCount() { return m_Items != null ? m_Items.Length : 0; }
	public override InAppPurchaseItemData GetAvailableItemData(int n) { return n >= 0 && n < GetAvailableItemCount() ? m_Items[n] : null; }

	public override bool RequestPurchase(string itemId)
	{
		Debug.Log(GetType().Name + " (stand-in): purchase of " + itemId + " not paid, no store here");
		return false;
	}

	public override void RestorePurchases() {}
	public override int GetPurchasedQuantity(string itemId) { return 0; }
	public override int GetTotalNumberOfPurchasedItems() { return 0; }
	public override void Update() {}
	public override void Shutdown() {}
	public override void Pause() {}
	public override void Resume() {}
	public override int CountPendingTransactions() { return 0; }
}

public class InAppPurchaseManager_AndroidGoogle : InAppPurchaseManager_StandIn {}

public class InAppPurchaseManager_iOS : InAppPurchaseManager_StandIn {}

public class InAppPurchaseManager_UnityPlayer : InAppPurchaseManager_StandIn {}
